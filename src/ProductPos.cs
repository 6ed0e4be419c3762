/*
 * Serializable holder for one button's screen rectangle.
 */
using System;
using UnityEngine;

[Serializable]
internal class ProductPos
{
	public Rect btnPos;
}
