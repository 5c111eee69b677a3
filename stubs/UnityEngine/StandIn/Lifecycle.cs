// Stand-in engine part: Awake, OnEnable and OnDisable as components are added, activated, enabled and destroyed.
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
	internal static class Lifecycle
	{
		static readonly List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
		static int deferDepth;

		static bool Live(GameObject go) { return !go.destroyed && !go.transform.root.gameObject.isAsset && go.activeInHierarchy; }

		// While a scene is built or a tree is cloned, Awake waits until every field is in place.
		internal static void BeginDefer() { deferDepth++; }

		internal static void EndDefer()
		{
			if (--deferDepth > 0) return;
			while (awakeQueue.Count > 0)
			{
				MonoBehaviour[] batch = awakeQueue.ToArray();
				awakeQueue.Clear();
				foreach (MonoBehaviour b in batch) Wake(b);
			}
		}

		internal static void Reset() { awakeQueue.Clear(); deferDepth = 0; }

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || !Live(c.gameObject)) return;
			if (deferDepth > 0) awakeQueue.Add(b);
			else Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (b.destroyed || b.awoken || !Live(b.gameObject)) return;
			b.awoken = true;
			Messages.Call(b, "Awake", null, false);
			if (b.m_enabled && !b.destroyed && Live(b.gameObject)) Enable(b);
		}

		static void Enable(MonoBehaviour b)
		{
			if (b.enabledSent) return;
			b.enabledSent = true;
			Messages.Call(b, "OnEnable", null, false);
		}

		static void Disable(MonoBehaviour b)
		{
			if (!b.enabledSent) return;
			b.enabledSent = false;
			Messages.Call(b, "OnDisable", null, false);
		}

		internal static void EnabledChanged(Behaviour c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || !b.awoken || b.destroyed || !Live(b.gameObject)) return;
			if (b.m_enabled) Enable(b);
			else Disable(b);
		}

		// The object's activeInHierarchy flipped: walk it and the children that follow it.
		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (go.transform.root.gameObject.isAsset) return;
			var order = new List<GameObject>();
			Collect(go, order, true);
			foreach (GameObject g in order)
			{
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.destroyed) continue;
					if (active)
					{
						if (!b.awoken)
						{
							if (deferDepth > 0) awakeQueue.Add(b);
							else Wake(b);
						}
						else if (b.m_enabled) Enable(b);
					}
					else
					{
						Disable(b);
						Scheduler.StopAll(b);
					}
				}
			}
		}

		static void Collect(GameObject go, List<GameObject> order, bool first)
		{
			if (!first && !go.activeSelf) return;
			order.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, order, false);
		}

		// Removes a component or a whole object (children first) at once, with OnDisable and OnDestroy.
		internal static void Destroy(Object obj)
		{
			// Unity's Object.Destroy waits until after the current frame's Update loop before it
			// removes anything. This stub acts inside the call. It runs OnDisable and OnDestroy
			// here. A component leaves its GameObject's component list at once. A GameObject
			// leaves its parent's children and is unregistered from Engine before the caller goes
			// on.
			if (obj.destroyed || obj.dying) return;
			obj.dying = true;
			obj.destroyPending = true;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				foreach (Component c in go.components.ToArray())
					if (!(c is Transform)) Destroy(c);
				foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.transform.destroyed = true;
				go.destroyed = true;
				Engine.Unregister(go);
			}
			else if (comp != null)
			{
				if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); obj.dying = false; return; }
				MonoBehaviour b = comp as MonoBehaviour;
				if (b != null)
				{
					if (b.awoken)
					{
						Disable(b);
						Messages.Call(b, "OnDestroy", null, false);
					}
					Scheduler.Forget(b);
				}
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
			}
			else obj.destroyed = true;
		}
	}
}
