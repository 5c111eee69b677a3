using UnityEngine;

/// <summary>
/// The Bacon layout: a 640x1136 portrait screen, fitted to the device's height and centred.
/// </summary>
public static class Bacon {
	public static Rect screen {
		get { return new Rect(0, 0, 640, 1136); }
	}

	public static Vector2 center {
		get { return new Vector2(screen.width / 2, screen.height / 2); }
	}

	// The fraction of the device's width left on each side of the layout.
	public static float marginWidth {
		get { return Mathf.Max(0, (1 - screen.width * Screen.height / (screen.height * Screen.width)) / 2); }
	}

	// Screen pixels (origin bottom left, y up) to the layout, and back.
	public static Vector2 ScreenToBacon(Vector2 p) {
		float scale = screen.height / Screen.height;
		return new Vector2((p.x - marginWidth * Screen.width) * scale, (Screen.height - p.y) * scale);
	}

	public static Vector3 BaconToScreen(Vector2 p) {
		float scale = screen.height / Screen.height;
		return new Vector3(p.x / scale + marginWidth * Screen.width, Screen.height - p.y / scale, 0);
	}
}
