// Stand-in for Unity's Object: the base of game objects, components and assets. A destroyed
// object compares equal to null (==, != and `if (obj)`), while Equals and GetHashCode stay by
// reference, so objects work as dictionary keys. Also the static Instantiate, Destroy and Find
// helpers that every script inherits.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string nameValue = "";

		public virtual string name
		{
			get { return nameValue; }
			set { nameValue = value; }
		}

		internal static bool IsAlive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aAlive = IsAlive(a);
			bool bAlive = IsAlive(b);
			if (!aAlive || !bAlive)
				return aAlive == bAlive;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => IsAlive(o);

		/// <summary>
		/// A copy of a game object (with its whole hierarchy), at the original's world position and
		/// rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, null);

		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy(Object obj) => Engine.DestroyLater(obj);
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

		/// <summary>
		/// For a game object: its root object survives level loads. For an asset: no effect
		/// (assets are never unloaded here).
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject;
			if (IsAlive(g))
				g.transform.root.gameObject.keepOnLoad = true;
		}

		/// <summary>The first object of that type on an active game object, or null.</summary>
		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Every component of that type on active game objects, enabled or not. The
		/// array's element type is the given type, so it can be cast to it.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			if (!typeof(Object).IsAssignableFrom(type))
				throw new ArgumentException("FindObjectsOfType needs a type derived from UnityEngine.Object, not " + type + ".");
			List<Object> found = new List<Object>();
			foreach (GameObject g in Engine.objects)
			{
				if (!g.activeInHierarchy)
					continue;
				foreach (Component c in g.componentList)
				{
					if (type.IsInstanceOfType(c) && IsAlive(c))
						found.Add(c);
				}
			}
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result[i] = found[i];
			return result;
		}

		public static Object[] FindSceneObjectsOfType(Type type) => FindObjectsOfType(type);
	}
}
