/*
 * Holds one polygon as parallel position, normal and tangent arrays sized to Decal.maxVertices,
 * with verticeCount marking how many slots are used. ClipPolygonAgainstPlane keeps the part of a
 * polygon on the front side of one plane, and it can be called once per plane to trim a polygon by
 * several planes.
 */
using UnityEngine;

public class DecalPolygon
{
	public int verticeCount;
	public Vector3[] normal;
	public Vector3[] vertice;
	public Vector4[] tangent;
	
	public DecalPolygon()
	{
		verticeCount = 0;
		vertice = new Vector3[Decal.maxVertices];
		normal = new Vector3[Decal.maxVertices];	
		tangent = new Vector4[Decal.maxVertices];	
	}

	/// <summary>
	/// Returns null when every vertex is behind the plane, the same instance when none is, and
	/// otherwise a new polygon; the input is never modified.
	/// </summary>
	public static DecalPolygon ClipPolygonAgainstPlane(DecalPolygon polygon, Vector4 plane)
	{		
		// Has one slot more than the vertex maximum; only the first verticeCount entries are read.
		bool[] clipped = new bool[Decal.maxVertices + 1];
		int numClipped = 0;

		Vector3 normal = new Vector3(plane.x, plane.y, plane.z);

        //determine which vertices of the polygon are on the back side of the plane
		for (var i=0; i < polygon.verticeCount; i++)
		{
			// A vertex is behind when dot(v, n) + w < 0; e.g. plane (0,1,0,-2) clips v = (0,1,0)
			// because 1 - 2 = -1. A point exactly on the plane is kept.
			clipped[i] = Vector3.Dot(polygon.vertice[i], normal) + plane.w < 0;
			if(clipped[i])
			{
				numClipped++;
			}
		}
		
        //if all the vertices are clipped the whole polygon is out
		if(numClipped == polygon.verticeCount)
		{
			return null;
		}

		//if no vertices were clipped the whole polygon is in
		if(numClipped == 0 )
		{
			return polygon;
		}

		DecalPolygon newPoly = new DecalPolygon();
		newPoly.verticeCount = 0;

		Vector3 perpendicular;
		Vector3 edgeDir;
		Vector3 p0,p1;
		float t;
		
		//loop through all vertices finding edges that intersect the plane (one vertex is clipped, one isn't)
		for (var i=0; i < polygon.verticeCount; i++)
		{
			// i2 is the previous vertex, wrapping from 0 to the last one, so the closing edge is
			// tested too.
			var i2 = i == 0 ? polygon.verticeCount - 1 : i - 1;

			//find the point of intersection between the edge and the plane
			if(clipped[i])
			{	
				
				if(!clipped[i2]) //edge goes from unclipped to clipped, add the interection to the ouput
				{
					p0 = polygon.vertice[i];
					p1 = polygon.vertice[i2];
					edgeDir = (p1 - p0).normalized;
					// t is the distance from p0 along the unit edge direction to the plane; e.g.
					// p0 = (0,1,0), p1 = (0,3,0) and plane (0,1,0,-2) give t = -(1 - 2) / 1 = 1,
					// placing the new vertex at (0,2,0).
					t = -(Vector3.Dot(normal, p0) + plane.w) / Vector3.Dot(normal, edgeDir);

					newPoly.tangent[newPoly.verticeCount] = polygon.tangent[i] + (polygon.tangent[i2] - polygon.tangent[i]).normalized * t;
					newPoly.vertice[newPoly.verticeCount] = p0 + (p1 - p0).normalized * t;
					newPoly.normal[newPoly.verticeCount] = polygon.normal[i] + (polygon.normal[i2] - polygon.normal[i]).normalized * t;
					newPoly.verticeCount++;
				}
			}
			else //this vertex is unclipped. Add it to the output
			{
				// The edge enters the kept side, so the crossing point is written before the
				// vertex itself, keeping the output in the input's winding order.
				if(clipped[i2]) //the previous vertex is clipped. (edge crosses the plane) Add the intersection to the output
				{
					p0 = polygon.vertice[i2];
					p1 = polygon.vertice[i];
					edgeDir = (p1 - p0).normalized;
					t = -(Vector3.Dot(normal, p0) + plane.w) / Vector3.Dot(normal, edgeDir);
				
					newPoly.tangent[newPoly.verticeCount] = polygon.tangent[i2] + (polygon.tangent[i] - polygon.tangent[i2]).normalized * t;
					newPoly.vertice[newPoly.verticeCount] = p0 + (p1 - p0).normalized * t;
					newPoly.normal[newPoly.verticeCount] = polygon.normal[i2] + (polygon.normal[i] - polygon.normal[i2]).normalized * t;
					newPoly.verticeCount++;
				}
				
				newPoly.tangent[newPoly.verticeCount] = polygon.tangent[i];
				newPoly.vertice[newPoly.verticeCount] = polygon.vertice[i];
				newPoly.normal[newPoly.verticeCount] = polygon.normal[i];	
				newPoly.verticeCount++;				
			}
		}

		return newPoly;
	}
}
