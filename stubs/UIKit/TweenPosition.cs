// Stand-in for NGUI's TweenPosition: tweens the local position of its object.
using UnityEngine;

public class TweenPosition : TweenValue<TweenPosition, Vector3>
{
	public override Vector3 value {
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override Vector3 Lerp(float factor)
	{
		return from + (to - from) * factor;
	}
}
