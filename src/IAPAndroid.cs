/*
 * Android in-app billing behind the IAP interface, built on GoogleIAB and its GoogleIABManager
 * events. Init subscribes the handlers and starts the billing service. LoadProducts and Purchase
 * each store a complete/error callback pair and send a request; the matching event handler later
 * fires one of the pair and clears both. A successful purchase is granted through the function
 * given to Init, consumed, and recorded by order id so that a repeated event grants nothing twice.
 * It is also reported to FiveRocks when the product is among the loaded ones.
 */
using System;
using Boo.Lang.Runtime;
using FiveRocksUnity;
using UnityEngine;
using Boo.Lang;
using CompilerGenerated;


[Serializable]
public class IAPAndroid : IAP
{
    /// <summary>
    /// Set by the billing supported and not-supported events after Init; false until one of them
    /// arrives.
    /// </summary>
    protected bool can_make_payments;
    /// <summary>
    /// Receives the product id of each newly granted purchase.
    /// </summary>
    protected ErrorHandler acquire_function;
    protected bool has_transaction;
    /// <summary>
    /// Products from the last successful inventory query. While this is null, purchases are still
    /// granted but not tracked.
    /// </summary>
    protected List<IAPProduct> products;
    protected CompleteHandler load_complete_callback;
    protected ErrorHandler load_error_callback;
    /// <summary>
    /// Order ids already granted, kept for the life of this object so that repeated purchase events
    /// are dropped.
    /// </summary>
    protected List<string> processed_transaction_ids;
    protected BoolHandler purchase_complete_callback;
    protected ErrorHandler purchase_error_callback;

    public IAPAndroid()
    {
        processed_transaction_ids = new List<string>();
    }

    public virtual bool CanMakePayments()
    {
        return can_make_payments;
    }

    public virtual bool HasTransaction()
    {
        return has_transaction;
    }

    /// <summary>
    /// Must run before LoadProducts or Purchase, because these event subscriptions deliver their
    /// results.
    /// </summary>
    public virtual void Init(ErrorHandler f)
    {
        acquire_function = f;
        GoogleIABManager.billingSupportedEvent += new
            Action(this.billing_supported_handler);
        GoogleIABManager.billingNotSupportedEvent += new
            Action<System.String>(this.billing_not_supported_handler);
        GoogleIABManager.queryInventorySucceededEvent += new
            Action<System.Collections.Generic.List<GooglePurchase>, System.Collections.Generic.List<GoogleSkuInfo>>(this.query_inventory_succeeded_handler);
        GoogleIABManager.queryInventoryFailedEvent += new
            Action<System.String>(this.query_inventory_failed_handler);
        GoogleIABManager.purchaseSucceededEvent += new
            Action<GooglePurchase>(this.purchase_succeeded_handler);
        GoogleIABManager.purchaseFailedEvent += new
            Action<System.String>(this.purchase_failed_handler);
        // Plugin logging is turned on only in debug builds, and signature verification is
        // requested before the service is initialized.
        if (Debug.isDebugBuild)
        {
            GoogleIAB.enableLogging(true);
        }

        GoogleIAB.setAutoVerifySignatures(true);
        GoogleIAB.init(
            "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");
    }

    public virtual void Quit()
    {
        GoogleIAB.unbindService();
    }

    public void billing_supported_handler()
    {
        can_make_payments = true;
    }

    public void billing_not_supported_handler(string s)
    {
        can_make_payments = false;
    }

    /// <summary>
    /// A second call made before the first is answered overwrites the stored callbacks, so only the
    /// newest caller is notified.
    /// </summary>
    public virtual void LoadProducts(List product_identifiers, CompleteHandler complete_handler,
        ErrorHandler error_handler)
    {
        load_complete_callback = complete_handler;
        load_error_callback = error_handler;
        // Builtins.array converts the untyped Boo list into a string array, so every identifier
        // must be convertible to string.
        GoogleIAB.queryInventory(
            (string[]) (Builtins.array(typeof (string), product_identifiers)));
    }

    /// <summary>
    /// Handles the inventory answer in two steps: any purchase still in the Purchased state is
    /// consumed, then every SKU is mapped to an IAPProduct.
    /// </summary>
    public void query_inventory_succeeded_handler(object pu, object ps)
    {
        var a = (pu as System.Collections.Generic.List<GooglePurchase>);
        foreach (GooglePurchase gp in a)
        {
            if (gp.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
            {
                // These leftover purchases are consumed without calling acquire_function and
                // without recording their order id.
                GoogleIAB.consumeProduct(gp.productId);
            }
        }

        // The SKU list is copied into an untyped Boo list, so each item is coerced back to
        // GoogleSkuInfo when read.
        var b = new List((ps as System.Collections.Generic.List<GoogleSkuInfo>));
        var c = new List<IAPProduct>();
        System.Collections.Generic.IEnumerator<object> ienumerator = b.GetEnumerator();
        try
        {
            while (ienumerator.MoveNext())
            {
                object obj = ienumerator.Current;
                if (!(obj is GoogleSkuInfo))
                {
                    obj = RuntimeServices.Coerce(obj, (typeof (GoogleSkuInfo)));
                }

                var d = (GoogleSkuInfo) obj;
                var e = new IAPProduct();
                e.identifier = d.productId;
                e.title = d.title;
                // price keeps the raw number as text, which process_transaction parses later;
                // formattedPrice keeps the store's display string.
                e.price = d.priceRaw.ToString();
                e.currencyCode = d.currencyCode;
                e.formattedPrice = d.price;
                c.Add(e);
            }
        }
        finally
        {
            if (ienumerator is IDisposable)
            {
                ((IDisposable) ienumerator).Dispose();
            }
        }

        // Replaces any earlier product list; process_transaction searches this list.
        products = c;
        load_complete(c);
    }

    public void query_inventory_failed_handler(string s)
    {
        load_error(s);
    }

    /// <summary>
    /// Both load callbacks are cleared after either one fires, so each LoadProducts call gets at
    /// most one answer.
    /// </summary>
    public void load_error(string s)
    {
        if (!(load_error_callback == null))
        {
            load_error_callback(s);
        }

        cleanup_load_callbacks();
    }

    public void load_complete(List<IAPProduct> products)
    {
        if (!(load_complete_callback == null))
        {
            load_complete_callback(products);
        }

        cleanup_load_callbacks();
    }

    public virtual void ClearLoadProductsCallbacks()
    {
        cleanup_load_callbacks();
    }

    public void cleanup_load_callbacks()
    {
        load_complete_callback = null;
        load_error_callback = null;
    }

    public virtual void Purchase(string product_identifier, BoolHandler complete_handler,
        ErrorHandler error_handler)
    {
        // has_transaction stays true until purchase_complete or purchase_error runs.
        has_transaction = true;
        purchase_complete_callback = complete_handler;
        purchase_error_callback = error_handler;
        GoogleIAB.purchaseProduct(product_identifier);
    }

    public void purchase_succeeded_handler(object t)
    {
        process_transaction(t);
    }

    public void process_transaction(object tr)
    {
        IAPAndroid f = this;
        GooglePurchase a = tr as GooglePurchase;
        // Only a Purchased state with an order id not seen before is granted. Otherwise nothing
        // happens and the purchase callbacks stay pending.
        if (a.purchaseState == GooglePurchase.GooglePurchaseState.Purchased &&
            !(RuntimeServices.op_Member((object) a.orderId, processed_transaction_ids)))
        {
            if (acquire_function != null)
            {
                acquire_function(a.productId);
            }

            // The order id is recorded before the product is consumed, so a repeated success event
            // for the same order is ignored.
            processed_transaction_ids.Add(a.orderId);
            GoogleIAB.consumeProduct(a.productId);
            IAPProduct b = null;
            // Finds the matching loaded product by identifier to get its price and currency for
            // tracking.
            if (products != null)
            {
                System.Collections.Generic.IEnumerator<IAPProduct> ienumerator = products.GetEnumerator();
                try
                {
                    while (ienumerator.MoveNext())
                    {
                        IAPProduct c = ienumerator.Current;
                        if (c.identifier == a.productId)
                        {
                            b = c;
                            break;
                        }
                    }
                }
                finally
                {
                    if (ienumerator is IDisposable)
                    {
                        ((IDisposable) ienumerator).Dispose();
                    }
                }
            }

            // Tracking is skipped when the product was not loaded and for one fixed identifier.
            // The tracked id is the identifier plus ".a", so a product "x" is tracked as "x.a".
            if (!(null == b) && !(b.identifier == "com.fenrira.um.l240"))
            {
                var d = b.identifier + ".a";
                if (Debug.isDebugBuild)
                {
                    Debug.Log(
                        "FiveRocks: <" + d + "><" + b.currencyCode + "><" +
                        double.Parse((b.price as string)) + ">");
                }

                // double.Parse reads back the raw price text stored in
                // query_inventory_succeeded_handler.
                FiveRocks.TrackPurchase(d, b.currencyCode,
                    double.Parse((b.price as string)), (string) null);
            }

            // Reports success to the caller of Purchase, then clears has_transaction and the
            // purchase callbacks.
            f.purchase_complete(true);
        }
    }

    public void purchase_failed_handler(string s)
    {
        purchase_error(s);
    }

    public void purchase_cancelled_handler(string s)
    {
        // A cancelled purchase completes with false rather than raising an error.
        purchase_complete(false);
    }

    /// <summary>
    /// Shared ending for a failed purchase: clears has_transaction, calls the error callback if one
    /// is set, and forgets both callbacks.
    /// </summary>
    public void purchase_error(string s)
    {
        has_transaction = false;
        if (!(purchase_error_callback == null))
        {
            purchase_error_callback(s);
        }

        cleanup_purchase_callbacks();
    }

    public void purchase_complete(bool s)
    {
        has_transaction = false;
        if (!(purchase_complete_callback == null))
        {
            purchase_complete_callback(s);
        }

        cleanup_purchase_callbacks();
    }

    public void cleanup_purchase_callbacks()
    {
        purchase_complete_callback = null;
        purchase_error_callback = null;
    }
}
