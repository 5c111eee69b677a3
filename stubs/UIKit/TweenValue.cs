// Stand-in for what NGUI's value tweens (TweenAlpha, TweenColor, TweenPosition, TweenScale,
// TweenRotation) have in common: `from` and `to` in the tweened value's terms, and Begin, which starts
// from the object's current value.
using UnityEngine;

public abstract class TweenValue<T, V> : UITweener where T : TweenValue<T, V>
{
	public V from;
	public V to;

	public abstract V value { get; set; }

	// from + (to - from) * factor
	protected abstract V Lerp(float factor);

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Lerp(factor);
	}

	public static T Begin(GameObject go, float duration, V target)
	{
		T comp = UITweener.Begin<T>(go, duration);
		comp.from = comp.value;
		comp.to = target;
		return comp;
	}
}
