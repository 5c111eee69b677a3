/*
 * Spawns a heart-style particle on a 40-unit circle around p. After a delay staggered by n it
 * scales up to s, then flies toward the point from d while shrinking away, and is destroyed when
 * the shrink ends.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using CompilerGenerated;
[Serializable]
public class LoveParticle : MenuMonoBehaviour{
	public void Initialize(float n, Vector3 p, Vector3Provider d, float s) {
		float angle = 0;
		float radian = UnityEngine.Random.Range(0, (float)Math.PI * 2);
		float radius = 40;
		float x = p.x + radius * Mathf.Cos(radian);
		float y = p.y + radius * Mathf.Sin(radian);
		this.transform.localPosition = new Vector3(x, y, 0);
		this.transform.localScale = Vector3.zero;
		this.transform.localRotation = Quaternion.Euler(0, 0, angle);
		AnimateAndThen(EaseOutBack(Delay(TweenS(
			this.gameObject,
			0.1f + UnityEngine.Random.Range(0, 0.05f),
			s
		), 0.32f + 0.05f * n)), true, () => {
			// The travel time is 0.30 to 0.35 s. With 0.32, the shrink runs from 0.27 s to 0.57 s
			// and the move from 0.15 s to 0.47 s, all counted from this callback.
			double delay = 0.3 + UnityEngine.Random.Range(0, 0.05f);
			AnimateAndThen(EaseInBack(Delay(TweenS(base.gameObject, 0.3f, 0), (float)(delay - 0.2 + 0.15))), true, () => {
					GameObject.Destroy(this.gameObject);
				});
			// d is called only here, when the callback runs, so the target reflects the
			// destination at that moment.
			EaseInCubic(Delay(TweenP(base.gameObject, (float)delay, d().x, d().y - 5), 0.15f));
		});
	}
}
