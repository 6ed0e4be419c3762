using UnityEngine;

[System.Serializable]
public class levelStart : MonoBehaviour
{
	public string levelName;			// Name of level to start when Mission Start is pressed

	public void LoadLevel ()				// Called when Mission Start is activated
	{
		// Call FadeAndLoadLevel on the levelLoadFade script instance
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel (levelName, 0.5f);
	}
}
