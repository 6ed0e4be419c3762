/*
 * Plays one clip from the sounds array, chosen by an IAP_SOUND_LIST index, through the object's
 * AudioSource; the array is sized to that enum's Max entry.
 */
using UnityEngine;

/// <summary>Plays a page's sounds by index (IAP_SOUND_LIST: button, back).</summary>
[System.Serializable]
public class AudioDynamicObject : MonoBehaviour {
	public AudioClip[] sounds = new AudioClip[(int)IAP_SOUND_LIST.Max];
	
	public void PlaySound(int idx) {
		if (Debug.isDebugBuild) Debug.Log("AudioDynamicObject PlaySound " + (IAP_SOUND_LIST)idx);
		AudioSource source = GetComponent(typeof(AudioSource)) as AudioSource;
		// Nothing plays when there is no AudioSource, the index runs past the array, or the slot
		// holds no clip.
		if (source != null && idx < sounds.Length && sounds[idx] != null) source.PlayOneShot(sounds[idx]);
	}
}
