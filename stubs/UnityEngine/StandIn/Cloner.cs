// Stand-in engine part: Object.Instantiate, a deep copy of a GameObject tree with its components and their field values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class Cloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = original.ShallowClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			if (go == null) go = comp.gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			Lifecycle.BeginDefer();
			try
			{
				GameObject clone = CloneObject(go, null, map, pairs);
				foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
				clone.name = go.name + "(Clone)";
				clone.transform.localPosition = go.transform.position;
				clone.transform.localRotation = go.transform.rotation;
				foreach (KeyValuePair<Component, Component> p in pairs) Lifecycle.Added(p.Value);
				return comp == null ? clone : (Object)map[comp];
			}
			finally
			{
				Lifecycle.EndDefer();
			}
		}

		static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.placeholder = src.placeholder;
			dst.SetActiveSilently(src.activeSelf);
			if (parent != null) dst.transform.SetParent(parent, false);
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = dst;
				dst.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in src.transform.children)
				if (!child.destroyed) CloneObject(child.gameObject, dst.transform, map, pairs);
			return dst;
		}

		static bool EngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object);
		}

		// Values, strings and engine objects are copied (references into the tree point at the clones);
		// arrays and lists are copied with their elements mapped; other objects are kept as the
		// constructor made them, or shared when the constructor left the field empty.
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			Behaviour sb = src as Behaviour;
			if (sb != null) ((Behaviour)dst).m_enabled = sb.m_enabled;
			for (Type t = src.GetType(); !EngineBase(t); t = t.BaseType)
			{
				// Every declared instance field is copied, private and readonly ones included;
				// Unity's Instantiate carries over only serialized fields, so there a private
				// field without SerializeField keeps the value its initializer gives.
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					object v = f.GetValue(src);
					if (v == null || f.FieldType.IsValueType || v is string || v is Object) { f.SetValue(dst, Map(v, map)); continue; }
					if (v is Delegate) continue;
					Array a = v as Array;
					if (a != null && a.Rank == 1)
					{
						Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
						for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
						f.SetValue(dst, copy);
						continue;
					}
					Type vt = v.GetType();
					if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
					{
						IList list = (IList)Activator.CreateInstance(vt);
						foreach (object e in (IList)v) list.Add(Map(e, map));
						f.SetValue(dst, list);
						continue;
					}
					// Here an object of another class is shared only if the new component's
					// constructor left the field null; Unity instead gives the clone its own copy
					// of a Serializable class field.
					if (f.GetValue(dst) == null) f.SetValue(dst, v);
				}
			}
		}

		static object Map(object v, Dictionary<object, object> map)
		{
			object m;
			if (v != null && map.TryGetValue(v, out m)) return m;
			return v;
		}
	}
}
