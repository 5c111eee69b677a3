// Stands in for the Unity engine's TextMesh: text settings kept for the hierarchy print.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class TextMesh : Component, IDescribe
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; }
		public TextAnchor anchor { get; set; }
		public FontStyle fontStyle { get; set; }
		public Color color { get; set; } = Color.white;

		public string Describe() { return "text \"" + text + "\" " + color; }
	}
}
