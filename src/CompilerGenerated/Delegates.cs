/*
 * Delegate shapes through which the game hands callbacks around: plain and untyped notifications,
 * store and server results, tween and position providers, and handlers for overlay cells,
 * overlays, pieces and touched nodes. Typed overlay callbacks reach ObjectCallback through the
 * adapters in OverlayAdapters, which coerce the argument first.
 */
namespace CompilerGenerated
{
	/// <summary>
	/// The shape of BaconActor's current action, run once per action() call.
	/// </summary>
	public delegate void VoidCallback();
	public delegate void ObjectCallback(object arg0);
	public delegate void ErrorHandler(string message);
	public delegate void BoolHandler(bool value);
	public delegate void IntHandler(int value);
	public delegate void CompleteHandler(Boo.Lang.List<global::IAPProduct> products);
	public delegate void StatusCodeHandler(global::ServerConnection.StatusCode status);
	/// <summary>
	/// DelegateAdapter wraps this as a VoidCallback that drops the returned tween.
	/// </summary>
	public delegate global::UITweener TweenFactory();
	public delegate UnityEngine.Vector3 Vector3Provider();
	public delegate void CellClickHandler(global::OverlayLabeledButtonCell cell);
	public delegate void LightningCellClickHandler(global::LightningStoreCell cell);
	public delegate void OverlayCloseHandler(global::OverlayBase overlay);
	public delegate void PuzzleOverlayCloseHandler(global::PuzzleOverlayBase overlay);
	public delegate void ConfirmResultHandler(global::ConfirmOverlay overlay, bool positive);
	public delegate void UnitInfoClickHandler(int position, global::Unit unit);
	public delegate void UnitRemoveHandler(global::PuzzleUnitDetailOverlay overlay);
	public delegate void PieceCallback(global::Piece piece);
	/// <summary>
	/// BaconPlain.touched calls this with the touch and the node, only when the touch's Bacon
	/// position falls inside the node's rectangle.
	/// </summary>
	public delegate void TouchPlainHandler(global::BaconTouch touch, global::BaconPlain plain);
	public delegate void ReplaceActionHandler(VoidCallback action);
	public delegate bool ProductFilter(Boo.Lang.Hash product);
	public delegate int ProductComparer(global::IAPProduct a, global::IAPProduct b);
	public delegate global::PuzzleStoryOverlay PuzzleStoryCallback(global::PuzzleStoryOverlay overlay);
	public delegate global::LightningRequiredOverlay LightningRequiredCallback(global::LightningRequiredOverlay overlay);
	public delegate global::PuzzleCongratulationsOverlay CongratulationsCallback(global::PuzzleCongratulationsOverlay overlay);
	public delegate global::PuzzleDailyRewardOverlay DailyRewardCallback(global::PuzzleDailyRewardOverlay overlay);
	public delegate global::PuzzleRewardOverlay RewardCallback(global::PuzzleRewardOverlay overlay);
	/// <summary>
	/// The new-unit and new-weapon callbacks, and the detail one below, each take their own overlay
	/// type but return a PuzzleUnitOverlay.
	/// </summary>
	public delegate global::PuzzleUnitOverlay NewUnitCallback(global::PuzzleNewUnitOverlay overlay);
	public delegate global::PuzzleUnitOverlay NewWeaponCallback(global::PuzzleNewWeaponOverlay overlay);
	public delegate global::PuzzleUnitOverlay DetailOverlayCallback(global::PuzzleUnitDetailOverlay overlay);
	public delegate global::StageSelectOverlay OverlaySelector(global::StageSelectOverlay overlay);
}
