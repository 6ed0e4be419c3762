/*
 * Turns string messages from the native offer-wall code into typed static C# events. One instance
 * that lasts across scenes receives them.
 */
using UnityEngine;
using System;


public class TNKAndroidManager : MonoBehaviour
{
	public static event Action<int> getUpdatePointsEvent;
	public static event Action<int> getSpendPointsResponseEvent;
	public static event Action<string> getSpendPointsResponseFailedEvent;
	public static event Action getUpdateMoneyEvent;

	public static TNKAndroidManager instance;
	
	void Awake()
	{
		if (instance)
		{
			Destroy( gameObject );
		}
		else
		{
			instance = this;
			// Renames the object after its class, so messages addressed to "TNKAndroidManager"
			// reach these methods.
			gameObject.name = GetType().ToString();
			DontDestroyOnLoad( this );
		}
	}
	
	
	public void getUpdateMoney()
	{
		if( getUpdateMoneyEvent != null )
			getUpdateMoneyEvent();
	}
	
	
	public void getUpdatePoints( string param )
	{
		if( getUpdatePointsEvent != null )
			getUpdatePointsEvent( int.Parse( param ) );
	}
	
	
	public void getSpendPointsResponse( string param )
	{
		if( getSpendPointsResponseEvent != null )
			getSpendPointsResponseEvent( int.Parse( param ) );
	}
	
	
	public void getSpendPointsResponseFailed( string error )
	{
		if( getSpendPointsResponseFailedEvent != null )
			getSpendPointsResponseFailedEvent( error );
	}

}
