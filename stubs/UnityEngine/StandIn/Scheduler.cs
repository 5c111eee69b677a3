// Stand-in engine part: MonoBehaviour.Invoke timers, delayed engine actions and coroutine stepping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class Scheduler
	{
		sealed class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public Action action;
			public float due;
			public long seq;
			public bool cancelled;
		}

		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static long seq;

		internal static void Reset() { timers.Clear(); routines.Clear(); seq = 0; }

		internal static void Invoke(MonoBehaviour b, string methodName, float time)
		{
			if (Messages.Find(b.GetType(), methodName, null, false) == null)
			{
				Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			timers.Add(new Timer { owner = b, method = methodName, due = Time.time + time, seq = seq++ });
		}

		internal static void Later(float delay, Action action)
		{
			timers.Add(new Timer { action = action, due = Time.time + delay, seq = seq++ });
		}

		internal static void CancelInvoke(MonoBehaviour b, string methodName)
		{
			foreach (Timer t in timers)
				if (t.owner == (object)b && (methodName == null || t.method == methodName)) t.cancelled = true;
			timers.RemoveAll(t => t.cancelled);
		}

		internal static void Forget(MonoBehaviour b)
		{
			CancelInvoke(b, null);
			StopAll(b);
		}

		// Runs every timer due by now, earliest first; timers set meanwhile wait for their turn.
		internal static void RunTimers()
		{
			List<Timer> due = timers.FindAll(t => t.due <= Time.time);
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
			foreach (Timer t in due)
			{
				if (t.cancelled) continue;
				t.cancelled = true;
				timers.Remove(t);
				if (t.action != null)
				{
					try { t.action(); }
					catch (Exception e) { Engine.ReportException(e); }
				}
				else if (!t.owner.destroyed)
				{
					MethodInfo m = Messages.Find(t.owner.GetType(), t.method, null, false);
					if (m != null) Messages.Invoke(t.owner, m, null);
				}
			}
		}

		internal static Coroutine Start(MonoBehaviour b, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = b, routine = routine };
			if (routine == null) { co.done = true; return co; }
			if (b.destroyed || !b.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				co.done = true;
				return co;
			}
			routines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopAll(MonoBehaviour b)
		{
			foreach (Coroutine co in routines)
				if (co.owner == (object)b) co.done = true;
			routines.RemoveAll(c => c.done);
		}

		static void Step(Coroutine co)
		{
			object yielded;
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
				yielded = co.routine.Current;
			}
			catch (Exception e)
			{
				co.done = true;
				Engine.ReportException(e);
				return;
			}
			IEnumerator nested = yielded as IEnumerator;
			if (nested != null) yielded = Start(co.owner, nested);
			co.waitingOn = yielded;
			co.yieldFrame = Time.frameCount;
		}

		static bool Ready(Coroutine co)
		{
			object w = co.waitingOn;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (Time.frameCount <= co.yieldFrame) return false;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			// A yielded value that is not a Coroutine, WWW or AsyncOperation resumes the coroutine
			// on the next frame. That includes null and a WaitForSeconds. Unity instead holds a
			// WaitForSeconds until that much game time has passed.
			return true;
		}

		// Resumes every coroutine whose wait is over (after Update).
		internal static void RunCoroutines()
		{
			foreach (Coroutine co in routines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed) { co.done = true; continue; }
				if (Ready(co)) Step(co);
			}
			routines.RemoveAll(c => c.done);
		}
	}
}
