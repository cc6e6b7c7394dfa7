// Stand-in for Unity's MonoBehaviour: the base of the game's scripts. The engine calls their
// messages (Awake, Start, Update, ...) by name; Invoke calls a method later by name, and
// StartCoroutine runs an iterator over frames.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		/// <summary>OnEnable has been called and OnDisable not yet.</summary>
		internal bool enableNotified;

		/// <summary>
		/// Calls the parameterless method of that name after time scaled seconds, even while this
		/// script is disabled or its object inactive; only CancelInvoke or destruction stop it.
		/// </summary>
		public void Invoke(string methodName, float time) => Scheduler.Invoke(this, methodName, time);
		public void CancelInvoke() => Scheduler.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => Scheduler.CancelInvoke(this, methodName);
		public bool IsInvoking(string methodName) => Scheduler.IsInvoking(this, methodName);

		/// <summary>Runs the routine at once up to its first yield, then on later frames as it asks.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Scheduler.StartCoroutine(this, routine);

		public static void print(object message) => Debug.Log(message);
	}
}
