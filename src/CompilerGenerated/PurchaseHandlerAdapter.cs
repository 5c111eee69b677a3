/*
 * Wraps an ObjectCallback as an Action<GooglePurchase>, the delegate type of
 * purchaseSucceededEvent in IAPAndroid.Init. Invoke hands the purchase on as a plain object.
 */
using System;

namespace CompilerGenerated
{
    [Serializable]
    internal sealed class PurchaseHandlerAdapter
    {
        protected ObjectCallback purchaseHandler;

        public PurchaseHandlerAdapter(ObjectCallback from)
        {
            purchaseHandler = from;
        }

        public void Invoke(global::GooglePurchase obj)
        {
            purchaseHandler.Invoke(obj);
        }

        public static Action<global::GooglePurchase> Adapt(ObjectCallback from)
        {
            return new Action<global::GooglePurchase>(new PurchaseHandlerAdapter(from).Invoke);
        }
    }
}
