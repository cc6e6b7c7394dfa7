// Stand-in for Unity's GameObject: a named thing in the scene with a Transform and a list of
// components. Activation drives the life cycle (Awake, OnEnable, OnDisable); GameObject.Find sees
// only active objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> componentList = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		readonly Transform transformValue;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transformValue = new Transform();
			Engine.Attach(this, transformValue);
		}

		public Transform transform => transformValue;
		/// <summary>This object itself.</summary>
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => activeSelfValue;

		/// <summary>Active itself and all its parents.</summary>
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformValue; t != null; t = t.parentValue)
				{
					if (!t.gameObject.activeSelfValue)
						return false;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (destroyed || activeSelfValue == value)
				return;
			bool wasActive = activeInHierarchy;
			activeSelfValue = value;
			Engine.ActiveStateChanged(this, wasActive);
		}

		public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));

		/// <summary>The first component that is a T (derived types count), or null.</summary>
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			foreach (Component c in componentList)
			{
				if (type.IsInstanceOfType(c) && IsAlive(c))
					return c;
			}
			return null;
		}

		/// <summary>Searches this object, then its children depth first, skipping inactive objects.</summary>
		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			CollectInChildren(this, found);
			return found.ToArray();
		}

		static void CollectInChildren<T>(GameObject g, List<T> found)
		{
			if (!g.activeInHierarchy)
				return;
			foreach (Component c in g.componentList)
			{
				if (c is T && IsAlive(c))
					found.Add((T)(object)c);
			}
			foreach (Transform child in g.transformValue.children)
				CollectInChildren(child.gameObject, found);
		}

		/// <summary>
		/// Calls the method of that name on every MonoBehaviour of this object, disabled ones
		/// too, but none while the object is inactive.
		/// </summary>
		public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => Engine.SendMessage(this, methodName, null, false, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.SendMessage(this, methodName, value, true, options);

		/// <summary>
		/// An active object of that name; "A/B" is the child B of the root object A (and so on for
		/// deeper paths).
		/// </summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split('/');
				foreach (GameObject root in Engine.objects)
				{
					if (root.transformValue.parentValue != null || root.name != parts[0] || !root.activeSelfValue)
						continue;
					Transform t = root.transformValue;
					for (int i = 1; i < parts.Length && t != null; i++)
						t = ActiveChild(t, parts[i]);
					if (t != null)
						return t.gameObject;
				}
				return null;
			}
			foreach (GameObject g in Engine.objects)
			{
				if (g.name == name && g.activeInHierarchy)
					return g;
			}
			return null;
		}

		static Transform ActiveChild(Transform parent, string name)
		{
			foreach (Transform child in parent.children)
			{
				if (child.name == name && child.gameObject.activeSelfValue)
					return child;
			}
			return null;
		}
	}
}
