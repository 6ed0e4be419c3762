/*
 * Keeps one listener alive across scene loads and hooks it to the static points events raised by
 * DianJinAndroidManager, logging each result in debug builds. Awake destroys any later copy.
 * OnEnable subscribes and OnDisable unsubscribes the same six handlers, so enabling and disabling
 * stay balanced. The three success handlers are virtual so subclasses can react to points; the
 * failure handlers only log.
 */
using UnityEngine;

public class DianJinAndroidEventListener : MonoBehaviour
{
	public static DianJinAndroidEventListener instance;

	void Awake()
	{
		// A second copy is destroyed, but Destroy is deferred, so its OnEnable and OnDisable still
		// run and remove its handlers again.
		if (instance) {
			Destroy (gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad (this);
		}//end if
	}//end Awake

	/// <summary>
	/// getUpdateMoneyEvent is not subscribed here; only the points and award events are.
	/// </summary>
	void OnEnable ()
	{
		DianJinAndroidManager.getUpdatePointsEvent += getUpdatePointsEvent;
		DianJinAndroidManager.getUpdatePointsFailedEvent += getUpdatePointsFailedEvent;

		DianJinAndroidManager.getSpendPointsResponseEvent += getSpendPointsResponseEvent;
		DianJinAndroidManager.getSpendPointsResponseFailedEvent += getSpendPointsResponseFailedEvent;

		DianJinAndroidManager.getAwardPointsResponseEvent += getAwardPointsResponseEvent;
		DianJinAndroidManager.getAwardPointsResponseFailedEvent += getAwardPointsResponseFailedEvent;
	}//end OnEnable


	void OnDisable ()
	{
		DianJinAndroidManager.getUpdatePointsEvent -= getUpdatePointsEvent;
		DianJinAndroidManager.getUpdatePointsFailedEvent -= getUpdatePointsFailedEvent;

		DianJinAndroidManager.getSpendPointsResponseEvent -= getSpendPointsResponseEvent;
		DianJinAndroidManager.getSpendPointsResponseFailedEvent -= getSpendPointsResponseFailedEvent;

		DianJinAndroidManager.getAwardPointsResponseEvent -= getAwardPointsResponseEvent;
		DianJinAndroidManager.getAwardPointsResponseFailedEvent -= getAwardPointsResponseFailedEvent;
	}//end OnDisable

	/// <summary>
	/// points is the value the manager parsed from the Java message string.
	/// </summary>
	protected virtual void getUpdatePointsEvent (int points)
	{
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log ("getUpdatePointsEvent: " + points);
		}
	}//end getUpdatePointsEvent

	void getUpdatePointsFailedEvent (string error)
	{
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log ("getUpdatePointsFailedEvent: " + error);
		}
	}//end getUpdatePointsFailedEvent

	protected virtual void getSpendPointsResponseEvent (int points)
	{
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log ("getSpendPointsResponseEvent: " + points);
		}
	}//end getSpendPointsResponseEvent

	void getSpendPointsResponseFailedEvent (string error)
	{
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log ("getSpendPointsResponseFailedEvent: " + error);
		}
	}//end getSpendPointsResponseFailedEvent

	protected virtual void getAwardPointsResponseEvent (string param)
	{
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log ("getAwardPointsResponseEvent: " + param);
		}
	}//end getAwardPointsResponseEvent

	void getAwardPointsResponseFailedEvent (string error)
	{
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log ("getAwardPointsResponseFailedEvent: " + error);
		}
	}//end getAwardPointsResponseFailedEvent
}
