/*
 * Moves a collected gem from its spawn point to a fixed local destination, then shrinks it and
 * destroys it. Initialize sets up the pop-in scale and spin tweens and stores the push. Update
 * does nothing until the delay has passed, applies the push, and after 0.15 s more adds a spring
 * pull toward destination().
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class GotGem : MenuMonoBehaviour{
	protected float delay;
	protected float elapsed_time;
	protected Vector3 velocity = Vector3.zero;
	protected Vector3 force = Vector3.zero;
	protected bool goal = false;
	/// <summary>
	/// Pops in after delay_time seconds, then is pushed by push, whose share decays by 30% a frame, before
	/// homing on the destination.
	/// </summary>
	public void Initialize(Vector3 position, Vector3 push, float delay_time) {
		this.delay = delay_time;
		float full_scale = 0.75f;
		this.force = push;
		this.transform.localPosition = position;
		this.transform.localScale = Vector3.zero;
		// After the pop to 0.75 scale finishes, the callback starts a slower shrink to 0.4 while
		// the gem travels.
		AnimateAndThen(Delay(EaseOutExpo(FromS(TweenS(this.gameObject, 0.3f, full_scale), 0)), this.delay), true, () => {
				EaseInSine(FromS(TweenS(this.gameObject, 0.6f, 0.4f), full_scale));
			});
		EaseOutBack(Delay(FromR(TweenR(this.gameObject, 2.5f, 0), RandomAbs(405f, 450f)), this.delay + 0.1f));
	}
	public void Update() {
		float delta_time = Time.deltaTime;
		this.elapsed_time += delta_time;
		if(!(this.elapsed_time < this.delay) && !this.goal) {
			Vector3 dest = this.destination();
			Vector3 step = Vector3.zero;
			step += this.force;
			this.force *= 0.7f;
			if(!(this.elapsed_time < this.delay + 0.15f)) {
				// Damped spring: velocity eases toward 25% of the remaining offset. At 30 fps the
				// blend factor is 0.4, so from rest, 100 units away, velocity becomes 10 in the
				// first frame.
				this.velocity += ((dest - this.transform.localPosition) * 0.25f - this.velocity) * 0.4f * 30 * delta_time;
				step += this.velocity;
			}
			transform.localPosition += step;
			
			Vector3 v = dest - this.transform.localPosition;
			
			// Within 3 units it counts as arrived. Setting goal stops further movement and makes
			// sure the final shrink-and-destroy starts only once.
			if(!(v.magnitude >= 3.0f)) {
				goal = true;
				AnimateAndThen(EaseOutSine(FromS(TweenS(this.gameObject, 0.3f, 0), this.gameObject.transform.localScale.x)), true, () => {
						GameObject.Destroy(this.gameObject);
					});
			}
		}
	}
	public Vector3 destination() {
		return new Vector3(-288, 506, 0);
	}
}
