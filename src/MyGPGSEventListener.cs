/*
 * Wraps the Prime31 Play Games calls for sign-in, cloud snapshots and leaderboard scores as
 * coroutines a caller can yield on. Each coroutine clears a done flag, starts the native call and
 * polls every half second. It stops when the matching event override below sets that flag, or when
 * 60 seconds pass; the caller then reads the paired success flag or isCloudDataStatus. Loaded
 * snapshots are kept in gameSaveData by name, where stateDataForKey decodes them and
 * clearAllGameSaveData deletes them, and score results go out through the two delegate fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable] 
public class MyGPGSEventListener : Prime31.GPGSEventListener
{
	public static MyGPGSEventListener Instance;
	
	/// <summary>
	/// The done flags are set by the events or by a coroutine's timeout; a success flag beside them
	/// means something only once its done flag is true.
	/// </summary>
	[HideInInspector] public bool			isAuthenticationCheckDone;
	[HideInInspector] public bool			isAuthenticationSucceeded;
	[HideInInspector] public bool			isCloudDataCheckDone;
	/// <summary>
	/// Values of isCloudDataStatus: FAIL on an error or a timeout, NONE when the loaded snapshot
	/// has no data available or no bytes, READY when it holds data.
	/// </summary>
	public static int CLOUD_DATA_FAIL=0;
	public static int CLOUD_DATA_NONE=1;
	public static int CLOUD_DATA_READY=2;			
	[HideInInspector] public int			isCloudDataStatus=CLOUD_DATA_FAIL;
	[HideInInspector] public bool			isCloudDataSaveSucceeded;
	[HideInInspector] public bool			isCloudDataSaveDone;
	[HideInInspector] public bool			isCloudDataDeleteSucceeded;
	[HideInInspector] public bool			isCloudDataDeleteDone;
	
	[HideInInspector] public bool			isLoadScoreSucceeded;
	[HideInInspector] public bool			isLoadScoreDone;
	
	public static string SLOT_KEY1="Head";
	public static string SLOT_KEY2="Data";
	public static string SLOT_DESC1="Record Header";
	public static string SLOT_DESC2="Record Data";
	
	/// <summary>
	/// One timer shared by every polling coroutine, so each resets it when it starts; reaching
	/// TimeOut, 60 s or 120 polls of 0.5 s, ends the wait.
	/// </summary>
	private float processTime=0;
	private float TimeOut=60f;
	
	/// <summary>
	/// Snapshots from loadSnapshotSucceededEvent keyed by their metadata name; a reload replaces
	/// the entry and nothing here removes entries.
	/// </summary>
	private Hashtable gameSaveData=new Hashtable();
	
	public override void Awake()
	{
		// Only the first listener to wake becomes Instance; any later one removes this component,
		// not its GameObject.
		if (!Instance) Instance=this;
		else
		Destroy(this);
	}
	
	/// <summary>
	/// isAuthenticationSucceeded is not reset here, so after a timeout it keeps whatever the last
	/// event set.
	/// </summary>
	public override IEnumerator authenticate(){
		isAuthenticationCheckDone=false;
		processTime=0;
		Prime31.PlayGameServices.authenticate();
		while (!isAuthenticationCheckDone){
			yield return new WaitForSeconds(0.5f);
			processTime+=0.5f;
			if (processTime>=TimeOut) isAuthenticationCheckDone=true;
		}
	}
	
	public override IEnumerator checkGameSaveData(string key){
		isCloudDataCheckDone=false;
		// Reset to FAIL first so that a wait ending by timeout reports FAIL.
		isCloudDataStatus=CLOUD_DATA_FAIL;
		processTime=0;				
		Prime31.PlayGameServices.loadSnapshot(key);
		while (!isCloudDataCheckDone){
			yield return new WaitForSeconds(0.5f);
			processTime+=0.5f;
			if (processTime>=TimeOut) isCloudDataCheckDone=true;
		}		
	}
	
	/// <summary>
	/// When not signed in, it returns with isCloudDataSaveSucceeded left false. Otherwise the value
	/// is saved as UTF-8 bytes with the most recently modified copy kept on conflict, and the wait
	/// ends on a save event or after 60 s.
	/// </summary>
	public override IEnumerator doGameSaveData(string key,string desc,string value){
		isCloudDataSaveSucceeded=false;
		isCloudDataSaveDone=false;
		if (Prime31.PlayGameServices.isSignedIn())
		{
			processTime=0;
			byte[] data=System.Text.Encoding.UTF8.GetBytes(value);
			Prime31.PlayGameServices.saveSnapshot(key,true,data,desc,Prime31.GPGSnapshotConflictPolicy.MOST_RECENTLY_MODIFIED);	
			while (!isCloudDataSaveDone){
				yield return new WaitForSeconds(0.5f);
				processTime+=0.5f;
				if (processTime>=TimeOut) isCloudDataSaveDone=true;
			}
		}
		else
		{
			// Yields one frame before marking the save done, so the caller still waits once and
			// then reads the failure.
			yield return 1;
			isCloudDataSaveDone=true;
		}
	}
	
	/// <summary>
	/// Deletes from the cloud each snapshot loaded this session, pausing 5 s after each request
	/// without waiting for a reply. The keys are copied first, so a snapshot loaded during those
	/// pauses can change the table without breaking the loop; entries stay in gameSaveData.
	/// </summary>
	public override IEnumerator clearAllGameSaveData(){
		isCloudDataDeleteDone=false;		
		foreach (string key in new ArrayList(gameSaveData.Keys))
		{
			if (Prime31.PlayGameServices.debugLog){
				Debug.Log("clearAllGameSaveData key = "+key);
			} 				
			Prime31.PlayGameServices.deleteSnapshot(key);
			yield return new WaitForSeconds(5);			
		}
		isCloudDataDeleteDone=true;		
	}	
			
	/// <summary>
	/// Returns the stored snapshot's bytes decoded as UTF-8, or null when no snapshot of that name
	/// was loaded.
	/// </summary>
	public override string stateDataForKey( string key )
	{
		if (Prime31.PlayGameServices.debugLog) Debug.Log("stateDataForKey key = "+key);
		// pull the data from the Hashtable and we should have it
		if( gameSaveData.Contains( key ) )
		{
			var result=System.Text.Encoding.UTF8.GetString( (gameSaveData[key] as Prime31.GPGSnapshot).snapshotData );
			if (Prime31.PlayGameServices.debugLog) Debug.Log("stateDataForKey data = "+result);
			return result;
		}
		
		return null;
	}
	
	/// <summary>
	/// Only waits; the scores themselves reach getGPGScoreList from loadScoresSucceededEvent.
	/// </summary>
	public override IEnumerator loadScores(string leaderboardId, Prime31.GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow){
		isLoadScoreDone=false;		
		processTime=0;
		Prime31.PlayGameServices.loadScoresForLeaderboard(leaderboardId, timeScope, isSocial, personalWindow); 	
		while (!isLoadScoreDone){
			yield return new WaitForSeconds(0.5f);
			processTime+=0.5f;
			if (processTime>=TimeOut) isLoadScoreDone=true;
		}	
	}
	
	// Google Game Service Event
	#region Google Game Service Event
	public override void authenticationSucceededEvent( string param )
	{
		base.authenticationSucceededEvent(param);
		isAuthenticationSucceeded=true;
		isAuthenticationCheckDone=true;
	}

	public override void authenticationFailedEvent( string error )
	{
		base.authenticationFailedEvent (error);
		isAuthenticationSucceeded=false;
		isAuthenticationCheckDone=true;
	}


	/// <summary>
	/// A failed license check counts as a failed sign-in and ends the authenticate wait.
	/// </summary>
	public override void licenseCheckFailedEvent()
	{
		base.licenseCheckFailedEvent ();
		isAuthenticationSucceeded=false;
		isAuthenticationCheckDone=true;
	}

	public override void profileImageLoadedAtPathEvent( string path )
	{
		base.profileImageLoadedAtPathEvent (path);
	}

	public override void loadSnapshotSucceededEvent( Prime31.GPGSnapshot snapshot )
	{
		base.loadSnapshotSucceededEvent(snapshot);
		// READY needs both the available flag and at least one byte, else NONE. The else covers
		// only that one assignment: the lines after it run either way, so the check ends and the
		// snapshot is stored even when it holds no data.
		if (snapshot.hasDataAvailable && snapshot.snapshotData.Length > 0)
			isCloudDataStatus=CLOUD_DATA_READY;
		else
			isCloudDataStatus=CLOUD_DATA_NONE;	
			isCloudDataCheckDone=true;
			// store this data, associated with its key, in our Hashtable so we can retrieve if the user selects it
			var key = snapshot.metadata.name;
			if( !gameSaveData.Contains( key ) )
				gameSaveData.Add( key, snapshot );
			else
				gameSaveData[key] = snapshot;
		
			// Only logs the decoded data; the returned string is dropped.
			if (Prime31.PlayGameServices.debugLog) stateDataForKey(key);
	}

	public override void loadSnapshotFailedEvent( string error )
	{
		base.loadSnapshotFailedEvent(error);
		isCloudDataStatus=CLOUD_DATA_FAIL;
		isCloudDataCheckDone=true;
	}
	
	public override void saveSnapshotSucceededEvent()
	{
		base.saveSnapshotSucceededEvent();
		isCloudDataSaveSucceeded=true;
		isCloudDataSaveDone=true;
	}

	public override void saveSnapshotFailedEvent( string error )
	{
		base.saveSnapshotFailedEvent (error);
		isCloudDataSaveSucceeded=false;
		isCloudDataSaveDone=true;
	}

	
	public override void unlockAchievementFailedEvent( string achievementId, string error ) {
		base.unlockAchievementFailedEvent(achievementId, error);
	}

	public override void unlockAchievementSucceededEvent( string achievementId, bool newlyUnlocked ) {
		base.unlockAchievementSucceededEvent(achievementId, newlyUnlocked);
		// Passes the ID to ConstInstance.updateAchievementData whether or not newlyUnlocked is
		// true.
		ConstInstance.updateAchievementData(achievementId);
	}


	public override void submitScoreFailedEvent( string leaderboardId, string error ){
		base.submitScoreFailedEvent(leaderboardId,error);
	}	

	public override void submitScoreSucceededEvent( string leaderboardId, Dictionary<string,object> scoreReport ){
		base.submitScoreSucceededEvent(leaderboardId,scoreReport);
	}


	public override void loadScoresFailedEvent( string leaderboardId, string error )
	{
		base.loadScoresFailedEvent(leaderboardId, error);
		isLoadScoreSucceeded=false;
		isLoadScoreDone=true;
	}

	public override void loadScoresSucceededEvent( List<Prime31.GPGScore> scores )
	{
		base.loadScoresSucceededEvent (scores);
		isLoadScoreSucceeded=true;
		isLoadScoreDone=true;
		// Called only when a caller has set the delegate, and after both done flags are already
		// set.
		if (getGPGScoreList != null)
			getGPGScoreList(scores);
	}
	
	public delegate void GetGPGScoreList(List<Prime31.GPGScore> obj);
	public GetGPGScoreList getGPGScoreList;

	public override void loadCurrentPlayerLeaderboardScoreSucceededEvent( Prime31.GPGScore score )
	{
		base.loadCurrentPlayerLeaderboardScoreSucceededEvent (score);
		if (getPlayerScoreList != null)
			getPlayerScoreList(score);
	}
	
	/// <summary>
	/// Set by a caller wanting the current player's score; the event above calls it and nothing
	/// here clears it.
	/// </summary>
	public delegate void GetPlayerScoreDataReceived(Prime31.GPGScore obj);
	public GetPlayerScoreDataReceived getPlayerScoreList;
	
	public override void loadCurrentPlayerLeaderboardScoreFailedEvent( string leaderboardId, string error ){
		base.loadCurrentPlayerLeaderboardScoreFailedEvent(leaderboardId,error);
	}
	#endregion
}
