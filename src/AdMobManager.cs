/*
 * Manager component that destroys its own GameObject as soon as it wakes.
 */
using UnityEngine;
using Prime31;

public class AdMobManager : AbstractManager
{
	void Awake()
	{
		Destroy(gameObject);
	}
}
