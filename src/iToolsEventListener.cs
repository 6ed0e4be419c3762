using UnityEngine;

/// <summary>
/// iToolsEventListener and iToolsManager each delete their game object as soon as they wake, so
/// placing one in a scene has no lasting effect.
/// </summary>
public class iToolsEventListener : MonoBehaviour
{
	private void Awake()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
