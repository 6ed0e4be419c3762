using System;
using UnityEngine;

public class YijifenAndroidManager : MonoBehaviour
{
	public static YijifenAndroidManager instance;

	public static event Action<int> getUpdatePointsEvent;

	public static event Action<string> getUpdatePointsFailedEvent;

	public static event Action<int> getSpendPointsResponseEvent;

	public static event Action<string> getSpendPointsResponseFailedEvent;

	public static event Action<string> getAwardPointsResponseEvent;

	public static event Action<string> getAwardPointsResponseFailedEvent;

	public static event Action getUpdateMoneyEvent;

	/// <summary>
	/// Renames its object to the class name so it can be found by that name. Later copies destroy
	/// themselves.
	/// </summary>
	private void Awake()
	{
		if (YijifenAndroidManager.instance)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			YijifenAndroidManager.instance = this;
			base.gameObject.name = base.GetType().ToString();
			UnityEngine.Object.DontDestroyOnLoad(this);
		}
	}

	/// <summary>
	/// Each public method takes the raw callback, converts it where needed and raises the matching
	/// static event. Nothing happens when no one is subscribed.
	/// </summary>
	public void getUpdateMoney()
	{
		if (YijifenAndroidManager.getUpdateMoneyEvent != null)
		{
			YijifenAndroidManager.getUpdateMoneyEvent();
		}
	}

	/// <summary>
	/// int.Parse throws on text that is not a whole number, so a malformed points string raises an
	/// exception instead of reaching listeners.
	/// </summary>
	public void getUpdatePoints(string param)
	{
		if (YijifenAndroidManager.getUpdatePointsEvent != null)
		{
			YijifenAndroidManager.getUpdatePointsEvent(int.Parse(param));
		}
	}

	public void getUpdatePointsFailed(string error)
	{
		if (YijifenAndroidManager.getUpdatePointsFailedEvent != null)
		{
			YijifenAndroidManager.getUpdatePointsFailedEvent(error);
		}
	}

	public void getSpendPointsResponse(string param)
	{
		if (YijifenAndroidManager.getSpendPointsResponseEvent != null)
		{
			YijifenAndroidManager.getSpendPointsResponseEvent(int.Parse(param));
		}
	}

	public void getSpendPointsResponseFailed(string error)
	{
		if (YijifenAndroidManager.getSpendPointsResponseFailedEvent != null)
		{
			YijifenAndroidManager.getSpendPointsResponseFailedEvent(error);
		}
	}

	/// <summary>
	/// The award result is passed on as the raw string, unparsed.
	/// </summary>
	public void getAwardPointsResponse(string param)
	{
		if (YijifenAndroidManager.getAwardPointsResponseEvent != null)
		{
			YijifenAndroidManager.getAwardPointsResponseEvent(param);
		}
	}

	public void getAwardPointsResponseFailed(string error)
	{
		if (YijifenAndroidManager.getAwardPointsResponseFailedEvent != null)
		{
			YijifenAndroidManager.getAwardPointsResponseFailedEvent(error);
		}
	}
}
