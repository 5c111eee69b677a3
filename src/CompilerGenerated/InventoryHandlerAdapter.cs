/*
 * Wraps an InventoryHandler as an Action over purchase and SKU lists. This is the delegate type
 * that GoogleIABManager.queryInventorySucceededEvent takes in IAPAndroid.Init. Invoke passes both
 * lists through unchanged and in the same order.
 */
using System;
using System.Collections.Generic;

namespace CompilerGenerated
{
    [Serializable]
    internal sealed class InventoryHandlerAdapter
    {
        protected InventoryHandler inventoryHandler;

        public InventoryHandlerAdapter(InventoryHandler from)
        {
            inventoryHandler = from;
        }

        public void Invoke(List<global::GooglePurchase> arg1, List<global::GoogleSkuInfo> arg2)
        {
            inventoryHandler.Invoke(arg1, arg2);
        }

        public static Action<List<global::GooglePurchase>, List<global::GoogleSkuInfo>> Adapt(InventoryHandler from)
        {
            return new Action<List<global::GooglePurchase>, List<global::GoogleSkuInfo>>(
                new InventoryHandlerAdapter(from).Invoke);
        }
    }
}
