/// <summary>
/// The direction a BaconScroller moves in; vertical is the only one.
/// </summary>
public enum BaconScrollType {
	VERTICAL
}
