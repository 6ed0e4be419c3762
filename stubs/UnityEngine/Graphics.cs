// Stand-in for the Unity engine: GUI elements, textures, materials, meshes, cameras and animation.
// Nothing is drawn: these hold the values the game sets, and GUITexture/GUIText compute their screen rects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		public virtual Rect GetScreenRect() { return new Rect(); }

		public bool HitTest(Vector3 screenPosition) { return enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition); }

		public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public int border;

		/// <summary>As the engine lays it out: the transform's viewport position and scale, plus the pixel inset.</summary>
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextAlignment { Left, Center, Right }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public Vector2 pixelOffset;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public float lineSpacing = 1f;
		public float tabSize = 4f;
		public Color color = Color.white;
		Material textMaterial;

		public Material material { get { return textMaterial ?? (textMaterial = new Material((Shader)null) { name = "Font Material" }); } set { textMaterial = value; } }

		/// <summary>A rough box: 0.6 of the font size a character, 1.2 a line.</summary>
		public override Rect GetScreenRect()
		{
			// Unity measures text with the font's glyphs and honours anchor and alignment; this
			// stub ignores both and estimates the box from character counts.
			string[] lines = (text ?? "").Split('\n');
			float size = fontSize > 0 ? fontSize : 16;
			float w = lines.Max(l => l.Length) * size * 0.6f, h = lines.Length * size * 1.2f;
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y - h, w, h);
		}
	}

	public enum TextureWrapMode { Repeat, Clamp }

	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode;
		public FilterMode filterMode;
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public sealed class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width; this.height = height;
			pixels = Enumerable.Repeat(Color.clear, width * height).ToArray();
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		/// <summary>
		/// Apply does nothing and LoadImage always returns false with the texture unchanged,
		/// whereas Unity uploads pixels on Apply and decodes PNG or JPG data in LoadImage.
		/// </summary>
		public void Apply() { }
		public bool LoadImage(byte[] data) { return false; }
	}

	public class Font : Object { public Material material; }

	public sealed class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, so Find never returns null; Unity returns null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Shader shader;
		public Texture mainTexture;

		public Material(Shader shader) { this.shader = shader; }
		/// <summary>
		/// Floats, texture offsets and scales are not copied and start empty here, whereas Unity
		/// copies every property of the source material.
		/// </summary>
		public Material(Material source) { name = source.name; shader = source.shader; mainTexture = source.mainTexture; colors = new Dictionary<string, Color>(source.colors); }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.white; }
		public void SetColor(string property, Color color) { colors[property] = color; }
		public float GetFloat(string property) { return floats.TryGetValue(property, out float f) ? f : 0f; }
		public void SetFloat(string property, float value) { floats[property] = value; }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public Vector2 GetTextureOffset(string property) { return offsets.TryGetValue(property, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public Vector2 GetTextureScale(string property) { return scales.TryGetValue(property, out Vector2 v) ? v : Vector2.one; }
		public void SetTextureScale(string property, Vector2 scale) { scales[property] = scale; }
		/// <summary>
		/// Always true in this stub; Unity returns true only when the material's shader declares
		/// the property.
		/// </summary>
		public bool HasProperty(string property) { return true; }
	}

	public class Renderer : Component
	{
		bool rendererEnabled = true;
		Material[] materials = new[] { new Material((Shader)null) };
		public bool enabled { get { return rendererEnabled; } set { rendererEnabled = value; } }
		/// <summary>
		/// Unity returns a per-renderer copy from material and the shared asset from
		/// sharedMaterial; here both give the same object.
		/// </summary>
		public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		public Material[] materialsList { get { return materials; } }
		public bool castShadows, receiveShadows;
		public Bounds bounds { get { MeshFilter f = GetComponent<MeshFilter>(); return f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds(transform.position, Vector3.zero); } }
		/// <summary>
		/// Follows enabled only; Unity reports true when some camera currently sees the renderer.
		/// </summary>
		public bool isVisible { get { return rendererEnabled; } }
	}

	public class MeshRenderer : Renderer { }

	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Vector2[] uv1 = new Vector2[0];
		public Vector2[] uv2 = new Vector2[0];
		public Vector4[] tangents = new Vector4[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		readonly List<int[]> subMeshes = new List<int[]>();

		public int vertexCount { get { return vertices.Length; } }
		public int subMeshCount { get { return Math.Max(1, subMeshes.Count); } set { while (subMeshes.Count < value) subMeshes.Add(new int[0]); } }
		public int[] GetTriangles(int submesh) { return subMeshes.Count == 0 && submesh == 0 ? triangles : subMeshes[submesh]; }
		public void SetTriangles(int[] tris, int submesh) { subMeshCount = submesh + 1; subMeshes[submesh] = tris; if (submesh == 0) triangles = tris; }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; subMeshes.Clear(); }
		/// <summary>
		/// Every normal is set to straight up, where Unity computes normals from the triangles.
		/// </summary>
		public void RecalculateNormals() { normals = vertices.Select(v => Vector3.up).ToArray(); }
		public void RecalculateBounds() { }
		public void Optimize() { }
		public Bounds bounds
		{
			get
			{
				if (vertices.Length == 0) return new Bounds();
				Bounds b = new Bounds(vertices[0], Vector3.zero);
				foreach (Vector3 v in vertices) b.Encapsulate(v);
				return b;
			}
		}
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Unity copies the shared mesh on the first read of mesh; this stub returns the shared
		/// mesh itself, creating an empty one when none is set.
		/// </summary>
		public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
	}

	public class BoxCollider : Collider { }

	public sealed class MeshCollider : Collider { public Mesh sharedMesh; }

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public float orthographicSize = 5f;
		public bool orthographic;
		public float depth;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Color backgroundColor;
		public int cullingMask = -1;

		public static Camera main { get { GameObject go = GameObject.FindWithTag("MainCamera"); return go != null ? go.GetComponent<Camera>() : null; } }

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>Renders the camera now: nothing is drawn.</summary>
		public void Render() { }

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}

		/// <summary>Perspective projection of a world point to screen pixels (z: distance along the view).</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			if (Math.Abs(local.z) < 1e-6f) return new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			return new Vector3(Screen.width / 2f + local.x * f / local.z, Screen.height / 2f + local.y * f / local.z, local.z);
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			Vector3 dir = new Vector3((s.x - Screen.width / 2f) / f, (s.y - Screen.height / 2f) / f, 1);
			return new Ray(transform.position, transform.rotation * dir);
		}
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class AnimationClip : Object { public float length = 1f; public WrapMode wrapMode; }

	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f, time, weight, length = 1f, normalizedTime;
		public bool enabled;
		public WrapMode wrapMode;
		public int layer;
	}

	/// <summary>Keeps its clips' states and which one plays; nothing is animated.</summary>
	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get
			{
				// An unknown name adds a new state here, so Play on any name succeeds; Unity
				// returns null from the indexer for a clip it lacks.
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState s) && s.enabled; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name) { Stop(); this[name].enabled = true; this[name].time = 0; return true; }
		public bool Play(string name, PlayMode mode) { return Play(name); }
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name); }
		public void Blend(string name, float targetWeight = 1f, float fadeLength = 0.3f) { this[name].enabled = true; this[name].weight = targetWeight; }
		public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; }
		public void Stop(string name) { if (states.TryGetValue(name, out AnimationState s)) s.enabled = false; }
		public void Sample() { }
		public int GetClipCount() { return states.Count; }
		public void AddClip(AnimationClip clip, string newName) { this[newName].clip = clip; this[newName].length = clip.length; }
		public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
	}

	public sealed class AudioClip : Object { public float length; }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// One-shots do nothing and leave isPlaying false; Unity plays the clip alongside whatever
		/// is playing.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public sealed class GUIStyle
	{
		public int fontSize;
		public Font font;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
	}

	public sealed class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }

	public sealed class GUISkin : Object
	{
		public Font font;
		public GUIStyle textField = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle box = new GUIStyle();
	}

	public class GUIContent
	{
		public string text;
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
	}

	/// <summary>Immediate-mode GUI: nothing is drawn; a text field takes the typed characters of the current event.</summary>
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		public static Color contentColor = Color.white;
		public static Color backgroundColor = Color.white;
		public static int depth;
		public static bool enabled = true;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		/// <summary>What the last repaint pass drew, one line an element, for the host's show.</summary>
		internal static readonly List<string> drawn = new List<string>();

		static void Drawn(string what)
		{
			if (Event.current != null && Event.current.type == EventType.Repaint) drawn.Add(what);
		}

		public static void Label(Rect position, string text) { Drawn("label \"" + text + "\""); }
		public static void Label(Rect position, string text, GUIStyle style) { Drawn("label \"" + text + "\""); }
		public static void Label(Rect position, Texture image) { Drawn("texture [" + (image != null ? image.name : "none") + "]"); }
		public static void Box(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { Drawn("texture [" + (image != null ? image.name : "none") + "]"); }
		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, Texture image) { return false; }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static void FocusControl(string name) { }
		public static void SetNextControlName(string name) { }

		public static string TextField(Rect position, string text) { return TextField(position, text, int.MaxValue); }

		public static string TextField(Rect position, string text, int maxLength)
		{
			text = text ?? "";
			Drawn("textfield \"" + text + "\"");
			Event e = Event.current;
			// Edits on any key-down event, whatever the field's focus or position; Unity edits
			// only the focused field.
			if (e == null || e.type != EventType.KeyDown) return text;
			if (e.keyCode == KeyCode.Backspace && text.Length > 0) { e.Use(); return text.Substring(0, text.Length - 1); }
			if (e.character != '\0' && e.character != '\n' && text.Length < maxLength) { e.Use(); return text + e.character; }
			return text;
		}
	}

	public static class GUIUtility
	{
		/// <summary>Turns the GUI about a point: nothing is drawn, so GUI.matrix is left as it is.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}

	public static class GUILayout
	{
		public static void Label(string text, params object[] options) { }
		public static bool Button(string text, params object[] options) { return false; }
		public static void BeginArea(Rect r) { }
		public static void EndArea() { }
	}
}
