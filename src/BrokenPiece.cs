/*
 * Spawns a debris fragment that flies out from a point under gravity, bounces once off a fixed
 * line and destroys itself below y -600. Its tint is a random pick from the color list for the
 * piece's name, or from DEFAULT_COLORS when that name has no entry. Initialize sets the random
 * velocity, spin, scale and color tween, and Update then integrates motion every frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class BrokenPiece : MenuMonoBehaviour{
	[NonSerialized]
	public static int BOUNCE_LINE = -568;
	[NonSerialized]
	public static List DEFAULT_COLORS = new List(new object[] {
		0xffffff,
		0xffffff,
		0xffffff,
	});
	/// <summary>
	/// Keyed by piece name, not index. piece4 has a single entry, so its tint is never random.
	/// </summary>
	[NonSerialized]
	public static Hash COLORS = new Hash {
		{ "piece1", new List(new object[] { 0x4CA3AB, 0x4CA3AB, 0x428C90 }) },
		{ "piece2", new List(new object[] { 0x175F62, 0x175F62, 0x17726B }) },
		{ "piece3", new List(new object[] { 0xF1EB33, 0xF1EB33, 0xF3CA20 }) },
		{ "piece4", new List(new object[] { 0xEA5252 }) },
		{ "box0", new List(new object[] { 0xF0851B, 0xF0851B, 0xF39E1A }) },
		{ "box1", new List(new object[] { 0x597872, 0x597872, 0x8DAB9F }) },
		{ "box2", new List(new object[] { 0xA08023, 0xA08023, 0xF4C720 }) },
	};
	public static List colorsOf(int color_index) {
		// Maps the index to a name with BasicPiece.IndexToName, then falls back to DEFAULT_COLORS
		// when the Hash lookup yields nothing usable as a List.
		return (COLORS[BasicPiece.IndexToName(color_index)] as List) ?? DEFAULT_COLORS;
	}
	public static Color randomColorOf(int color_index) {
		var colors = colorsOf(color_index);
		// The integer overload of Random.Range excludes its maximum, so every entry of the list
		// can be chosen.
		return RGB(
			Convert.ToUInt32(
				colors[UnityEngine.Random.Range(0, colors.Count)]
			)
		);
	}
	protected Vector3 velocity;
	protected float rotation;
	protected bool bounced;
	public void Initialize(Vector3 p, uint color_index) {
		// The horizontal speed is 50 to 300 with a random sign and the vertical speed is 100 to
		// 600 upward. The whole vector is then scaled by 1.2 to 1.6, so an initial upward speed
		// can reach 960.
		velocity = new Vector3(
			UnityEngine.Random.Range(50f, 300f)
				*
			(UnityEngine.Random.Range(0, 1.0f) >= 0.5f ? +1 : -1),
			UnityEngine.Random.Range(100f, 600f),
			0
		) * UnityEngine.Random.Range(1.2f, 1.6f);
		rotation = UnityEngine.Random.Range(0f, 360f);
		transform.localPosition = p;
		transform.localScale = new Vector3(
			UnityEngine.Random.Range(0.2f, 0.55f),
			UnityEngine.Random.Range(0.2f, 0.55f),
			1
		);
		transform.localRotation = Quaternion.Euler(0, 0, rotation);
		Color color = BrokenPiece.randomColorOf(Convert.ToInt32(color_index));
		Animate(TweenC(gameObject, 1.0f, color), false);
	}
	/// <summary>
	/// Uses explicit Euler steps: position moves by the current velocity, then gravity of 1568 per
	/// second squared is applied. The spin rate follows the horizontal velocity at -0.5 degrees per
	/// unit.
	/// </summary>
	public void Update() {
		float delta_time = Time.deltaTime;
		transform.localPosition += this.velocity * delta_time;
		transform.localRotation = Quaternion.Euler(0, 0, this.rotation);
		this.velocity += new Vector3(0, -1568, 0) * delta_time;
		this.rotation += this.velocity.x * -0.5f * delta_time;
		// bounce!
		float y;
		y = transform.localPosition.y;
		
		// The bounced flag limits this to one bounce. Vertical velocity is reversed and cut to
		// 30%.
		if(!bounced && !(y >= BrokenPiece.BOUNCE_LINE)) {
			bounced = true;
			float new_y;
			// Reflects the overshoot at 30%, e.g. y = -578 gives -578 + 3 = -575.
			new_y = transform.localPosition.y + (BrokenPiece.BOUNCE_LINE - y) * 0.3f;
			
			Vector3 bounced_position = transform.localPosition;
			bounced_position.y = new_y;
			transform.localPosition = bounced_position;
			velocity.y *= -0.3f;
		}
		// delete?
		if(!(y >= -600)) {
			// Uses y as read before any bounce correction in this frame.
			GameObject.Destroy(gameObject);
		}
	}
}
