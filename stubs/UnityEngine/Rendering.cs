// Stands in for Unity's rendering objects (Camera, Renderer, Material, Shader, Mesh, Texture, FontStyle,
// Font, ParticleSystem): plain objects that keep what is set; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Camera.main searches every registered object for the MainCamera tag; the other classes only
	/// keep what is set.
	/// </summary>
	public class Camera : Behaviour
	{
		// The first active and enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in PlayerLoop.AllObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}
		/// <summary>
		/// Both conversions return the point unchanged; Unity projects it through the camera.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
	}

	public class Renderer : Component
	{
		Material mat;
		Material[] mats;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get { return mat; } set { mat = value; } }
		/// <summary>
		/// Hands out the shared material itself; Unity gives the renderer its own copy on first
		/// access.
		/// </summary>
		public Material material { get { if (mat == null) mat = new Material(); return mat; } set { mat = value; } }
		public Material[] materials { get { return mats ?? (mat == null ? new Material[0] : new Material[] { mat }); } set { mats = value; mat = value != null && value.Length > 0 ? value[0] : null; } }
	}

	public class MeshRenderer : Renderer { }

	public class ParticleRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones { get; set; } = new Transform[0];
		public bool updateWhenOffscreen { get; set; }
		/// <summary>
		/// Leaves the mesh untouched; Unity fills it with the current skinned pose.
		/// </summary>
		public void BakeMesh(Mesh mesh) { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Mesh : Object { }

	public class Shader : Object { }

	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		internal override Object CloneAsset()
		{
			Material m = (Material)base.CloneAsset();
			m.props = new Dictionary<string, object>(props);
			return m;
		}
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Color color { get { object v; return props.TryGetValue("_Color", out v) ? (Color)v : Color.white; } set { props["_Color"] = value; } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { props["_MainTex"] = value; } }
		public Texture GetTexture(string name) { object v; return props.TryGetValue(name, out v) ? v as Texture : null; }
		public void SetColor(string name, Color value) { props[name] = value; }
		public float GetFloat(string name) { object v; return props.TryGetValue(name, out v) ? (float)v : 0f; }
		public void SetFloat(string name, float value) { props[name] = value; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture { }

	public class Font : Object
	{
		public Material material { get; set; }
	}

	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
