// Stand-in engine part: finds message methods (Awake, Update, OnClick, ...) by name on the concrete type, most-derived declaration first, any access.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		// Every declaration of the name, most-derived type first, stopping above the engine's MonoBehaviour.
		static MethodInfo[] Candidates(Type type, string name)
		{
			MethodInfo[] found;
			if (cache.TryGetValue((type, name), out found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			found = list.ToArray();
			cache[(type, name)] = found;
			return found;
		}

		internal static MethodInfo Find(Type type, string name, object arg, bool hasArg)
		{
			MethodInfo bare = null;
			foreach (MethodInfo m in Candidates(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
				{
					if (!hasArg) return m;
					if (bare == null) bare = m;
					continue;
				}
				if (!hasArg) continue;
				Type p = ps[0].ParameterType;
				if (arg == null ? (!p.IsValueType || Nullable.GetUnderlyingType(p) != null) : p.IsInstanceOfType(arg)) return m;
			}
			return bare;
		}

		// Calls the message on one behaviour; an exception is logged as Unity does and the loop goes on.
		internal static object Call(Component target, string name, object arg, bool hasArg)
		{
			MethodInfo m = Find(target.GetType(), name, arg, hasArg);
			if (m == null) return null;
			return Invoke(target, m, arg);
		}

		internal static object Invoke(Component target, MethodInfo m, object arg)
		{
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Engine.ReportException(e.InnerException ?? e);
				return null;
			}
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = Find(c.GetType(), name, value, hasValue);
				if (m == null) continue;
				received = true;
				Invoke(c, m, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
	}
}
