// Stand-in for NGUI's TweenScale: tweens the local scale of its object.
using UnityEngine;

public class TweenScale : TweenValue<TweenScale, Vector3>
{
	public override Vector3 value {
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override Vector3 Lerp(float factor)
	{
		return from + (to - from) * factor;
	}
}
