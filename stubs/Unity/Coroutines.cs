// Stand-in for Unity's delayed calls: MonoBehaviour.Invoke and coroutines (Coroutine,
// WaitForSeconds, WaitForEndOfFrame). Invokes are due at Time.time + delay and fire in the frame's
// invoke phase, in order of due time and then of registration. A coroutine resumes once its scaled
// WaitForSeconds has passed, at the end of the frame for WaitForEndOfFrame, and on the next frame
// after anything else it yields (null included).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal Scheduler.Wait wait;
		internal int resumeFrame;
		internal double resumeTime;
		internal bool finished;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame { }

	internal static class Scheduler
	{
		internal enum Wait { NextFrame, Seconds, EndOfFrame }

		sealed class PendingInvoke
		{
			public MonoBehaviour target;
			public string name;
			public MethodInfo method;
			public double due;
			public long order;
		}

		static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static long lastOrder;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();

		// ---- Invoke ----

		internal static void Invoke(MonoBehaviour target, string name, float delay)
		{
			if (!Object.IsAlive(target))
				return;
			MethodInfo method = Engine.FindMethod(target.GetType(), name, null);
			if (method == null)
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
			else
				invokes.Add(new PendingInvoke { target = target, name = name, method = method, due = Time.timeValue + delay, order = ++lastOrder });
		}

		/// <summary>name null cancels all of the target's invokes.</summary>
		internal static void CancelInvoke(MonoBehaviour target, string name) => invokes.RemoveAll(p => ReferenceEquals(p.target, target) && (name == null || p.name == name));
		internal static bool IsInvoking(MonoBehaviour target, string name) => invokes.Exists(p => ReferenceEquals(p.target, target) && p.name == name);

		/// <summary>Fires the invokes that are due and were registered before this phase began.</summary>
		internal static void RunInvokes()
		{
			long registeredBefore = lastOrder;
			double now = Time.timeValue;
			List<PendingInvoke> due = invokes.FindAll(p => p.order <= registeredBefore && p.due <= now);
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
			foreach (PendingInvoke p in due)
			{
				// Gone if an earlier call of this phase cancelled it or destroyed its script.
				if (invokes.Remove(p))
					Engine.Call(p.target, p.method);
			}
		}

		// ---- Coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
				throw new ArgumentNullException(nameof(routine));
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(owner, routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		/// <summary>Runs the routine to its next yield and notes what it waits for.</summary>
		static void Step(Coroutine co)
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Engine.Report(e);
				more = false;
			}
			if (co.finished)
				return;
			if (!more)
			{
				Finish(co);
				return;
			}
			object current = co.routine.Current;
			co.resumeFrame = Time.frameCount + 1;
			co.wait = Wait.NextFrame;
			if (current is WaitForSeconds)
			{
				co.wait = Wait.Seconds;
				co.resumeTime = Time.timeValue + ((WaitForSeconds)current).seconds;
			}
			else if (current is WaitForEndOfFrame)
				co.wait = Wait.EndOfFrame;
		}

		static void Finish(Coroutine co)
		{
			co.finished = true;
			coroutines.Remove(co);
		}

		static bool Ready(Coroutine co)
		{
			if (co.wait == Wait.EndOfFrame || Time.frameCount < co.resumeFrame)
				return false;
			return co.wait != Wait.Seconds || Time.timeValue >= co.resumeTime;
		}

		internal static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.FindAll(Ready))
			{
				if (!co.finished)
					Step(co);
			}
		}

		/// <summary>
		/// Resumes the coroutines that waited for the end of the frame before this phase began.
		/// </summary>
		internal static void RunEndOfFrame()
		{
			foreach (Coroutine co in coroutines.FindAll(c => c.wait == Wait.EndOfFrame))
			{
				if (!co.finished)
					Step(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner) => coroutines.FindAll(c => ReferenceEquals(c.owner, owner)).ForEach(Finish);

		internal static void Reset()
		{
			invokes.Clear();
			new List<Coroutine>(coroutines).ForEach(Finish);
		}
	}
}
