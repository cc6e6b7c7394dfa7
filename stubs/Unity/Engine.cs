// Stand-in for Unity's player loop and scene (the engine's own part, not public): which objects
// and components exist, the life-cycle messages (Awake, OnEnable, Start, Update, ..., OnDestroy)
// found by name on each script, SendMessage, deferred destruction, the per-frame visibility and
// trigger checks, and level loading. Every call into game code is wrapped: an exception is logged
// and recorded in Host.Exceptions, and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	internal static class Engine
	{
		/// <summary>Live game objects and components, in creation order.</summary>
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static string requestedLevel;
		static readonly List<Object> pendingDestroys = new List<Object>();
		static HashSet<(Collider, Collider)> overlappingPairs = new HashSet<(Collider, Collider)>();

		// ---- Components and activation ----

		internal static void Attach(GameObject g, Component c)
		{
			c.gameObjectValue = g;
			g.componentList.Add(c);
			components.Add(c);
		}

		internal static Component AddComponent(GameObject g, Type type)
		{
			if (!Object.IsAlive(g))
				throw new InvalidOperationException("Cannot add a component to a destroyed game object.");
			if (type == typeof(Transform) || type.IsAbstract)
				throw new ArgumentException("Cannot add a component of type " + type + ".");
			Component c = Create(type);
			Attach(g, c);
			if (c is MonoBehaviour && g.activeInHierarchy)
				WakeUp((MonoBehaviour)c);
			return c;
		}

		/// <summary>A new, unattached component of that type (its field initializers run).</summary>
		internal static Component Create(Type type)
		{
			try
			{
				return (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
				throw;
			}
		}

		/// <summary>
		/// Awake the first time, then OnEnable if the script is enabled and its object active.
		/// </summary>
		static void WakeUp(MonoBehaviour mb)
		{
			if (!mb.awoken && !mb.destroyed)
			{
				mb.awoken = true;
				SendLifeCycle(mb, "Awake");
			}
			if (!mb.destroyed && !mb.enableNotified && mb.enabledValue && mb.gameObject.activeInHierarchy)
			{
				mb.enableNotified = true;
				SendLifeCycle(mb, "OnEnable");
			}
		}

		static void SendDisable(MonoBehaviour mb)
		{
			if (!mb.enableNotified)
				return;
			mb.enableNotified = false;
			SendLifeCycle(mb, "OnDisable");
		}

		/// <summary>After anything that may change g's activeInHierarchy (SetActive, a new parent).</summary>
		internal static void ActiveStateChanged(GameObject g, bool wasActive)
		{
			bool isActive = g.activeInHierarchy;
			if (isActive && !wasActive)
				Activate(g);
			else if (wasActive && !isActive)
				Deactivate(g);
		}

		/// <summary>Parent first, then children; each object's scripts in order.</summary>
		static void Activate(GameObject g)
		{
			foreach (Component c in g.componentList.ToArray())
			{
				if (!g.activeInHierarchy || g.destroyed)
					return;
				if (c is MonoBehaviour)
					WakeUp((MonoBehaviour)c);
			}
			foreach (Transform child in g.transform.children.ToArray())
			{
				if (child.gameObject.activeInHierarchy)
					Activate(child.gameObject);
			}
		}

		/// <summary>OnDisable for the scripts that had OnEnable; their coroutines stop.</summary>
		static void Deactivate(GameObject g)
		{
			foreach (Component c in g.componentList.ToArray())
			{
				if (c is MonoBehaviour)
				{
					SendDisable((MonoBehaviour)c);
					Scheduler.StopCoroutines((MonoBehaviour)c);
				}
			}
			foreach (Transform child in g.transform.children.ToArray())
				Deactivate(child.gameObject);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.gameObjectValue == null)
				return;
			if (!mb.enabledValue)
				SendDisable(mb);
			else if (mb.gameObject.activeInHierarchy)
				WakeUp(mb);
		}

		// ---- Calling game code ----

		static readonly Dictionary<(Type, string, Type), MethodInfo> methodCache = new Dictionary<(Type, string, Type), MethodInfo>();
		static readonly Dictionary<(Type, string), MethodInfo[]> receiverCache = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>
		/// The method of that name on the script's class or a base class (any access), taking no
		/// parameter (argType null) or one parameter that accepts argType.
		/// </summary>
		internal static MethodInfo FindMethod(Type type, string name, Type argType)
		{
			MethodInfo found;
			if (methodCache.TryGetValue((type, name, argType), out found))
				return found;
			foreach (MethodInfo m in Receivers(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (argType == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType))
				{
					found = m;
					break;
				}
			}
			return methodCache[(type, name, argType)] = found;
		}

		/// <summary>The methods of that name with at most one parameter, most derived class first.</summary>
		static MethodInfo[] Receivers(Type type, string name)
		{
			MethodInfo[] found;
			if (receiverCache.TryGetValue((type, name), out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				list.AddRange(Array.FindAll(t.GetMethods(flags), m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
			return receiverCache[(type, name)] = list.ToArray();
		}

		/// <summary>Calls game code; an exception is logged and recorded, and null returned.</summary>
		internal static object Call(object target, MethodInfo method, params object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Report(e);
			}
			return null;
		}

		internal static void Report(Exception e)
		{
			Host.Exceptions.Add(e);
			Debug.LogError(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
		}

		static object SendLifeCycle(MonoBehaviour mb, string message)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, null);
			return m == null ? null : Call(mb, m);
		}

		internal static void SendMessage(GameObject g, string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (Object.IsAlive(g) && g.activeInHierarchy)
			{
				foreach (Component c in g.componentList.ToArray())
				{
					MethodInfo m = c is MonoBehaviour && !c.destroyed ? PickReceiver(c.GetType(), methodName, value, hasValue) : null;
					if (m == null)
						continue;
					received = true;
					Type parameter = m.GetParameters().Length == 1 ? m.GetParameters()[0].ParameterType : null;
					if (parameter == null)
						Call(c, m);
					else
						Call(c, m, value ?? (parameter.IsValueType ? Activator.CreateInstance(parameter) : null));
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// With a value: a one-parameter method that takes it, else a parameterless one. Without:
		/// a parameterless method, else a one-parameter one (given null or the default). A
		/// one-parameter method of the wrong type is still called, and the failure reported.
		/// </summary>
		static MethodInfo PickReceiver(Type type, string name, object value, bool hasValue)
		{
			MethodInfo[] all = Receivers(type, name);
			if (all.Length == 0)
				return null;
			MethodInfo none = FindMethod(type, name, null);
			MethodInfo one = Array.Find(all, m => m.GetParameters().Length == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
			return hasValue ? one ?? none ?? all[0] : none ?? one ?? all[0];
		}

		// ---- Destruction ----

		internal static void DestroyLater(Object o)
		{
			if (Object.IsAlive(o) && !pendingDestroys.Contains(o))
				pendingDestroys.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (!Object.IsAlive(o))
				return;
			if (o is GameObject)
				DestroyGameObject((GameObject)o);
			else if (o is Component)
				DestroyComponent((Component)o);
			else
				o.destroyed = true;
		}

		/// <summary>
		/// OnDisable, then OnDestroy, for the object and everything under it; then all of it is gone.
		/// </summary>
		static void DestroyGameObject(GameObject g)
		{
			List<GameObject> tree = Subtree(g);
			foreach (GameObject each in tree)
			{
				foreach (Component c in each.componentList.ToArray())
				{
					if (c is MonoBehaviour && !c.destroyed)
						SendDisable((MonoBehaviour)c);
				}
			}
			foreach (GameObject each in tree)
			{
				foreach (Component c in each.componentList.ToArray())
				{
					if (c is MonoBehaviour && !c.destroyed && ((MonoBehaviour)c).awoken)
						SendLifeCycle((MonoBehaviour)c, "OnDestroy");
				}
			}
			if (g.destroyed)
				return;
			g.transform.parentValue?.children.Remove(g.transform);
			foreach (GameObject each in Subtree(g))
			{
				foreach (Component c in each.componentList)
					Forget(c);
				each.destroyed = true;
				objects.Remove(each);
			}
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				SendDisable(mb);
				if (mb.awoken && !mb.destroyed)
					SendLifeCycle(mb, "OnDestroy");
			}
			if (c.destroyed)
				return;
			c.gameObject.componentList.Remove(c);
			Forget(c);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			components.Remove(c);
			if (c is MonoBehaviour)
			{
				Scheduler.CancelInvoke((MonoBehaviour)c, null);
				Scheduler.StopCoroutines((MonoBehaviour)c);
			}
		}

		static List<GameObject> Subtree(GameObject g)
		{
			List<GameObject> list = new List<GameObject> { g };
			foreach (Transform child in g.transform.children)
				list.AddRange(Subtree(child.gameObject));
			return list;
		}

		static List<GameObject> Roots() => objects.FindAll(g => ReferenceEquals(g.transform.parentValue, null));

		// ---- The frame ----

		/// <summary>
		/// One frame after Time has advanced: Start, visibility, FixedUpdate, Update, invokes,
		/// coroutines, LateUpdate, triggers, then the end of the frame. Visibility follows Start,
		/// so a renderer shown mid-frame is reported once its scripts have started.
		/// </summary>
		internal static void RunFrame()
		{
			StartPhase();
			CheckVisibility();
			UpdatePhase("FixedUpdate");
			UpdatePhase("Update");
			Scheduler.RunInvokes();
			Scheduler.RunCoroutines();
			UpdatePhase("LateUpdate");
			CheckTriggers();
			Scheduler.RunEndOfFrame();
			while (pendingDestroys.Count > 0)
			{
				Object o = pendingDestroys[0];
				pendingDestroys.RemoveAt(0);
				DestroyNow(o);
			}
			LoadRequestedLevel();
		}

		/// <summary>
		/// Start, once, for every awake script that is enabled on an active object; scripts that
		/// become ready meanwhile are started in the same phase.
		/// </summary>
		static void StartPhase()
		{
			bool startedAny = true;
			while (startedAny)
			{
				startedAny = false;
				foreach (Component c in components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed || !mb.awoken || mb.started || !mb.enabledValue || !mb.gameObject.activeInHierarchy)
						continue;
					mb.started = startedAny = true;
					IEnumerator routine = SendLifeCycle(mb, "Start") as IEnumerator;
					if (routine != null && !mb.destroyed)
						Scheduler.StartCoroutine(mb, routine);
				}
			}
		}

		static bool CanUpdate(MonoBehaviour mb) => !mb.destroyed && mb.started && mb.enabledValue && mb.gameObject.activeInHierarchy;

		/// <summary>
		/// The message for the scripts that could get it when the phase began, less those
		/// destroyed or switched off meanwhile.
		/// </summary>
		static void UpdatePhase(string message)
		{
			List<MonoBehaviour> snapshot = new List<MonoBehaviour>();
			foreach (Component c in components)
			{
				if (c is MonoBehaviour && CanUpdate((MonoBehaviour)c) && FindMethod(c.GetType(), message, null) != null)
					snapshot.Add((MonoBehaviour)c);
			}
			foreach (MonoBehaviour mb in snapshot)
			{
				if (CanUpdate(mb))
					Call(mb, FindMethod(mb.GetType(), message, null));
			}
		}

		/// <summary>
		/// A renderer is visible while it is enabled on an active object; a change sends
		/// OnBecameVisible or OnBecameInvisible to its object.
		/// </summary>
		static void CheckVisibility()
		{
			foreach (Component c in components.ToArray())
			{
				Renderer r = c as Renderer;
				if (r == null || r.destroyed)
					continue;
				bool visible = r.enabled && r.gameObject.activeInHierarchy;
				if (visible == r.wasVisible)
					continue;
				r.wasVisible = visible;
				SendMessage(r.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible", null, false, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// Box colliders (enabled, on active objects) are compared by the world boxes around their
		/// oriented boxes; a pair with a trigger that starts overlapping sends OnTriggerEnter to
		/// both objects, each with the other collider.
		/// </summary>
		static void CheckTriggers()
		{
			List<BoxCollider> boxes = new List<BoxCollider>();
			List<Bounds> bounds = new List<Bounds>();
			foreach (Component c in components)
			{
				BoxCollider box = c as BoxCollider;
				if (box != null && !box.destroyed && box.enabled && box.gameObject.activeInHierarchy)
				{
					boxes.Add(box);
					bounds.Add(box.WorldBounds());
				}
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					if (!(a.isTrigger || b.isTrigger) || ReferenceEquals(a.gameObject, b.gameObject) || !bounds[i].Intersects(bounds[j]))
						continue;
					now.Add((a, b));
					if (!overlappingPairs.Contains((a, b)))
						entered.Add((a, b));
				}
			}
			overlappingPairs = now;
			foreach ((Collider a, Collider b) in entered)
			{
				if (Object.IsAlive(a) && Object.IsAlive(b))
					SendMessage(a.gameObject, "OnTriggerEnter", b, true, SendMessageOptions.DontRequireReceiver);
				if (Object.IsAlive(a) && Object.IsAlive(b))
					SendMessage(b.gameObject, "OnTriggerEnter", a, true, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// Destroys every root object not kept by DontDestroyOnLoad and builds the requested level.
		/// </summary>
		static void LoadRequestedLevel()
		{
			if (requestedLevel == null)
				return;
			string level = requestedLevel;
			requestedLevel = null;
			Action build;
			if (!levels.TryGetValue(level, out build))
				throw new InvalidOperationException("Application.LoadLevel(\"" + level + "\"): no level of that name was registered with Host.RegisterLevel.");
			foreach (GameObject root in Roots())
			{
				if (!root.keepOnLoad)
					DestroyNow(root);
			}
			Application.loadedLevelName = level;
			build();
		}

		/// <summary>Every object destroyed at once (kept ones too) and nothing left pending.</summary>
		internal static void Reset()
		{
			foreach (GameObject root in Roots())
				DestroyNow(root);
			// Anything an OnDestroy made meanwhile goes too, without messages.
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				g.componentList.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			components.Clear();
			pendingDestroys.Clear();
			overlappingPairs.Clear();
			requestedLevel = null;
			Scheduler.Reset();
		}
	}
}
