/*
 * Component that destroys its own GameObject as soon as it wakes.
 */
using UnityEngine;

public class AdMobEventListener : MonoBehaviour
{
	void Awake()
    {
        DestroyObject(gameObject);
    }
}
