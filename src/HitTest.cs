using UnityEngine;

[System.Serializable]
public class HitTest : MonoBehaviour {

    void Update () {
        RaycastHit hit;
        
        if (Physics.Raycast(Camera.main.ScreenPointToRay (Input.mousePosition), out hit)) {
            MeshCollider meshCollider = hit.collider as MeshCollider;
            // Only mesh colliders carry the triangle data this needs; other hits draw nothing.
            if (meshCollider == null || meshCollider.sharedMesh == null)
                return;
 
            Mesh mesh = meshCollider.sharedMesh;
            Vector3[] normals = mesh.normals;
            int[] triangles = mesh.triangles;

            //Extract local space normals of the triangle we hit
            Vector3 n0 = normals[triangles[hit.triangleIndex * 3 + 0]];
            Vector3 n1 = normals[triangles[hit.triangleIndex * 3 + 1]];
            Vector3 n2 = normals[triangles[hit.triangleIndex * 3 + 2]];
             
             
 
            //interpolate using the barycentric coordinate of the hitpoint
            Vector3 baryCenter = hit.barycentricCoordinate;
            
            //Use barycentric coordinate to interpolate normal
            Vector3 interpolatedNormal = n0 * baryCenter.x + n1 * baryCenter.y + n2 * baryCenter.z;
            //normalize the interpolated normal
            interpolatedNormal = interpolatedNormal.normalized;
             
            
            //Transform local space normals to world space
            Transform trans = hit.collider.transform;
            // Mesh normals are in local space; converting them applies the object's rotation so
            // the ray lines up in the world.
            interpolatedNormal = trans.TransformDirection(interpolatedNormal);
             
            
            //Debug
            Debug.DrawRay(hit.point, interpolatedNormal);
        }
	}
}
