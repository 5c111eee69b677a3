// Stands in for the Unity engine's Object: destroyed objects compare equal to null; Destroy takes effect at the end of the frame.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool destroyed;
		internal bool destroyPending;
		internal bool dying;

		public virtual string name
		{
			// The name still reads after the object is destroyed in this stub, whereas Unity
			// throws a MissingReferenceException for it.
			get { return m_name; }
			set { m_name = value; }
		}

		public static void Destroy(Object obj)
		{
			if (obj == null || obj.destroyPending) return;
			obj.destroyPending = true;
			Engine.QueueDestroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj == null) return;
			Engine.DestroyNow(obj);
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			Component c = target as Component;
			if (c != null) go = c.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(System.Type type)
		{
			// Only components are searched, so asking for typeof(GameObject) gives null here,
			// while Unity returns an active GameObject.
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			}
			return null;
		}

		public static Object[] FindObjectsOfType(System.Type type)
		{
			var found = new System.Collections.Generic.List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			return found.ToArray();
		}

		internal Object ShallowClone()
		{
			Object copy = (Object)MemberwiseClone();
			copy.destroyed = copy.destroyPending = copy.dying = false;
			return copy;
		}

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xd = Dead(x), yd = Dead(y);
			if (xd || yd) return xd && yd;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !Dead(exists); }

		public override bool Equals(object other)
		{
			if (ReferenceEquals(other, null)) return destroyed;
			Object o = other as Object;
			return !ReferenceEquals(o, null) && this == o;
		}

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}
}
