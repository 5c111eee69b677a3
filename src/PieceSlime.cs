/*
 * Animates a blob that spirals in toward a centre while growing. At 0.45 s it switches the spiral
 * centre to the destination and shrinks away through tweens. It is destroyed at 1.3 s. Initialize
 * must run first to set the centre, radius, angle and random angular speeds that Update integrates
 * every frame.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using CompilerGenerated;
[Serializable]
public class PieceSlime : MenuMonoBehaviour{
	protected Vector3 center;
	protected Vector3Provider destination;
	protected float final_scale;
	protected float elapsed_time;
	protected float radius;
	protected float radius_velocity;
	protected float scale;
	protected float scale_velocity;
	protected float world_angle;
	protected float world_angle_velocity;
	protected float local_angle_velocity;
	protected bool second_phase;
	protected bool fast_mode;
	public void Initialize(Vector3 p, Vector3 c, float s, Vector3Provider d, bool fast) {
		this.center = c;
		this.final_scale = s;
		this.destination = d;
		this.fast_mode = fast;
		this.radius = (p - this.center).magnitude;
		this.transform.localPosition = p;
		this.transform.localScale = Vector3.zero;
		this.local_angle_velocity = MenuMonoBehaviour.RandomAbs(1f, 2f);
		// Angles are in radians, matching Mathf.Cos and Mathf.Sin in Update. world_angle_velocity
		// is radians per second.
		this.world_angle = Mathf.Atan2(p.y - this.center.y, p.x - this.center.x);
		this.world_angle_velocity = MenuMonoBehaviour.RandomAbs(4f, 6f);
	}
	public void Update() {
		float delta_time = Time.deltaTime;
		this.elapsed_time += delta_time;
		if(!(this.elapsed_time < 0.05f)) {
			// The spring is softer before 0.45 s, at 0.2, and stiffer after, at 0.3, or 0.5 in
			// fast mode.
			float ratio = (this.elapsed_time < 0.45f) ? 0.2f : (!this.fast_mode) ? 0.3f : 0.5f;
			// Damped spring pulling the radius toward 0. With radius 100 at rest, ratio 0.2 and
			// 1/30 s, velocity becomes -3 and the radius 97.
			this.radius_velocity += ((0 - this.radius) * 0.15f - this.radius_velocity) * ratio * 30 * delta_time;
			this.radius += this.radius_velocity;
			this.world_angle += this.world_angle_velocity * delta_time;
			this.transform.localPosition = this.center + new Vector3(this.radius * Mathf.Cos(this.world_angle), this.radius * Mathf.Sin(this.world_angle), 0);
		}
		// Scale in
		if(!(this.elapsed_time >= 0.45f)) {
			this.scale_velocity += ((0.5f * this.final_scale - this.scale) * 0.15f - this.scale_velocity) * 0.3f * 30 * delta_time;
			this.scale += this.scale_velocity;
			this.transform.localScale = new Vector3(this.scale, this.scale, 1);
		}
		// This runs once. The radius and angle are recomputed from the current position around the
		// new centre, so the orbit continues without a jump.
		if(!(this.elapsed_time < 0.45) && !this.second_phase) {
			this.second_phase = true;
			Vector3 pos = this.transform.localPosition;
			this.center = this.destination();
			this.radius = (pos - this.center).magnitude;
			this.world_angle = Mathf.Atan2(pos.y - this.center.y, pos.x - this.center.x);
			if(this.fast_mode) {
				EaseInBack(Delay(TweenS(this.gameObject, 0.4f, 0), 0.1f));
			} else {
				AnimateAndThen(EaseInBack(TweenS(this.gameObject, 0.3f, 0.1f)), true, () => {
						EaseInBack(Delay(TweenS(this.gameObject, 0.4f, 0), 0.15f));
					});
			}
		}
		// local_angle_velocity is added in degrees per second to the Euler z angle.
		float z = this.transform.localRotation.eulerAngles.z + this.local_angle_velocity * delta_time;
		Quaternion rot = this.transform.localRotation;
		Vector3 eulerAngles = rot.eulerAngles;
		eulerAngles.z = z;
		rot.eulerAngles = eulerAngles;
		this.transform.localRotation = rot;
		// Destroys at 1.3 s whatever state the tweens are in.
		if(!(this.elapsed_time < 1.3f)) {
			GameObject.Destroy(this.gameObject);
		}
	}
}
