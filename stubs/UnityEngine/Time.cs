// Stands in for the Unity engine's Time: advanced by the stand-in's player loop, one fixed step per frame.
namespace UnityEngine
{
	public sealed class Time
	{
		internal static float m_time;
		internal static float m_deltaTime;
		internal static float m_levelLoadTime;
		internal static int m_frameCount;

		public static float deltaTime { get { return m_deltaTime; } }
		public static float time { get { return m_time; } }
		public static float timeSinceLevelLoad { get { return m_time - m_levelLoadTime; } }
		public static int frameCount { get { return m_frameCount; } }
	}
}
