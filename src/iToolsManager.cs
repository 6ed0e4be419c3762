/*
 * Destroys its own game object on Awake, so it never persists.
 */
using UnityEngine;

public class iToolsManager : MonoBehaviour
{
	private void Awake()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
