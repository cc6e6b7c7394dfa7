// Stand-in for Unity's Component (anything attached to a GameObject) and Behaviour (a component
// that can be switched on and off). Turning a MonoBehaviour on or off calls its OnEnable or
// OnDisable while its object is active.

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectValue;

		public GameObject gameObject => gameObjectValue;
		public Transform transform => gameObjectValue.transform;

		/// <summary>The game object's name.</summary>
		public override string name
		{
			get { return gameObjectValue.name; }
			set { gameObjectValue.name = value; }
		}

		public string tag => gameObjectValue.tag;

		public T GetComponent<T>() => gameObjectValue.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObjectValue.GetComponentInChildren<T>();

		public void SendMessage(string methodName) => gameObjectValue.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObjectValue.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => gameObjectValue.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObjectValue.SendMessage(methodName, value, options);

		/// <summary>
		/// Takes over the settings of the component this one is a copy of (Instantiate). Scripts
		/// are copied by the Cloner instead.
		/// </summary>
		internal virtual void CopyStateFrom(Component original) { }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value)
					return;
				enabledValue = value;
				if (this is MonoBehaviour)
					Engine.EnabledChanged((MonoBehaviour)this);
			}
		}
	}
}
