// Stand-in for Unity's standard asset MeshCombineUtility (Standard Assets/Scripts, global namespace), which
// CombineChildren calls. It does combine: the meshes handed to it become one mesh.
using UnityEngine;

public class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	/// <summary>
	/// One mesh holding every instance's vertices moved by its transform (normals and tangents turned by it),
	/// its uvs and colours, and the triangles of its chosen sub-mesh. There is no GPU here to prefer strips,
	/// so generateStrips gives the same triangle list.
	/// </summary>
	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		int vertexCount = 0, triangleCount = 0;
		foreach (MeshInstance c in combines)
			if (c.mesh != null)
			{
				vertexCount += c.mesh.vertexCount;
				triangleCount += c.mesh.GetTriangles(c.subMeshIndex).Length;
			}

		Vector3[] vertices = new Vector3[vertexCount], normals = new Vector3[vertexCount];
		Vector4[] tangents = new Vector4[vertexCount];
		Vector2[] uv = new Vector2[vertexCount], uv1 = new Vector2[vertexCount];
		Color[] colors = new Color[vertexCount];
		int[] triangles = new int[triangleCount];

		int offset = 0, t = 0;
		foreach (MeshInstance c in combines)
		{
			if (c.mesh == null) continue;
			Mesh m = c.mesh;
			int n = m.vertexCount;
			for (int i = 0; i < n; i++)
			{
				vertices[offset + i] = c.transform.MultiplyPoint(m.vertices[i]);
				if (m.normals.Length == n) normals[offset + i] = c.transform.MultiplyVector(m.normals[i]).normalized;
				if (m.tangents.Length == n)
				{
					Vector3 d = c.transform.MultiplyVector(m.tangents[i]).normalized;
					tangents[offset + i] = new Vector4(d.x, d.y, d.z, m.tangents[i].w);
				}
				if (m.uv.Length == n) uv[offset + i] = m.uv[i];
				if (m.uv1.Length == n) uv1[offset + i] = m.uv1[i];
				colors[offset + i] = m.colors.Length == n ? m.colors[i] : Color.white;
			}
			foreach (int index in m.GetTriangles(c.subMeshIndex)) triangles[t++] = index + offset;
			offset += n;
		}

		Mesh mesh = new Mesh { name = "Combined Mesh" };
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.tangents = tangents;
		mesh.uv = uv;
		mesh.uv1 = uv1;
		mesh.colors = colors;
		mesh.triangles = triangles;
		return mesh;
	}
}
