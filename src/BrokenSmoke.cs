/*
 * Plays a smoke puff that starts after the public delay: a scale tween from 0.5 to 0.8 and a fade
 * to alpha 0. When the fade ends, the object is destroyed. Set delay before Start runs.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class BrokenSmoke : MenuMonoBehaviour{
	public float delay = 0;
	public void Start() { 
		EaseOutCubic(Delay(FromS(TweenS(this.gameObject, 0.4f, 0.8f), 0.5f), delay));
		AnimateAndThen(EaseOutCubic(Delay(TweenA(this.gameObject, 0.38f, 0), delay)), true, () => {
				GameObject.Destroy(this.gameObject);
			});
	}
}
