using System;
using UnityEngine;

/// <summary>
/// Keeps one instance across scene loads. Any later copy destroys its own game object in Awake.
/// </summary>
public class YijifenAndroidEventListener : MonoBehaviour
{
	public static YijifenAndroidEventListener instance;

	private void Awake()
	{
		if (YijifenAndroidEventListener.instance)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			YijifenAndroidEventListener.instance = this;
			UnityEngine.Object.DontDestroyOnLoad(this);
		}
	}

	/// <summary>
	/// Subscribes while enabled. Removal in OnDisable works because delegates for the same method
	/// and target compare equal.
	/// </summary>
	private void OnEnable()
	{
		YijifenAndroidManager.getUpdatePointsEvent += new Action<int>(this.getUpdatePointsEvent);
		YijifenAndroidManager.getUpdatePointsFailedEvent += new Action<string>(this.getUpdatePointsFailedEvent);
		YijifenAndroidManager.getSpendPointsResponseEvent += new Action<int>(this.getSpendPointsResponseEvent);
		YijifenAndroidManager.getSpendPointsResponseFailedEvent += new Action<string>(this.getSpendPointsResponseFailedEvent);
		YijifenAndroidManager.getAwardPointsResponseEvent += new Action<string>(this.getAwardPointsResponseEvent);
		YijifenAndroidManager.getAwardPointsResponseFailedEvent += new Action<string>(this.getAwardPointsResponseFailedEvent);
	}

	private void OnDisable()
	{
		YijifenAndroidManager.getUpdatePointsEvent -= new Action<int>(this.getUpdatePointsEvent);
		YijifenAndroidManager.getUpdatePointsFailedEvent -= new Action<string>(this.getUpdatePointsFailedEvent);
		YijifenAndroidManager.getSpendPointsResponseEvent -= new Action<int>(this.getSpendPointsResponseEvent);
		YijifenAndroidManager.getSpendPointsResponseFailedEvent -= new Action<string>(this.getSpendPointsResponseFailedEvent);
		YijifenAndroidManager.getAwardPointsResponseEvent -= new Action<string>(this.getAwardPointsResponseEvent);
		YijifenAndroidManager.getAwardPointsResponseFailedEvent -= new Action<string>(this.getAwardPointsResponseFailedEvent);
	}

	/// <summary>
	/// The int and award handlers are virtual so a subclass can act on the results. These base
	/// versions only log in debug builds.
	/// </summary>
	protected virtual void getUpdatePointsEvent(int points)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("getUpdatePointsEvent: " + points);
		}
	}

	private void getUpdatePointsFailedEvent(string error)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("getUpdatePointsFailedEvent: " + error);
		}
	}

	protected virtual void getSpendPointsResponseEvent(int points)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("getSpendPointsResponseEvent: " + points);
		}
	}

	private void getSpendPointsResponseFailedEvent(string error)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("getSpendPointsResponseFailedEvent: " + error);
		}
	}

	protected virtual void getAwardPointsResponseEvent(string param)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("getAwardPointsResponseEvent: " + param);
		}
	}

	private void getAwardPointsResponseFailedEvent(string error)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("getAwardPointsResponseFailedEvent: " + error);
		}
	}
}
