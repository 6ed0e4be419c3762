/*
 * On waking, hands the MainMenu scene to the global loading fade, which loads it.
 */
using UnityEngine;

[System.Serializable]
public class BootToMainMenu : MonoBehaviour
{
	public virtual void Awake ()
	{
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel ( "MainMenu", 0.5f );
	}

	public virtual void Update ()
	{
	}
}
