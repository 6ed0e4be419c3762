/*
 * Configures push notifications in Awake. When ConstInstance disables them, it destroys the
 * notifier component and its own object. Otherwise it sets Pushwoosh.APP_CODE for the build
 * locale, and testMode picks a separate zh_TW code.
 */
using System;
using UnityEngine;

[Serializable]
public class PushwooshCheck : MonoBehaviour
{
	public PushNotificator pushNotifications;
	public bool testMode;

	public virtual void Awake()
	{
		if (!ConstInstance.usePushwoosh)
		{
			UnityEngine.Object.Destroy(this.GetComponent(typeof(PushNotificator)) as PushNotificator);
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			string appCode = string.Empty;
			if (ConstInstance.buildLocal == Local.en_US)
			{
				appCode = "PUSHWOOSH_APP_CODE_EN";
			}
			else if (ConstInstance.buildLocal == Local.ja_JP)
			{
				appCode = "PUSHWOOSH_APP_CODE_JP";
			}
			else if (ConstInstance.buildLocal == Local.zh_TW)
			{
				// Locales other than en_US, ja_JP and zh_TW keep the empty code.
				appCode = ((!this.testMode) ? "PUSHWOOSH_APP_CODE_TW" : "PUSHWOOSH_APP_CODE_TW_TEST");
			}
			if (Debug.isDebugBuild)
			{
				Debug.Log("PushwooshCheck app_id=" + appCode);
			}
			Pushwoosh.APP_CODE = appCode;
		}
	}
}
