// Stand-in for the copying behind Unity's Instantiate: a game object's whole hierarchy is copied
// with its components. Built-in components copy their settings; scripts copy the fields Unity
// would serialize (public or [SerializeField], of a serializable type), deep-copying
// [Serializable] classes, arrays and lists. A reference to an object inside the copied
// hierarchy points to its copy; other references stay as they are.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const int MaxDepth = 10;

		static readonly HashSet<Type> valueStructs = new HashSet<Type>
		{
			typeof(Vector2), typeof(Vector3), typeof(Quaternion), typeof(Color), typeof(Bounds), typeof(Rect), typeof(LayerMask),
		};

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Object.IsAlive(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceRoot = original as GameObject;
			if (sourceRoot == null)
				throw new NotSupportedException("Instantiate copies game objects, not a " + original.GetType().Name + ".");

			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copyRoot = CopyTree(sourceRoot, null, copies);
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				Component source = pair.Key as Component;
				if (source is MonoBehaviour)
					CopyFields(source, pair.Value, source.GetType(), copies, 0);
				else if (source != null)
					((Component)pair.Value).CopyStateFrom(source);
			}

			copyRoot.name = sourceRoot.name + "(Clone)";
			Transform t = copyRoot.transform;
			t.localPosition = position ?? sourceRoot.transform.position;
			t.localRotation = rotation ?? sourceRoot.transform.rotation;
			t.localScale = sourceRoot.transform.localScale;

			// Nothing has been told about the copy yet; now it wakes up like an added component.
			Engine.ActiveStateChanged(copyRoot, false);
			return copies[original];
		}

		/// <summary>Makes the objects and their (blank) components, without any life-cycle call.</summary>
		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfValue = source.activeSelfValue;
			if (parent != null)
			{
				copy.transform.parentValue = parent;
				parent.children.Add(copy.transform);
			}
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component c in source.componentList)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component made = Engine.Create(c.GetType());
				if (c is Behaviour)
					((Behaviour)made).enabledValue = ((Behaviour)c).enabledValue;
				Engine.Attach(copy, made);
				copies[c] = made;
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, copy.transform, copies);
			return copy;
		}

		/// <summary>
		/// Copies the serialized fields declared on type and its bases (below MonoBehaviour).
		/// </summary>
		static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> copies, int depth)
		{
			const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(flags))
				{
					if (IsSerialized(f))
						f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, copies, depth));
				}
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
				return false;
			return IsSerializable(f.FieldType);
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableElement(t.GetGenericArguments()[0]);
			return IsSerializableElement(t);
		}

		static bool IsSerializableElement(Type t)
		{
			if (t.IsPrimitive)
				return t != typeof(IntPtr) && t != typeof(UIntPtr);
			if (t == typeof(string) || t.IsEnum || valueStructs.Contains(t) || t == typeof(AnimationCurve))
				return true;
			if (typeof(Object).IsAssignableFrom(t))
				return true;
			// The game's own [Serializable] classes and structs; not .NET's collections or delegates.
			return t.IsDefined(typeof(SerializableAttribute), false)
				&& !t.IsAbstract && !t.IsGenericType && !t.IsInterface
				&& !typeof(Delegate).IsAssignableFrom(t)
				&& (t.Namespace == null || !t.Namespace.StartsWith("System"))
				&& t.Assembly != typeof(Object).Assembly;
		}

		static object CopyValue(object value, Type type, Dictionary<Object, Object> copies, int depth)
		{
			if (value == null)
				return null;
			if (type.IsPrimitive || type == typeof(string) || type.IsEnum || valueStructs.Contains(type))
				return value;
			if (value is Object)
			{
				Object copy;
				return copies.TryGetValue((Object)value, out copy) ? copy : value;
			}
			if (value is AnimationCurve)
				return new AnimationCurve(((AnimationCurve)value).keys);
			if (type.IsArray)
			{
				Type elementType = type.GetElementType();
				Array source = (Array)value;
				Array target = Array.CreateInstance(elementType, source.Length);
				for (int i = 0; i < source.Length; i++)
					target.SetValue(CopyValue(source.GetValue(i), elementType, copies, depth), i);
				return target;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type elementType = type.GetGenericArguments()[0];
				IList target = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					target.Add(CopyValue(item, elementType, copies, depth));
				return target;
			}
			// A [Serializable] class or struct: a new one, field by field by the same rules.
			if (depth >= MaxDepth)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			object made = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(value, made, type, copies, depth + 1);
			return made;
		}
	}
}
