/*
 * At start, gathers the mesh of every enabled renderer on this object and its children, groups
 * their sub-meshes by shared material, and replaces them with one combined mesh per material. Each
 * mesh is first moved into this object's local space, and its renderer is disabled once it is
 * queued. With a single material the result goes on this object's own MeshFilter and MeshRenderer;
 * otherwise each material gets a new child object.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{
	/// This option has a far longer preprocessing time at startup but leads to better runtime performance.
	public bool generateTriangleStrips = true;
	
	void  Start ()
	{
		// Includes a MeshFilter on this object itself, not only on its children.
		var filters  = GetComponentsInChildren(typeof (MeshFilter));
		var finalMatrix = transform.worldToLocalMatrix;
		var materialToMesh = new Hashtable();
		
		for (int i=0;i<filters.Length;i++)
		{
			var filter = (MeshFilter)filters[i];
			var curRenderer = filters[i].renderer;
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance();
			instance.mesh = filter.sharedMesh;
			if (curRenderer != null && curRenderer.enabled && instance.mesh != null)
			{
				// Multiplying the filter's local-to-world matrix by this object's world-to-local
				// matrix expresses the mesh relative to this object, where the combined mesh is
				// drawn.
				instance.transform = finalMatrix * filter.transform.localToWorldMatrix;
				
				var materials = curRenderer.sharedMaterials;
				for (int q=0;q<materials.Length;q++)
				{
					// Renderers with more materials than sub-meshes reuse the last sub-mesh; e.g.
					// 3 materials on a mesh with 2 sub-meshes map to sub-meshes 0, 1, 1.
					instance.subMeshIndex = System.Math.Min(q, instance.mesh.subMeshCount - 1);
			
					
					// Keyed by material reference, so meshes sharing one material instance land in
					// the same list and are combined together.
					ArrayList objects = (ArrayList)materialToMesh[materials[q]];
					if (objects != null)
					{
						objects.Add (instance);
					}
					else
					{
						objects = new ArrayList ();
						objects.Add (instance);
						materialToMesh.Add (materials[q], objects);	
					}
				
				}
				
				// Stops the source mesh from drawing alongside the combined one.
				curRenderer.enabled = false;
			}
		}
		foreach(DictionaryEntry de in materialToMesh)
		{
			ArrayList elements = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
			
			// A count of 1 means every queued mesh shares one material, so the result is placed on
			// this object directly.
			if (materialToMesh.Count == 1)
			{
				if (GetComponent(typeof(MeshFilter)) == null)
					gameObject.AddComponent(typeof(MeshFilter));
				if (!GetComponent("MeshRenderer"))
					gameObject.AddComponent("MeshRenderer");
		
				MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
				renderer.material = (Material)de.Key;
				renderer.enabled = true;
			}
			else
			{
				GameObject go = new GameObject("Combined mesh");	
				go.transform.parent = transform;
				// An identity local transform aligns the child with this object, matching the
				// space the instances were moved into.
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localPosition = Vector3.zero;
				go.AddComponent(typeof(MeshFilter));
				go.AddComponent("MeshRenderer");
				go.renderer.material = (Material)de.Key;
				MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
			}	
		}
	}
}
