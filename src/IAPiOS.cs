/*
 * Implements the IAP interface for iOS with the same callback bookkeeping as IAPAndroid. Each
 * request stores a complete/error callback pair, fires one of them once and then clears both.
 * has_transaction is lowered whenever a purchase ends. The error and cancel handlers route into
 * load_error, purchase_error and purchase_complete.
 */
using System;
using Boo.Lang.Runtime;
using CompilerGenerated;
using FiveRocksUnity;
using UnityEngine;

using Boo.Lang;

[Serializable]
public class IAPiOS : IAP
{
    protected ErrorHandler acquire_function;
    protected bool has_transaction;
    protected List products;
    protected CompleteHandler load_complete_callback;
    protected ErrorHandler load_error_callback;
    protected List<string> processed_transaction_ids;
    protected BoolHandler purchase_complete_callback;
    protected ErrorHandler purchase_error_callback;

    public IAPiOS()
    {
        processed_transaction_ids = new List<string>();
    }

    /// <summary>
    /// Always returns false, so callers see payments as unavailable on this platform.
    /// </summary>
    public virtual bool CanMakePayments()
    {
        return false;
    }

    public virtual bool HasTransaction()
    {
        return has_transaction;
    }

    public virtual void Init(ErrorHandler f)
    {
        
    }

    public virtual void Quit()
    {
        
    }

    public virtual void LoadProducts(List product_identifiers, CompleteHandler complete_handler,
        ErrorHandler error_handler)
    {
        
    }

    public void product_list_received_handler(object res)
    {
    }

    public void product_list_received_error_handler(string s)
    {
        load_error(s);
    }

    /// <summary>
    /// Fires the error callback if one is set, then clears both load callbacks so that a later
    /// answer reaches no one.
    /// </summary>
    public void load_error(string s)
    {
        if (!(load_error_callback == null))
        {
            load_error_callback(s);
        }

        cleanup_load_callbacks();
    }

    /// <summary>
    /// Hands the product list to the complete callback at most once, then forgets both load
    /// callbacks.
    /// </summary>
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
        
    }

    /// <summary>
    /// Both transaction events are routed to process_transaction.
    /// </summary>
    public void transaction_updated_handler(object t)
    {
        process_transaction(t);
    }

    public void product_purchase_awainting_confirmation_handler(object t)
    {
        process_transaction(t);
    }

    public void process_transaction(object tr)
    {
        
    }

    public void purchase_failed_handler(string s)
    {
        purchase_error(s);
    }

    /// <summary>
    /// A cancelled purchase completes with false instead of raising an error.
    /// </summary>
    public void purchase_cancelled_handler(string s)
    {
        purchase_complete(false);
    }

    /// <summary>
    /// Either ending lowers has_transaction first, then calls its callback at most once and drops
    /// both callbacks.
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
