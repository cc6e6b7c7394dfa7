// The host's building blocks for a level: objects are made inactive, given their components and
// inspector values, and activated together at the end, as a loaded scene wakes up at once. Art is
// a blank placeholder.
using System.Collections.Generic;
using UnityEngine;

namespace StartProgram
{
	public static class SceneKit
	{
		public const int UILayer = 5;
		public static readonly Vector3 UIOrigin = new Vector3(0, 500, 0);

		static List<GameObject> roots = new List<GameObject>();
		static Dictionary<string, Material> materials = new Dictionary<string, Material>();

		public static void Begin()
		{
			roots.Clear();
		}

		/// <summary>
		/// Wakes the level: every root made active-at-start is activated, in the order made.
		/// </summary>
		public static void End()
		{
			foreach (GameObject root in roots)
				root.SetActive(true);
			roots.Clear();
		}

		public static GameObject Root(string name, Vector3 position, bool activeAtStart = true)
		{
			GameObject g = new GameObject(name);
			g.SetActive(false);
			g.transform.position = position;
			if (activeAtStart)
				roots.Add(g);
			return g;
		}

		public static GameObject Child(GameObject parent, string name, Vector3 localPosition, bool active = true)
		{
			GameObject g = new GameObject(name);
			g.transform.parent = parent.transform;
			g.transform.localPosition = localPosition;
			g.layer = parent.layer;
			g.SetActive(active);
			return g;
		}

		/// <summary>
		/// A blank placeholder material, one per name.
		/// </summary>
		public static Material Blank(string name)
		{
			Material m;
			if (!materials.TryGetValue(name, out m))
			{
				m = new Material(Shader.Find("Placeholder"));
				m.name = name;
				materials[name] = m;
			}
			return m;
		}

		public static MeshRenderer Show(GameObject g, string materialName)
		{
			MeshRenderer r = g.AddComponent<MeshRenderer>();
			r.sharedMaterial = Blank(materialName);
			return r;
		}

		public static BoxCollider Box(GameObject g, Vector3 center, Vector3 size, bool isTrigger = false)
		{
			BoxCollider b = g.AddComponent<BoxCollider>();
			b.center = center;
			b.size = size;
			b.isTrigger = isTrigger;
			return b;
		}

		public static TextMesh Text(GameObject parent, string name, Vector3 localPosition, string text = "")
		{
			TextMesh t = Child(parent, name, localPosition).AddComponent<TextMesh>();
			t.text = text;
			return t;
		}

		/// <summary>
		/// A tappable button on the UI layer: a collider that the UI camera sees.
		/// </summary>
		public static GameObject Button(GameObject parent, string name, Vector3 localPosition, bool active = true)
		{
			GameObject b = Child(parent, name, localPosition, active);
			b.layer = UILayer;
			Box(b, Vector3.zero, new Vector3(2.4f, 0.8f, 0.2f));
			Show(b, "Button");
			b.AddComponent<ButtonClickAnimation>();
			return b;
		}

		/// <summary>
		/// Place i of a screen's grid of buttons, as seen by the UI camera.
		/// </summary>
		public static Vector3 Slot(int i)
		{
			return new Vector3(-6 + (i % 5) * 3, 3.5f - (i / 5) * 1.5f, 0);
		}

		public static GameObject UIRoot(string name, bool activeAtStart = true)
		{
			GameObject g = Root(name, UIOrigin, activeAtStart);
			g.layer = UILayer;
			return g;
		}

		public static Camera UICamera()
		{
			GameObject g = Root("_UICamera", UIOrigin + new Vector3(0, 0, -10));
			Camera c = g.AddComponent<Camera>();
			c.orthographic = true;
			c.orthographicSize = 5;
			c.cullingMask = 1 << UILayer;
			c.depth = 10;
			c.clearFlags = CameraClearFlags.Depth;
			return c;
		}

		public static AudioClip Clip(string name)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			return clip;
		}

		public static TextAsset DataFile(string fileName)
		{
			return new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Data", fileName)));
		}
	}
}
