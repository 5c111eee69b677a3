// Stand-in for NGUI's TweenColor: tweens the colour of the widget on its object (a value of its own
// when the object has no widget).
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected Color m_color = Color.white;

	public Color value {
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

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from + (to - from) * factor;
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		return comp;
	}
}
