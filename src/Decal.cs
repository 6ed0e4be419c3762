/*
 * The decal settings that DecalPolygon sizes its arrays by.
 */
using UnityEngine;

public class Decal
{
	/// <summary>
	/// A triangle clipped by the six planes of a decal's box gains at most one vertex a plane: 3 + 6.
	/// </summary>
	public const int maxVertices = 9;
}
