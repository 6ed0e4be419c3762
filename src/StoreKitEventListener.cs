/*
 * Destroys its game object on Awake, so no store events are handled.
 */
using UnityEngine;


public class StoreKitEventListener : MonoBehaviour
{
	void Awake()
	{
		Destroy( gameObject);
	}
}
