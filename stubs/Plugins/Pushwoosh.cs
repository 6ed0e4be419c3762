// Stand-in for the Pushwoosh push-notification plugin: the PushNotificator component and Pushwoosh.APP_CODE.
// A device without the push service registers nothing: the component only logs that it starts.
using UnityEngine;

public class Pushwoosh
{
	public static string APP_CODE = string.Empty;
}

public class PushNotificator : MonoBehaviour
{
	void Start()
	{
		Debug.Log("[Pushwoosh] PushNotificator start, APP_CODE=" + Pushwoosh.APP_CODE + ": no push service on this device");
	}
}
