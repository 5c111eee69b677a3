// Stands in for the Unity engine's Collider and BoxCollider: an on/off switch and a box (no physics).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
	}
}
