/*
 * Shows a popup that appears after 0.37 s at the public scale, rises 60 units and spins. It then
 * fades and is destroyed. A larger scale shortens the rise and the fade: scale 1 fades from 0.67 s
 * to 0.72 s, while scale 2 fades from 0.52 s over 0.025 s.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class Peacock : MenuMonoBehaviour{
	public float scale = 1;
	public void Start() {
		this.transform.localScale = Vector3.zero;
		// This callback after 0.37 s is what sets the visible size, because the object starts at
		// zero scale.
		AnimateAndThen(TweenS(this.gameObject, 0.37f, 0), true, () => {
			this.transform.localScale = new Vector3(scale, scale, 1f);
		});
		Delay(EaseOutCubic(TweenY(this.gameObject, 0.6f / scale, this.transform.localPosition.y + 60)), 0.37f);
		Delay(TweenR(this.gameObject, 1, RandomAbs(330f, 360f)), 0.37f);
		AnimateAndThen(Delay(TweenA(this.gameObject, 0.05f / scale, 0), 0.3f / scale + 0.37f), true, () => {
				GameObject.Destroy(this.gameObject);
			});
	}
}
