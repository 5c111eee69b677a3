// Stand-in for the Tapjoy plugin's TapjoyViewType: which kind of Tapjoy view opened or closed.
public enum TapjoyViewType
{
	OFFERWALL
}
