// Stand-in for NGUI's UILabel: a widget that prints text. The font is not here, so the printed size
// is measured as a fixed-pitch font of fontSize: a wide (East Asian) character is fontSize across,
// any other half that; lines are fontSize high with spacingY between them.
using UnityEngine;

public class UILabel : UIWidget
{
	public string mText = "";
	public int mFontSize = 16;
	public int mSpacingY;

	public string text {
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public int spacingY {
		get { return mSpacingY; }
		set { mSpacingY = value; }
	}

	public Vector2 printedSize {
		get {
			string[] lines = mText.Split('\n');
			float width = 0f;
			foreach (string line in lines) {
				float w = 0f;
				foreach (char ch in line)
					w += is_wide(ch) ? mFontSize : mFontSize * 0.5f;
				width = Mathf.Max(width, w);
			}
			return new Vector2(width, lines.Length * mFontSize + (lines.Length - 1) * mSpacingY);
		}
	}

	public override string Describe()
	{
		return ("\"" + mText.Replace("\n", "\\n") + "\" " + base.Describe()).TrimEnd();
	}

	static bool is_wide(char ch)
	{
		return (ch >= '\u1100' && ch <= '\u115F') || (ch >= '\u2E80' && ch <= '\uA4CF')
			|| (ch >= '\uAC00' && ch <= '\uD7A3') || (ch >= '\uF900' && ch <= '\uFAFF')
			|| (ch >= '\uFE30' && ch <= '\uFE4F') || (ch >= '\uFF00' && ch <= '\uFF60')
			|| (ch >= '\uFFE0' && ch <= '\uFFE6');
	}
}
