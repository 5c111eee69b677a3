/*
 * Base behaviour with the game's shared helpers: frame time, random and clamp from Utils, a
 * component made on a new object named after its type, and a row of GUI buttons.
 */
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class BaconMonoBehaviour : MonoBehaviour {
	// Debug menu rows are laid out in screen widths: a row is 0.08 wide-units high.
	[System.NonSerialized]
	protected static float MENU_ROW_HEIGHT = 0.08f;

	public static float dt {
		get {
			return Time.deltaTime;
		}
	}

	public static int rand(int n) {
		return Utils.UtilsModule.rand(n);
	}

	public static int clamp(int v, int min, int max) {
		return Utils.UtilsModule.clamp(v, min, max);
	}

	public static Component CreateComponentAndGameObject(Type type) {
		GameObject go = new GameObject(type.Name);
		return go.AddComponent(type);
	}

	public void draw_menu(float x, float y, List labels, CompilerGenerated.IntHandler handler) {
		float unit = Screen.width;
		// Labels share the width to the right of x; with x 0.25, a 640-pixel screen and 4 labels,
		// each is 120 wide from 160, and a press passes its index to handler.
		float w = (unit - x * unit) / labels.Count;
		for (int i = 0; i < labels.Count; i++) {
			Rect rect = new Rect(x * unit + w * i, y * unit, w, MENU_ROW_HEIGHT * unit);
			if (GUI.Button(rect, (string)labels[i])) {
				handler(i);
			}
		}
	}
}
