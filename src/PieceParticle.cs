/*
 * Spawns a sprite fragment named by t that bursts from p to a random point 40 to 120 units away
 * while spinning. It then flies to the point from d, shrinking to nothing on arrival, and is
 * destroyed.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using CompilerGenerated;
[Serializable]
public class PieceParticle : MenuMonoBehaviour{
	public void Initialize(float n, Vector3 p, Vector3Provider d, float s, string t) {
		this.GetComponent<UISprite>().spriteName = t;
		float angle = UnityEngine.Random.Range(0f, 360f);
		float burst_angle = UnityEngine.Random.Range(0, (float)Math.PI * 2);
		float burst_distance = UnityEngine.Random.Range(40f, 120f);
		float x = p.x + burst_distance * Mathf.Cos(burst_angle);
		float y = p.y + burst_distance * Mathf.Sin(burst_angle);
		this.transform.localPosition = p;
		this.transform.localScale = Vector3.one * s;
		this.transform.localRotation = Quaternion.Euler(0, 0, angle);
		// With n 0 the fragment appears at full size at once. Otherwise it grows to s over 0.05 s
		// starting 0.05 × (n - 1), so it is fully grown exactly when its burst starts at 0.05 × n.
		// For example, n 2 grows from 0.05 s to 0.10 s.
		if(n >= 1) {
			this.transform.localScale = Vector3.zero;
			EaseOutBack(Delay(TweenS(this.gameObject, 0.05f, s), 0.05f * (n - 1)));
		}
		EaseOutExpo(Delay(TweenR(this.gameObject, 0.1f + UnityEngine.Random.Range(0, 0.05f), angle + MenuMonoBehaviour.RandomAbs(180f, 360f)), 0.05f * n));
		AnimateAndThen(EaseOutCubic(Delay(TweenP(this.gameObject, 0.05f + UnityEngine.Random.Range(0, 0.05f), x, y), 0.05f * n)), true, () => {
			double delay = 0.3 + UnityEngine.Random.Range(0, 0.05f);
			// The shrink starts 0.1 s before the move's length elapses, so both finish together.
			EaseInSine(Delay(TweenS(base.gameObject, 0.1f, 0), (float)(delay - 0.1)));
			AnimateAndThen(EaseInCubic(TweenP(base.gameObject, (float)delay, d().x, d().y)), true, () => {
				GameObject.Destroy(this.gameObject);
			});
		});
	}
}
