/*
 * Declares an empty MonoBehaviourGUI subclass that adds nothing of its own.
 */
using Prime31;
using UnityEngine;


public class TapjoyGUIManager : MonoBehaviourGUI
{
}
