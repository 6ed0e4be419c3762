/*
 * Keeps one listener alive across scenes and logs the point-balance, spend-success and
 * spend-failure events raised by TNKAndroidManager.
 */
using UnityEngine;


public class TNKAndroidEventListener : MonoBehaviour
{
	public static TNKAndroidEventListener instance;
	
	void Awake()
	{
		// Only the first instance survives; any later copy is destroyed along with its object.
		if (instance)
		{
			Destroy( gameObject );
		}
		else
		{
			instance = this;
			DontDestroyOnLoad( this );
		}
	}
	
	
	void OnEnable()
	{
		// Adding handlers in OnEnable and removing the same ones in OnDisable keeps the static
		// events from holding on to a disabled or destroyed listener.
		TNKAndroidManager.getUpdatePointsEvent += getUpdatePointsEvent;
		TNKAndroidManager.getSpendPointsResponseEvent += getSpendPointsResponseEvent;
		TNKAndroidManager.getSpendPointsResponseFailedEvent += getSpendPointsResponseFailedEvent;
	}


	void OnDisable()
	{
		TNKAndroidManager.getUpdatePointsEvent -= getUpdatePointsEvent;
		TNKAndroidManager.getSpendPointsResponseEvent -= getSpendPointsResponseEvent;
		TNKAndroidManager.getSpendPointsResponseFailedEvent -= getSpendPointsResponseFailedEvent;
	}
	
	
	protected virtual void getUpdatePointsEvent( int points )
	{
		Debug.Log( "getUpdatePointsEvent: " + points );
	}
	
	
	protected virtual void getSpendPointsResponseEvent( int points )
	{
		Debug.Log( "getSpendPointsResponseEvent: " + points );
	}
	
	
	void getSpendPointsResponseFailedEvent( string error )
	{
		Debug.Log( "getSpendPointsResponseFailedEvent: " + error );
	}

}
