// Stands in for the Unity engine's GameObject: name, tag, layer, active flag and an ordered list of components.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool isAsset;
		internal bool placeholder;
		bool m_active = true;
		int m_layer;
		string m_tag = "Untagged";
		readonly Transform m_transform;

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			m_transform = new Transform();
			m_transform.gameObject = this;
			components.Add(m_transform);
			Engine.Register(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }

		public string tag
		{
			get { return m_tag; }
			// Any string is stored here, while Unity throws a UnityException for a tag that is not
			// defined in the tag manager.
			set { m_tag = value; }
		}

		public int layer
		{
			get { return m_layer; }
			set
			{
				if (value < 0 || value > 31) { Debug.LogError("A game object can only be in one layer. The layer needs to be in the range [0...31]"); return; }
				m_layer = value;
			}
		}

		public bool activeSelf { get { return m_active; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.parent)
					if (!t.gameObject.m_active) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			bool before = activeInHierarchy;
			m_active = value;
			bool after = activeInHierarchy;
			if (before != after) Lifecycle.ActiveChanged(this, after);
		}

		internal void SetActiveSilently(bool value) { m_active = value; }

		internal bool lenient
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.parent)
					if (t.gameObject.placeholder) return true;
				return false;
			}
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			if (lenient && !type.IsAbstract && !type.IsInterface && typeof(Component).IsAssignableFrom(type) && !type.ContainsGenericParameters)
				return AddComponent(type);
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component[] GetComponents(Type type)
		{
			var found = new List<Component>();
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			return found.ToArray();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c);
		}

		Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			foreach (Transform child in m_transform.children)
			{
				Component c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			var found = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, found);
			return found.ConvertAll(c => (T)c).ToArray();
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			foreach (Transform child in m_transform.children)
				child.gameObject.CollectInChildren(type, includeInactive, found);
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			Lifecycle.Added(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false, options); }

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				bool fromRoot = name.StartsWith("/");
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in Engine.SceneObjects())
				{
					if ((fromRoot && go.transform.parent != null) || go.name != first || !go.activeInHierarchy) continue;
					if (slash < 0) return go;
					Transform t = go.transform.FindStrict(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Engine.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined simply matches nothing and gives an empty array here,
			// unlike Unity, which throws a UnityException.
			var found = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.m_tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}
	}
}
