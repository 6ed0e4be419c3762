/*
 * Removes its game object as soon as it wakes, which turns this component off.
 */
using UnityEngine;


public class MyStoreKitManager : MonoBehaviour
{
	void Awake()
	{
		Destroy( gameObject);
	}
}
