/*
 * Publishes the running instance and a wait-message object through a static field once Start runs.
 */
using UnityEngine;

	public class Singleton : MonoBehaviour
	{
		public static Singleton Instance;
		public GameObject WaitMessageObject;
		void Start()
		{
			Instance = this;
		}
	}
