/// <summary>
/// Delegate signatures for callbacks: int and cell handlers, an overlay factory, predicates and
/// comparers over unit masters and hashes, and a purchases and skus handler.
/// </summary>
public delegate void IntActionHandler(int value);
public delegate void UnitCellClickHandler(UnitCell cell);
public delegate PuzzleUnitOverlay LevelUpOverlayFactory(PuzzleUnitLevelupOverlay overlay);
public delegate int HashComparer(Boo.Lang.Hash a, Boo.Lang.Hash b);
public delegate bool UnitMasterPredicate(UnitMaster master);
public delegate int UnitMasterComparer(UnitMaster a, UnitMaster b);
public delegate void InventoryHandler(object purchases, object skus);
public delegate object OverlayHandler(UnitListOverlay overlay);
