/*
 * Wraps typed callbacks so they can be passed where a delegate of another signature is expected.
 * The object-taking adapters cast each argument to the target type, first passing it through
 * RuntimeServices.Coerce when it is not already that type. PuzzleOverlayAdapter drops its overlay
 * argument and runs a parameterless callback. Each Adapt builds one adapter that holds the given
 * delegate and returns a new delegate bound to that adapter's Invoke.
 */
using System;

namespace CompilerGenerated {
    [System.Serializable]
    internal sealed class UnitListOverlayAdapter {
        protected OverlayHandler Handler;
        
        public UnitListOverlayAdapter(OverlayHandler from) {
            this.Handler = from;
        }
        
        public void Invoke(object arg0) {
            object overlay = arg0;
            // Coerce is called only when the argument is not already a UnitListOverlay; the cast
            // below then applies to whatever Coerce returned.
            if (!(arg0 is global::UnitListOverlay)) {
                overlay = Boo.Lang.Runtime.RuntimeServices.Coerce(overlay, typeof(global::UnitListOverlay));
            }
            this.Handler.Invoke((global::UnitListOverlay)overlay);
        }
        
        public static ObjectCallback Adapt(OverlayHandler from) {
            return new ObjectCallback(new UnitListOverlayAdapter(from).Invoke);
        }
    }

    [System.Serializable]
    internal sealed class PuzzleOverlayAdapter {
        protected VoidCallback Callback;
        
        public PuzzleOverlayAdapter(VoidCallback from) {
            this.Callback = from;
        }
        
        public void Invoke(global::PuzzleOverlayBase arg0) {
            // The PuzzleOverlayBase argument is discarded; only the stored callback runs.
            this.Callback.Invoke();
        }
        
        public static PuzzleOverlayCloseHandler Adapt(VoidCallback from) {
            return new PuzzleOverlayCloseHandler(new PuzzleOverlayAdapter(from).Invoke);
        }
    }

    [System.Serializable]
    internal sealed class UnitMasterPredicateAdapter {
        protected UnitMasterPredicate Predicate;
        
        public UnitMasterPredicateAdapter(UnitMasterPredicate from) {
            this.Predicate = from;
        }
        
        public bool Invoke(object key) {
            object master = key;
            // Same pattern as the overlay adapter: coerce only when the type does not already
            // match, then cast.
            if (!(key is global::UnitMaster)) {
                master = Boo.Lang.Runtime.RuntimeServices.Coerce(master, typeof(global::UnitMaster));
            }
            return this.Predicate.Invoke((global::UnitMaster)master);
        }
        
        public static System.Predicate<object> Adapt(UnitMasterPredicate from) {
            // The result fits any API that takes Predicate<object>, while the wrapped test still
            // sees a UnitMaster.
            return new System.Predicate<object>(new UnitMasterPredicateAdapter(from).Invoke);
        }
    }

    [System.Serializable]
    internal sealed class UnitMasterComparisonAdapter {
        protected UnitMasterComparer Comparison;
        
        public UnitMasterComparisonAdapter(UnitMasterComparer from) {
            this.Comparison = from;
        }
        
        public int Invoke(object x, object y) {
            object first = x;
            // Each argument is converted on its own before the comparer runs, and its result
            // passes through unchanged.
            if (!(x is global::UnitMaster)) {
                first = Boo.Lang.Runtime.RuntimeServices.Coerce(first, typeof(global::UnitMaster));
            }
            global::UnitMaster firstMaster = (global::UnitMaster)first;
            object second = y;
            if (!(y is global::UnitMaster)) {
                second = Boo.Lang.Runtime.RuntimeServices.Coerce(second, typeof(global::UnitMaster));
            }
            return this.Comparison.Invoke(firstMaster, (global::UnitMaster)second);
        }
        
        public static System.Comparison<object> Adapt(UnitMasterComparer from) {
            // The result fits System.Comparison<object>, the delegate type that sorting methods
            // take.
            return new System.Comparison<object>(new UnitMasterComparisonAdapter(from).Invoke);
        }
    }
}
