// Stands in for the Unity engine's MonoBehaviour: Invoke timers, coroutines and print; messages are found by name (see StandIn/Messages.cs).
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool enabledSent;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Scheduler.Invoke(this, methodName, time); }
		public void CancelInvoke() { Scheduler.CancelInvoke(this, null); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine); }
	}
}
