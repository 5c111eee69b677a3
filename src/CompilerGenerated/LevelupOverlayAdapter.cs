/*
 * Wraps a LevelUpOverlayFactory as an ObjectCallback that accepts any object. If the argument is
 * not already a PuzzleUnitLevelupOverlay, it is coerced through the Boo runtime before being
 * passed to the factory.
 */
using System;
using Boo.Lang.Runtime;

namespace CompilerGenerated {
  [Serializable]
  internal sealed class LevelupOverlayAdapter {
    protected LevelUpOverlayFactory target;

    public LevelupOverlayAdapter(LevelUpOverlayFactory from) : base() {
      this.target = from;
    }

    public void Invoke(object arg0){
      object item = arg0;
      if ((!(arg0 is global::PuzzleUnitLevelupOverlay))) {
        item = RuntimeServices.Coerce(item, typeof(global::PuzzleUnitLevelupOverlay));
      }
      target(((global::PuzzleUnitLevelupOverlay)(item)));
    }

    public static ObjectCallback Adapt(LevelUpOverlayFactory from){
      return new ObjectCallback(new LevelupOverlayAdapter(from).Invoke);
    }
  }
}
