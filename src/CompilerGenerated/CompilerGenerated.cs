/*
 * Wraps typed callbacks in the looser delegate shapes that overlay, cell, filtering and sorting
 * APIs accept. Each adapter keeps the typed delegate in Target, and its static Adapt builds an
 * adapter and returns a delegate bound to that adapter's Invoke. Invoke converts the incoming
 * argument to the type Target expects. For loosely typed arguments it uses RuntimeServices.Coerce
 * when the value is not already that type, and otherwise it uses a plain cast. It then forwards
 * the call, returning Target's result where the delegate shape has one.
 */
namespace CompilerGenerated
{
    [System.Serializable]
    internal sealed class PuzzleStoryOverlayAdapter
    {
        /// <summary>
        /// The typed callback that Invoke forwards to. The constructor sets it once.
        /// </summary>
        protected PuzzleStoryCallback Target;

        public PuzzleStoryOverlayAdapter(PuzzleStoryCallback from)
        {
            Target = from;
        }

        public void Invoke(object arg0)
        {
            object overlay = arg0;
            // An argument that already is a PuzzleStoryOverlay skips coercion. Anything else goes
            // through Coerce, and the cast below then requires the result to be a
            // PuzzleStoryOverlay.
            if (!(arg0 is global::PuzzleStoryOverlay))
            {
                overlay = Boo.Lang.Runtime.RuntimeServices.Coerce(overlay, typeof(global::PuzzleStoryOverlay));
            }
            Target.Invoke((global::PuzzleStoryOverlay)overlay);
        }

        public static ObjectCallback Adapt(PuzzleStoryCallback from)
        {
            return new ObjectCallback(new PuzzleStoryOverlayAdapter(from).Invoke);
        }
    }

    [System.Serializable]
    internal sealed class LightningStoreCellAdapter
    {
        protected LightningCellClickHandler Target;

        public LightningStoreCellAdapter(LightningCellClickHandler from)
        {
            Target = from;
        }

        public void Invoke(global::OverlayLabeledButtonCell arg0)
        {
            // This is a plain cast, so a cell that is not a LightningStoreCell throws
            // InvalidCastException here. That means this adapter only suits handlers attached to
            // LightningStoreCell instances, as LightningStoreOverlay does.
            Target.Invoke((global::LightningStoreCell)arg0);
        }

        public static CellClickHandler Adapt(LightningCellClickHandler from)
        {
            return new CellClickHandler(new LightningStoreCellAdapter(from).Invoke);
        }
    }

    [System.Serializable]
    internal sealed class ProductFilterAdapter
    {
        protected ProductFilter Target;

        public ProductFilterAdapter(ProductFilter from)
        {
            Target = from;
        }

        public bool Invoke(object key)
        {
            object entry = key;
            if (!(key is Boo.Lang.Hash))
            {
                entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(Boo.Lang.Hash));
            }
            return Target.Invoke((Boo.Lang.Hash)entry);
        }

        /// <summary>
        /// Returns a Predicate&lt;object&gt;, so a list of loosely typed entries can be filtered by
        /// a callback written against Boo.Lang.Hash. LightningStoreOverlay.product_ids uses it with
        /// Collect.
        /// </summary>
        public static System.Predicate<object> Adapt(ProductFilter from)
        {
            return new System.Predicate<object>(new ProductFilterAdapter(from).Invoke);
        }
    }

    [System.Serializable]
    internal sealed class ProductComparisonAdapter
    {
        protected ProductComparer Target;

        public ProductComparisonAdapter(ProductComparer from)
        {
            Target = from;
        }

        public int Invoke(global::IAPProduct x, global::IAPProduct y)
        {
            // Both products pass through unchanged, and the sign of the comparer's result decides
            // their order in the sort.
            return Target.Invoke(x, y);
        }

        public static System.Comparison<global::IAPProduct> Adapt(ProductComparer from)
        {
            return new System.Comparison<global::IAPProduct>(new ProductComparisonAdapter(from).Invoke);
        }
    }

    [System.Serializable]
    internal sealed class LightningRequiredAdapter
    {
        protected LightningRequiredCallback Target;

        public LightningRequiredAdapter(LightningRequiredCallback from)
        {
            Target = from;
        }

        public void Invoke(object arg0)
        {
            object overlay = arg0;
            if (!(arg0 is global::LightningRequiredOverlay))
            {
                overlay = Boo.Lang.Runtime.RuntimeServices.Coerce(overlay, typeof(global::LightningRequiredOverlay));
            }
            Target.Invoke((global::LightningRequiredOverlay)overlay);
        }

        /// <summary>
        /// OverlayLightningCell uses this to configure a LightningRequiredOverlay when presenting
        /// it. The value Target returns is not passed on.
        /// </summary>
        public static ObjectCallback Adapt(LightningRequiredCallback from)
        {
            return new ObjectCallback(new LightningRequiredAdapter(from).Invoke);
        }
    }
}
