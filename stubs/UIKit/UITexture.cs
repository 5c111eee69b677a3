// Stand-in for NGUI's UITexture: a widget that draws a whole texture.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mTexture;

	public Texture mainTexture {
		get { return mTexture; }
		set { mTexture = value; }
	}

	public override string Describe()
	{
		return ("texture " + (mTexture != null ? mTexture.name : "(none)") + " " + base.Describe()).TrimEnd();
	}
}
