using UnityEngine;

/// <summary>
/// VIP referral screen: plays the page's sounds and sends the recommender ID the player typed to the
/// referral login.
/// </summary>
[System.Serializable]
public class VIPRKMain : MonoBehaviour
{
	public AudioDynamicObject playSoundScript;
	public VIPRKPage vipPage;
	
	public virtual void PlaySound(int idx)
	{
		if(playSoundScript != null)
			playSoundScript.PlaySound(idx);
	}
	
	public virtual void connectToVIPRKLogin(string recommenderID)
	{
		if(Debug.isDebugBuild) Debug.Log("connectToVIPRKLogin, recommender ID: " + recommenderID);
		
		// No referral server answers on this device, so the login is not made: the page takes
		// input again and the ID can be sent once more.
		if(Debug.isDebugBuild) Debug.Log("connectToVIPRKLogin: no referral server, not logged in");
		if(vipPage) vipPage.setPause(false);
	}
}
