// Stands in for the Unity engine's Debug: logs to standard output; isDebugBuild is set by the start.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		public static bool isDebugBuild { get; set; }

		public static void Log(object message) { Write("", message); }
		public static void LogError(object message) { Write("Error: ", message); }

		static void Write(string prefix, object message)
		{
			Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
			Console.Out.Flush();
		}
	}
}
