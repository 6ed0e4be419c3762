/*
 * Receives string messages from the Java side and re-raises them as typed static C# events. Awake
 * keeps one instance across scenes and renames its GameObject to the type name,
 * "DianJinAndroidManager", so that messages addressed by that name reach it. Each receiver first
 * checks for subscribers and does nothing if there are none.
 */
using UnityEngine;

public class DianJinAndroidManager : MonoBehaviour
{	
	public static DianJinAndroidManager instance;
	
	public static event System.Action<int> getUpdatePointsEvent;//当前积分数
	public static event System.Action<string> getUpdatePointsFailedEvent;

	public static event System.Action<int> getSpendPointsResponseEvent;//剩余积分数
	public static event System.Action<string> getSpendPointsResponseFailedEvent;

	public static event System.Action<string> getAwardPointsResponseEvent;
	public static event System.Action<string> getAwardPointsResponseFailedEvent;
	public static event System.Action getUpdateMoneyEvent;

	private void Awake()
	{
		if (instance)
		{
			Destroy( gameObject );
		}
		else
		{
			instance = this;
			gameObject.name = GetType().ToString();
			DontDestroyOnLoad (this);
		}
	}//end Awake

	/// <summary>
	/// Gets the update money.
	/// </summary>
	public void getUpdateMoney(){
		// Takes no argument, unlike the other receivers, and raises a parameterless event.
		if ( getUpdateMoneyEvent != null ) {
			getUpdateMoneyEvent();
		}//endif ( getUpdateMoneyEvent != null )
	}// end getUpdateMoney
	// pass along messages from java to the appropriate events
	public void getUpdatePoints( string param )
	{
		if( getUpdatePointsEvent != null )		{
			// int.Parse runs only when someone is subscribed; a non-numeric param such as "12a"
			// throws FormatException.
			getUpdatePointsEvent( int.Parse( param ) );
		}
	}//end getUpdatePoints


	public void getUpdatePointsFailed( string error )
	{
		if( getUpdatePointsFailedEvent != null )
			getUpdatePointsFailedEvent( error );
	}//end getUpdatePointsFailed

	public void getSpendPointsResponse( string param )
	{
		if( getSpendPointsResponseEvent != null )
			getSpendPointsResponseEvent( int.Parse( param ) );
	}//end getSpendPointsResponse


	public void getSpendPointsResponseFailed( string error )
	{
		if( getSpendPointsResponseFailedEvent != null )
			getSpendPointsResponseFailedEvent( error );
	}//end getSpendPointsResponseFailed


	/// <summary>
	/// Award results are passed on as the raw string, without parsing.
	/// </summary>
	public void getAwardPointsResponse( string param )
	{
		if( getAwardPointsResponseEvent != null )
			getAwardPointsResponseEvent( param );
	}//end getAwardPointsResponse


	public void getAwardPointsResponseFailed( string error )
	{
		if( getAwardPointsResponseFailedEvent != null )
			getAwardPointsResponseFailedEvent( error );
	}//end getAwardPointsResponseFailed	
}
