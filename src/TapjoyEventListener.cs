/*
 * Declares an empty component that has no fields or behaviour of its own.
 */
using UnityEngine;


public class TapjoyEventListener : MonoBehaviour
{
}
