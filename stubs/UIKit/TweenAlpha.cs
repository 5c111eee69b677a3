// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget on its object (a value of its own
// when the object has no widget).
using UnityEngine;

public class TweenAlpha : TweenValue<TweenAlpha, float>
{
	protected float m_alpha = 1f;

	public override float value {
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

	protected override float Lerp(float factor)
	{
		return from + (to - from) * factor;
	}
}
