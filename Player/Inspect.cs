using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Host;

namespace Player
{
	/// <summary>`show OBJECT`: what the engine holds for one object (active or not), as the editor's inspector
	/// shows it: transform, GUI element, renderer and material, mesh, camera, animation and the component list.</summary>
	public static class Inspect
	{
		static string F(float f) { return (f == 0 ? 0f : f).ToString("0.###", CultureInfo.InvariantCulture); }
		static string V(Vector3 v) { return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")"; }
		static string V(Vector2 v) { return "(" + F(v.x) + ", " + F(v.y) + ")"; }
		static string R(Rect r) { return "(" + F(r.x) + ", " + F(r.y) + ", " + F(r.width) + ", " + F(r.height) + ")"; }
		static string N(UnityEngine.Object o) { return o != null ? o.name : "none"; }

		public static string Describe(string name)
		{
			GameObject go = Engine.AllGameObjects().FirstOrDefault(g => Host.PathOf(g.transform) == name)
				?? Engine.AllGameObjects().FirstOrDefault(g => g.name == name);
			if (go == null) return "show: no object " + name + "\n";
			StringBuilder b = new StringBuilder();
			Transform t = go.transform;
			b.AppendLine("object " + Host.PathOf(t) + (go.activeInHierarchy ? "" : " (inactive)"));
			b.AppendLine("  position " + V(t.position) + " rotation " + V(t.eulerAngles) + " scale " + V(t.localScale));
			if (go.guiTexture != null)
				b.AppendLine("  texture [" + N(go.guiTexture.texture) + "] " + go.guiTexture.color + " inset " + R(go.guiTexture.pixelInset)
					+ " rect " + R(go.guiTexture.GetScreenRect()) + (go.guiTexture.enabled ? "" : " (disabled)"));
			if (go.guiText != null)
				b.AppendLine("  text \"" + go.guiText.text.Replace("\n", "\\n") + "\" font " + N(go.guiText.font) + " material " + N(go.guiText.material)
					+ " " + go.guiText.material.color + " offset " + V(go.guiText.pixelOffset) + (go.guiText.enabled ? "" : " (disabled)"));
			if (go.renderer != null)
			{
				Material m = go.renderer.material;
				b.AppendLine("  renderer " + (go.renderer.enabled ? "on" : "off") + " material " + N(m)
					+ (m != null ? " shader " + N(m.shader) + " " + m.color + " offset " + V(m.mainTextureOffset) + " tiling " + V(m.mainTextureScale) : ""));
			}
			MeshFilter filter = go.GetComponent<MeshFilter>();
			if (filter != null && filter.sharedMesh != null)
				b.AppendLine("  mesh " + N(filter.sharedMesh) + ": " + filter.sharedMesh.vertexCount + " vertices, " + filter.sharedMesh.triangles.Length / 3 + " triangles");
			if (go.camera != null) b.AppendLine("  camera pixelRect " + R(go.camera.pixelRect));
			if (go.animation != null)
				foreach (AnimationState s in go.animation)
					b.AppendLine("  animation " + s.name + " speed " + F(s.speed) + " wrap " + s.wrapMode + (s.enabled ? " playing" : ""));
			b.AppendLine("  components " + string.Join(", ", go.GetComponents(typeof(Component)).Select(c => c.GetType().Name)));
			return b.ToString();
		}
	}
}
