/*
 * Removes its own game object as soon as it wakes, so this manager never stays in a scene.
 */
using Prime31;
using UnityEngine;


public class TapjoyManager : AbstractManager
{
    
    void Awake()
    {
		Destroy( gameObject );
    }

}
