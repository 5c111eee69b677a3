// Stand-in for NGUI's TweenColor: tweens the colour of the widget on its object (a value of its own
// when the object has no widget).
using UnityEngine;

public class TweenColor : TweenValue<TweenColor, Color>
{
	protected Color m_color = Color.white;

	public override Color value {
		get {
			UIWidget w = GetComponent<UIWidget>();
			return w != null ? w.color : m_color;
		}
		set {
			m_color = value;
			UIWidget w = GetComponent<UIWidget>();
			if (w != null)
				w.color = value;
		}
	}

	protected override Color Lerp(float factor)
	{
		return from + (to - from) * factor;
	}
}
