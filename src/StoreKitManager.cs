/*
 * Destroys its game object on Awake, so this store manager never stays active.
 */
using UnityEngine;
using Prime31;


public class StoreKitManager : AbstractManager
{
	void Awake()
	{
		Destroy( gameObject);
	}
}
