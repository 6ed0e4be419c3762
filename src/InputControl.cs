using UnityEngine;

/// <summary>The player's input object (tagged "Player"); the pages play their button sounds through it.</summary>
[System.Serializable]
public class InputControl : MonoBehaviour {
	/// <summary>The sounds by OTHER_SOUND_LIST: button, back, buy bullet, error, buy, armour.</summary>
	public AudioClip[] otherSound = new AudioClip[(int)OTHER_SOUND_LIST.Max];
	
	public void PlayOtherSound(int idx) {
		if (Debug.isDebugBuild) Debug.Log("InputControl PlayOtherSound " + (OTHER_SOUND_LIST)idx);
		AudioSource source = GetComponent(typeof(AudioSource)) as AudioSource;
		if (source != null && idx < otherSound.Length && otherSound[idx] != null) source.PlayOneShot(otherSound[idx]);
	}
}
