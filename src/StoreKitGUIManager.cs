/*
 * Declares an empty GUI manager type with no behaviour of its own.
 */
using UnityEngine;
using Prime31;


public class StoreKitGUIManager : MonoBehaviourGUI
{
}
