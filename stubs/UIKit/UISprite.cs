// Stand-in for NGUI's UISprite: a widget that draws one sprite of an atlas by name, optionally
// filled only in part (fillAmount, 0..1).
using UnityEngine;

public class UISprite : UIWidget
{
	public string mSpriteName;
	public float mFillAmount = 1f;

	public string spriteName {
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public float fillAmount {
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	public override string Describe()
	{
		string fill = mFillAmount < 1f ? " fill " + mFillAmount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : "";
		return ("sprite " + (mSpriteName ?? "(none)") + fill + " " + base.Describe()).TrimEnd();
	}
}
