/*
 * Static helpers for debug-only logging, copying poses between hierarchies whose children match by
 * name, scaling game time, random values, and destroying or deactivating everything under a
 * transform.
 */
using UnityEngine;

public class pt : MonoBehaviour {

	public static void DebLog(string str)
	{
		if (Debug.isDebugBuild) Debug.Log (str);
	}

	/// <summary>
	/// Copies world position and rotation, then recurses into each child of dst that has a direct
	/// child of src with the same name; unmatched children and their subtrees keep their pose.
	/// </summary>
	public static void CopyTransformsRecurse(Transform src, Transform dst)
	{
		dst.position = src.position;
		dst.rotation = src.rotation;
		
		foreach (Transform child in dst) {
			
			// Match the transform with the same name
			var curSrc = src.Find(child.name);
			if (curSrc) CopyTransformsRecurse(curSrc, child);
		}
	}

	public static void SetSlowMotion(float timescale)
	{
		Time.timeScale = timescale;
		// Scales the physics step along with time so there are as many physics steps per game
		// second as before; e.g. a timescale of 0.5 gives 0.02 × 0.5 = 0.01 s.
		Time.fixedDeltaTime = (0.02f) * Time.timeScale;
	}

	public static float Rand(float min, float max) 
	{
		return Random.Range (min, max);
	}

	/// <summary>
	/// Random.Range excludes max for ints, so Rand(0, 3) returns 0, 1 or 2.
	/// </summary>
	public static int Rand(int min, int max) 
	{
		return Random.Range (min, max);
	}

	public static Vector2 RandCircle(float radius)
	{
		return Random.insideUnitCircle * radius;
	}

	/// <summary>
	/// Only direct children are destroyed, and their subtrees go with them.
	/// </summary>
	public static void DelUnderTransform(Transform src)
	{
		foreach (Transform child in src) {
			if(child.gameObject != src.gameObject)
				Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// Recurses, so every descendant is deactivated, not just direct children.
	/// </summary>
	public static void TurnOffUnderTransform(Transform src)
	{
		foreach (Transform child in src) {
			if(child.gameObject != src.gameObject) {
				child.gameObject.active = false;
				TurnOffUnderTransform(child);
			}
		}
	}

}
