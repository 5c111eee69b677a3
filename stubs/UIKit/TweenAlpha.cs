// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget on its object (a value of its own
// when the object has no widget).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected float m_alpha = 1f;

	public float value {
		get {
			UIWidget w = GetComponent<UIWidget>();
			return w != null ? w.alpha : m_alpha;
		}
		set {
			m_alpha = value;
			UIWidget w = GetComponent<UIWidget>();
			if (w != null)
				w.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from + (to - from) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		return comp;
	}
}
