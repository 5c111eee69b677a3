// Stand-in for NGUI's TweenRotation: tweens the local rotation of its object through Euler angles
// (so a turn of more than half a circle goes the way it is asked to).
using UnityEngine;

public class TweenRotation : TweenValue<TweenRotation, Vector3>
{
	public override Vector3 value {
		get { return transform.localRotation.eulerAngles; }
		set { transform.localRotation = Quaternion.Euler(value); }
	}

	protected override Vector3 Lerp(float factor)
	{
		return from + (to - from) * factor;
	}
}
