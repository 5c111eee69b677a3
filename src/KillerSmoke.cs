/*
 * Plays a burst that grows from 0 to 1.5 scale and turns to 180. After 0.2 s it fades out, and the
 * object is destroyed when the fade ends.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class KillerSmoke : MenuMonoBehaviour{
	public void Start() { 
		EaseOutCubic(FromS(TweenS(this.gameObject, 0.4f, 1.5f), 0));
		EaseInCubic(TweenR(this.gameObject, 0.5f, 180));
		AnimateAndThen(Delay(EaseOutCubic(TweenA(this.gameObject, 0.3f, 0)), 0.2f), true, () => {
				GameObject.Destroy(this.gameObject);
			});
	}
}
