// Stands in for the Unity engine's Camera: an orthographic camera with a normalized viewport rect; maps screen points to world points.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	/// <summary>
	/// Always orthographic: there is no perspective mode or field of view, unlike Unity, whose
	/// cameras can be perspective.
	/// </summary>
	public sealed class Camera : Behaviour
	{
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize { get; set; } = 5f;
		public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 1f);
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;

		Rect pixelRect
		{
			get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
		}

		float aspect { get { Rect p = pixelRect; return p.height == 0f ? 1f : p.width / p.height; } }

		/// <summary>
		/// Returns the first enabled camera tagged "MainCamera" or named "Main Camera", otherwise
		/// the first enabled camera, unlike Unity, which needs the tag and otherwise gives null.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in all())
				{
					if (c.gameObject.tag == "MainCamera" || c.gameObject.name == "Main Camera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		static List<Camera> all()
		{
			var found = new List<Camera>();
			foreach (Camera c in FindObjectsOfType(typeof(Camera)))
				if (c.enabled) found.Add(c);
			return found;
		}

		// screen pixels (origin bottom left, z = distance in front of the camera) to world
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect p = pixelRect;
			float nx = p.width == 0f ? 0f : (position.x - p.x) / p.width * 2f - 1f;
			float ny = p.height == 0f ? 0f : (position.y - p.y) / p.height * 2f - 1f;
			Vector3 local = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, position.z);
			return transform.rotation * local + transform.position;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Rect p = pixelRect;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float nx = orthographicSize == 0f ? 0f : local.x / (orthographicSize * aspect);
			float ny = orthographicSize == 0f ? 0f : local.y / orthographicSize;
			return new Vector3(p.x + (nx + 1f) / 2f * p.width, p.y + (ny + 1f) / 2f * p.height, local.z);
		}
	}
}
