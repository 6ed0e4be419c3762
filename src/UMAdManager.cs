/*
 * Declares UMAdManager, which removes its own game object as soon as it wakes.
 */
using Prime31;

using UnityEngine;

public class UMAdManager : MonoBehaviour
{
	
	void Awake()
	{
		Destroy( gameObject );
	}
	
}
