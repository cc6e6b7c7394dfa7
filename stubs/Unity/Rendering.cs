// Stand-in for Unity's drawing side: Renderer and MeshRenderer (materials, and on/off, which
// decides visibility), MeshFilter and Mesh, TextMesh, Material and Shader (the properties and shader
// globals that are read back are kept), and GUI.DrawTexture. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] materialList = new Material[0];
		bool[] ownCopy = new bool[0];
		/// <summary>Visible at the last check (renderers start invisible).</summary>
		internal bool wasVisible;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return materialList.Length > 0 ? materialList[0] : null; }
			set { SetFirst(value); }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])materialList.Clone(); }
			set { SetAll(value); }
		}

		/// <summary>
		/// On first read the renderer makes its own copy of its shared material and keeps it.
		/// </summary>
		public Material material
		{
			get
			{
				if (materialList.Length == 0)
					return null;
				MakeOwnCopy(0);
				return materialList[0];
			}
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < materialList.Length; i++)
					MakeOwnCopy(i);
				return (Material[])materialList.Clone();
			}
		}

		void MakeOwnCopy(int i)
		{
			if (ownCopy[i] || materialList[i] == null)
				return;
			Material copy = new Material(materialList[i]);
			copy.name = materialList[i].name + " (Instance)";
			materialList[i] = copy;
			ownCopy[i] = true;
		}

		void SetFirst(Material m)
		{
			if (materialList.Length == 0)
				SetAll(new Material[] { m });
			else
			{
				materialList[0] = m;
				ownCopy[0] = false;
			}
		}

		void SetAll(Material[] ms)
		{
			materialList = ms == null ? new Material[0] : (Material[])ms.Clone();
			ownCopy = new bool[materialList.Length];
		}

		internal override void CopyStateFrom(Component original)
		{
			Renderer r = (Renderer)original;
			enabled = r.enabled;
			materialList = (Material[])r.materialList.Clone();
			ownCopy = (bool[])r.ownCopy.Clone();
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }

		internal override void CopyStateFrom(Component original) => sharedMesh = ((MeshFilter)original).sharedMesh;
	}

	public class Mesh : Object
	{
		Vector3[] vertexList = new Vector3[0];
		int[] triangleList = new int[0];

		/// <summary>A copy, as Unity takes.</summary>
		public Vector3[] vertices
		{
			set { vertexList = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		/// <summary>Three vertex indices per triangle.</summary>
		public int[] triangles
		{
			get { return (int[])triangleList.Clone(); }
			set { triangleList = value == null ? new int[0] : (int[])value.Clone(); }
		}

		public int vertexCount => vertexList.Length;
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;

		internal override void CopyStateFrom(Component original)
		{
			TextMesh t = (TextMesh)original;
			text = t.text;
			color = t.color;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader shader) => this.shader = shader;

		/// <summary>A copy of source: its name, shader, properties and texture placement.</summary>
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
		}

		public Shader shader { get; set; }

		/// <summary>The "_Color" property: nothing reads it back, so it is not kept.</summary>
		public Color color
		{
			set { }
		}

		/// <summary>The "_MainTex" property.</summary>
		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public Vector2 mainTextureOffset { get; set; } = Vector2.zero;

		// A property never set reads as 0, clear or null.
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.GetValueOrDefault(name);
		public void SetTexture(string name, Texture value) => textures[name] = value;
		public Texture GetTexture(string name) => textures.GetValueOrDefault(name);
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> byName = new Dictionary<string, Shader>();
		static readonly Dictionary<string, float> globalFloats = new Dictionary<string, float>();
		static readonly Dictionary<string, Color> globalColors = new Dictionary<string, Color>();
		static readonly Dictionary<string, Vector3> globalVectors = new Dictionary<string, Vector3>();

		Shader(string name) => this.name = name;

		/// <summary>The shader of that name: the same object each time.</summary>
		public static Shader Find(string name)
		{
			Shader shader;
			if (!byName.TryGetValue(name, out shader))
			{
				shader = new Shader(name);
				byName[name] = shader;
			}
			return shader;
		}

		// Globals every shader sees; one never set reads as 0, clear or null.
		public static void SetGlobalFloat(string name, float value) => globalFloats[name] = value;
		public static float GetGlobalFloat(string name) => globalFloats.GetValueOrDefault(name);
		public static void SetGlobalColor(string name, Color value) => globalColors[name] = value;
		public static Color GetGlobalColor(string name) => globalColors.GetValueOrDefault(name);
		public static void SetGlobalVector(string name, Vector3 value) => globalVectors[name] = value;
		public static Vector3 GetGlobalVector(string name) => globalVectors.GetValueOrDefault(name);
		/// <summary>Nothing reads a global texture back, so it is not kept.</summary>
		public static void SetGlobalTexture(string name, Texture value) { }

		internal static void ClearGlobals()
		{
			globalFloats.Clear();
			globalColors.Clear();
			globalVectors.Clear();
		}
	}

	public static class GUI
	{
		/// <summary>Draws nothing.</summary>
		public static void DrawTexture(Rect position, Texture image) { }
	}
}
