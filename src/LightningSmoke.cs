/*
 * Plays a lightning puff whose tween durations shrink by the public delay, so every tween ends
 * 0.65 s after Start. For example, with delay 0.1 the scale runs from 0.1 s to 0.65 s and the fade
 * from 0.4 s to 0.65 s. The object is destroyed when the fade ends.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class LightningSmoke : MenuMonoBehaviour{
	public float delay = 0;
	public void Start() { 
		EaseOutCubic(Delay(FromS(TweenS(this.gameObject, 0.65f - this.delay, 1.0f), 0), this.delay));
		AnimateAndThen(EaseOutCubic(Delay(TweenA(this.gameObject, 0.35f - this.delay, 0), this.delay + 0.3f)), true, () => {
				GameObject.Destroy(this.gameObject);
			});
	}
}
