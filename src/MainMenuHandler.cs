using UnityEngine;

/// <summary>
/// Main menu: plays the menu's sounds and is paused while a page over it (the promotion page) is open.
/// </summary>
[System.Serializable]
public class MainMenuHandler : MonoBehaviour
{
	public AudioDynamicObject playSoundScript;
	public PromotionHandler promotionPage;
	
	bool isPause = false;
	
	public virtual void Start()
	{
		// The promotion page over the menu answers to this handler, which stays paused until it closes.
		if(promotionPage)
		{
			promotionPage.setDisplayData(gameObject);
			setPause(true);
		}
	}
	
	public virtual void PlaySound(int idx)
	{
		if(playSoundScript != null)
			playSoundScript.PlaySound(idx);
	}
	
	public virtual void setPause(bool pause)
	{
		isPause = pause;
		if(Debug.isDebugBuild) Debug.Log("MainMenuHandler setPause " + isPause);
	}
}
