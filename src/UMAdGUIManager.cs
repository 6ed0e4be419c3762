/*
 * Declares UMAdGUIManager, an empty component with no members of its own.
 */
using Prime31;

using UnityEngine;

public class UMAdGUIManager : MonoBehaviour
{
}
