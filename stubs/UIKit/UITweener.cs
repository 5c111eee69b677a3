// Stand-in for NGUI's UITweener (a modified copy with static Penner easing functions): the base of
// the tween components. A tween waits `delay` seconds, then moves its value from `from` to `to` over
// `duration` seconds of Time.deltaTime, shaped by `easing` when that is set (linear otherwise), and
// at the end disables itself and calls onFinished once.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear }

	public Method method = Method.Linear;
	public Func<float, float> easing;
	public float delay;
	public float duration = 1f;
	public Action onFinished;

	protected float m_factor;
	protected float m_waited;

	public void Update()
	{
		float dt = Time.deltaTime;
		if (m_waited < delay) {
			m_waited += dt;
			if (m_waited < delay)
				return;
			dt = m_waited - delay;
		}
		m_factor += duration > 0f ? dt / duration : 1f;
		if (m_factor >= 1f)
			Finish();
		else
			Sample(m_factor, false);
	}

	// Jumps to the end: the final value, disabled, onFinished called (once).
	public void Finish()
	{
		m_factor = 1f;
		Sample(1f, true);
		enabled = false;
		Action done = onFinished;
		onFinished = null;
		if (done != null)
			done();
	}

	public void Sample(float factor, bool isFinished)
	{
		float t = Mathf.Clamp01(factor);
		OnUpdate(easing != null ? easing(t) : t, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Makes (or reuses) the tween of type T on go and starts it afresh: no delay, linear, no callback.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.delay = 0f;
		comp.method = Method.Linear;
		comp.easing = null;
		comp.onFinished = null;
		comp.m_factor = 0f;
		comp.m_waited = 0f;
		comp.enabled = true;
		return comp;
	}

	// Penner's easing equations: t time, b begin, c change, d duration.
	public static float easeOutBounce(float t, float b, float c, float d)
	{
		if ((t /= d) < 1f / 2.75f)
			return c * (7.5625f * t * t) + b;
		else if (t < 2f / 2.75f)
			return c * (7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f) + b;
		else if (t < 2.5f / 2.75f)
			return c * (7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f) + b;
		else
			return c * (7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f) + b;
	}

	public static float easeInBack(float t, float b, float c, float d)
	{
		const float s = 1.70158f;
		return c * (t /= d) * t * ((s + 1f) * t - s) + b;
	}
}
