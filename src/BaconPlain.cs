using System;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// A node of the Bacon layout space (640x1136 pixels, origin top left, y down), kept relative
/// to its parent node. The root maps the layout onto the engine's world, y up, PIXELS_PER_UNIT
/// pixels a unit, with the layout's centre at the world origin.
/// </summary>
[System.Serializable]
public class BaconPlain : BaconMonoBehaviour {
	[System.NonSerialized]
	protected static float PIXELS_PER_UNIT = 80;
	[System.NonSerialized]
	protected static BaconPlain root_plain;

	protected Vector3 node_position = Vector3.zero;
	protected Color node_color = Color.white;
	// Size in Bacon pixels, centred on the node's position.
	protected int width;
	protected int height;
	public Hash @params;
	public CompilerGenerated.TouchPlainHandler touchEvent;

	public static BaconPlain Create(string name) {
		return Create(root(), name);
	}

	public static BaconPlain Create(BaconPlain parent, string name) {
		return (BaconPlain)create_node(parent, name, typeof(BaconPlain));
	}

	protected static BaconPlain create_node(BaconPlain parent, string name, Type type) {
		BaconPlain node = (BaconPlain)new GameObject(name).AddComponent(type);
		node.transform.parent = (parent ? parent : root()).transform;
		node.transform.localRotation = Quaternion.identity;
		node.transform.localScale = Vector3.one;
		node.apply_position();
		return node;
	}

	public static BaconPlain root() {
		if (!root_plain) {
			root_plain = new GameObject("BaconRoot").AddComponent<BaconPlain>();
			ResetRoot();
		}
		return root_plain;
	}

	// Puts the root at its scale with the layout's centre at the world origin; the nodes under it stay.
	public static void ResetRoot() {
		BaconPlain r = root();
		r.transform.localScale = new Vector3(1 / PIXELS_PER_UNIT, 1 / PIXELS_PER_UNIT, 1);
		r.SetPosition(Vector3.zero);
	}

	// A touch that began, moved or ended goes to the nodes; parents come before their children,
	// so a scroller has moved its content before the content is tested.
	public static void UpdateTouchEvent() {
		foreach (BaconTouch touch in BaconTouch.touches) {
			if (touch.isBegan || touch.isMoved || touch.isEnded) {
				foreach (BaconPlain node in root().GetComponentsInChildren<BaconPlain>()) {
					node.touched(touch);
				}
			}
		}
	}

	protected virtual void touched(BaconTouch touch) {
		if (touchEvent != null && HitTest(touch.baconPosition)) {
			touchEvent(touch, this);
		}
	}

	public virtual Color color {
		get { return node_color; }
		set { node_color = value; }
	}

	public float y {
		get { return node_position.y; }
		set { node_position.y = value; apply_position(); }
	}

	public float z {
		get { return node_position.z; }
		set { node_position.z = value; apply_position(); }
	}

	public void SetPosition(Vector3 p) {
		node_position = p;
		apply_position();
	}

	public void SetPosition(int x, int y, object z) {
		SetPosition(new Vector3(x, y, Convert.ToSingle(z)));
	}

	public void SetSize(int w, int h) {
		width = w;
		height = h;
	}

	// Only pieces sit on lines of the board.
	public virtual void SetLine(int x, int y) {
	}

	// True when the Bacon point lies in the node's rectangle where the layout puts it.
	public bool HitTest(Vector2 p) {
		Vector2 c = layout_position();
		return c.x - width / 2f <= p.x && p.x < c.x + width / 2f
			&& c.y - height / 2f <= p.y && p.y < c.y + height / 2f;
	}

	// Where the node is in the whole layout, after its parents' offsets and scrolling.
	protected Vector2 layout_position() {
		Vector3 w = transform.position;
		return new Vector2(w.x * PIXELS_PER_UNIT + Bacon.center.x, Bacon.center.y - w.y * PIXELS_PER_UNIT);
	}

	// Where the node's content shows, relative to its parent; a scroller moves it.
	protected virtual float shown_y {
		get { return node_position.y; }
	}

	protected void apply_position() {
		if (transform.parent == null) {
			transform.localPosition = new Vector3((node_position.x - Bacon.center.x) / PIXELS_PER_UNIT, (Bacon.center.y - shown_y) / PIXELS_PER_UNIT, node_position.z);
		} else {
			transform.localPosition = new Vector3(node_position.x, 0 - shown_y, node_position.z);
		}
	}
}
