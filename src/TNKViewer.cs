/*
 * Creates, on first use, one wrapper around a native offer-wall object and passes calls on to it.
 * init picks app credentials by channel and then asks for the balance. Every call does nothing
 * when the native object is absent.
 */
using System;
using UnityEngine;

public class TNKViewer {
	private const string MY_APP_ID_Google = "YOUR_GOOGLE_APP_ID";
	private const string MY_APP_KEY_Google = "YOUR_GOOGLE_APP_KEY";
	
	private const string MY_APP_ID_TStore = "YOUR_TSTORE_APP_ID";
	private const string MY_APP_KEY_TStore = "YOUR_TSTORE_APP_KEY";
	
	private string MY_APP_ID = MY_APP_ID_Google;
	private string MY_APP_KEY = MY_APP_KEY_Google;

	public static bool isShowAds = true;
	
	private AndroidJavaObject obj_TNKViewer = null; 
	
	public bool isInit = false;
	
	private static TNKViewer _instance = null;
	
	public static TNKViewer Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new TNKViewer();
			}
			return _instance;
		}
		
	}
	
	
	public TNKViewer() {
		// isShowAds is read only here, so it must be set before Instance is first used; when it is
		// false, obj_TNKViewer stays null.
		if (!TNKViewer.isShowAds) {
			return;
		}
		
		using( AndroidJavaClass jc = new AndroidJavaClass( "com.paladin.TNK.TNKViewer" ) ){
			obj_TNKViewer = jc.CallStatic<AndroidJavaObject>( "instance" );
		}
	}

	public void init(int opchannel,int local,bool isPaid,bool showDebug){
		
		try{
			if(!isInit){
				// Channel 3 and any unknown channel use the Google credentials; only channel 15
				// selects TStore.
				switch(opchannel){
				case 3:
					MY_APP_ID = MY_APP_ID_Google;
					MY_APP_KEY = MY_APP_KEY_Google;
					break;
				case 15:
					MY_APP_ID = MY_APP_ID_TStore;
					MY_APP_KEY = MY_APP_KEY_TStore;
					break;
				default:
					MY_APP_ID = MY_APP_ID_Google;
					MY_APP_KEY = MY_APP_KEY_Google;
					break;
				}

				if(obj_TNKViewer!=null){
					obj_TNKViewer.Call( "init", MY_APP_ID,MY_APP_KEY, showDebug);
				}
				
				this.getBalance(showDebug);
				
				// Set only after both native calls return, so an exception leaves isInit false and
				// a later init call tries again.
				isInit = true;
			}
			
		}catch(Exception){
		}
	}
	
	public void showOfferWall()
	{
		// Shows native debug output only in development builds.
		showOfferWall(Debug.isDebugBuild);
	}
	
	public void showOfferWall(bool showDebug)
	{
		if(obj_TNKViewer!=null){
			obj_TNKViewer.Call( "showOfferWall", showDebug);
		}
	}
	
	public void getBalance(bool showDebug)
	{
		if(obj_TNKViewer!=null){
			obj_TNKViewer.Call( "getBalance", showDebug);
		}	
	}
	
	public void consume(int point, bool showDebug)
	{	
		if(obj_TNKViewer!=null){
			obj_TNKViewer.Call( "consume", point, showDebug);	
		}
	}
	
	public void destroy()
	{
		if(obj_TNKViewer!=null){
			// Called as a static method on the native class, reached through the held object.
			obj_TNKViewer.CallStatic( "destroy" );
		}
	}
	
	public void initAdvertiser()
	{
		if(obj_TNKViewer!=null){
			obj_TNKViewer.Call( "initAdvertiser" );	
		}
	}
	
	public void actionCompleted()
	{
		if(obj_TNKViewer!=null){
			obj_TNKViewer.Call( "actionCompleted" );	
		}
	}
 
}
