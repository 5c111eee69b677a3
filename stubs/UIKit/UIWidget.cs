// Stand-in for NGUI's UIWidget: a drawn UI element with a colour (alpha included), a depth and a
// pivot. Nothing is drawn here; the engine's hierarchy print shows what a widget would draw.
using UnityEngine;
using UnityEngine.StandIn;

public class UIWidget : MonoBehaviour, IDescribe
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color mColor = Color.white;
	public int mDepth;
	public Pivot mPivot = Pivot.Center;

	public Color color {
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha {
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth {
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Pivot pivot {
		get { return mPivot; }
		set { mPivot = value; }
	}

	// The nearest UIRoot among this object and its parents, null when there is none.
	public UIRoot root {
		get {
			for (Transform t = transform; t != null; t = t.parent) {
				foreach (Component c in t.gameObject.GetComponents(typeof(UIRoot)))
					return (UIRoot)c;
			}
			return null;
		}
	}

	// What the hierarchy print shows: the colour when it is not plain white.
	public virtual string Describe()
	{
		return mColor == Color.white ? "" : "color " + mColor;
	}
}
