/// <summary>
/// The lightning store lists purchasable lightning products, buys one through the in-app purchase
/// service and links to the free offer overlay. Prepare picks what to show from the state of
/// products. When products is null it starts load_products, whose completion handler sorts the
/// result into master-list order, stores it and calls Reload(true). An empty list shows a failure
/// text. product_ids derives the requested ids from GameEnv.masterProducts, and cell_click_handler
/// checks the lightning cap against the same master data before purchasing.
/// </summary>
[System.Serializable]
public class LightningStoreOverlay : OverlayBase
{
    /// <summary>
    /// Stays null until the product list arrives. An empty list means the service returned no
    /// products, and a failed load leaves this null.
    /// </summary>
    protected Boo.Lang.List<IAPProduct> products;

    public LightningStoreOverlay()
    {
    }

    public override void Prepare()
    {
        // Payment availability is checked first, so a device with purchases disabled never starts
        // a product load.
        if (!MenuMonoBehaviour.GetInAppPurchase().canMakePayments)
        {
            @add(make_text(I18NModule.Localize("In App Purchase is currently disabled.\nPlease check your device settings.")));
        }
        else if ((object)products == null)
        {
            @add(make_text(I18NModule.Localize("Loading Products...")));
            // Starts an asynchronous load. The loading text stays until the completion handler
            // stores products and calls Reload.
            load_products();
        }
        else if (((System.Collections.ICollection)products).Count == 0)
        {
            @add(make_text(I18NModule.Localize("Loading products failure.")));
        }
        else
        {
            @add(make_label(I18NModule.Localize("Get more lightning:")));
            @add(make_button().LabelText(I18NModule.Localize("Get some Lightnings for free")).Color(14993237u).LabelColor(208725u).ClickHandler(CompilerGenerated.CellClickHandlerAdapter.Adapt(new CompilerGenerated.VoidCallback(show_offer_wall))));
            IAPProduct product;
            System.Collections.Generic.IEnumerator<IAPProduct> enumerator = products.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    product = enumerator.Current;
                    // Every cell gets the same handler. The adapter casts the clicked cell back to
                    // LightningStoreCell so the handler can read its product.
                    @add(make<LightningStoreCell>().Product(product).ClickHandler(CompilerGenerated.LightningStoreCellAdapter.Adapt(new CompilerGenerated.LightningCellClickHandler(cell_click_handler))));
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }
        // The close footer is added in every branch.
        footer(make_close());
    }

    public void OnDestroy()
    {
        // Clears the service's load-products callbacks, which load_products registers with
        // handlers bound to this overlay.
        MenuMonoBehaviour.GetInAppPurchase().ClearLoadProductsCallbacks();
    }

    public Boo.Lang.List product_ids()
    {
        // Keeps the master entries that are available to this client, then maps each kept entry to
        // its product_id. The master-list order is preserved, and product_list_received_handler
        // relies on that order for sorting.
        return new Boo.Lang.List(Boo.Lang.Builtins.map((object)((Boo.Lang.List<object>)GameEnv.masterProducts).Collect(CompilerGenerated.ProductFilterAdapter.Adapt(new CompilerGenerated.ProductFilter((Boo.Lang.Hash e) =>
        {
            // An entry with a falsy or missing version_limit is available straight away.
            bool available = !Boo.Lang.Runtime.RuntimeServices.ToBool(((System.Collections.Hashtable)e)[(object)"version_limit"]);
            if (!available)
            {
                // This is only reached when version_limit is set: the entry stays available while
                // App.clientVersion compares less than or equal to that limit.
                available = App.clientVersion.CompareTo(((System.Collections.Hashtable)e)[(object)"version_limit"]) <= 0;
            }
            return available;
        })))
		, (Boo.Lang.ICallable)new CompilerGenerated.ProductIdSelector((Boo.Lang.Hash e) =>
        {
            return ((System.Collections.Hashtable)e)[(object)"product_id"];
        })));
    }

    public void load_products()
    {
        MenuMonoBehaviour.GetInAppPurchase().LoadProducts(product_ids(), new CompilerGenerated.CompleteHandler(product_list_received_handler), new CompilerGenerated.ErrorHandler(product_list_received_error_handler));
    }

    public void product_list_received_handler(Boo.Lang.List<IAPProduct> result)
    {
        object index, product;
        System.Collections.Generic.IEnumerator<object[]> enumerator;
        object[] entry;
        // The context carries a fresh product_ids list for the comparer, so products sort by their
        // position in the master list rather than by the order the service returned.
        LightningStoreOverlay.ProductOrderContext context = new LightningStoreOverlay.ProductOrderContext();
        context.ProductIds = product_ids();
        products = result.Sort(CompilerGenerated.ProductComparisonAdapter.Adapt(new CompilerGenerated.ProductComparer(new LightningStoreOverlay.ProductOrderComparer(context).Invoke)));
        enumerator = ((System.Collections.Generic.IEnumerable<object[]>)Boo.Lang.Builtins.enumerate((object)products)).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                entry = enumerator.Current;
                index = entry[0];
                product = entry[1];
                // Logs each product with its position, for example Product[0]: followed by the
                // product's string form.
                Util.UtilModule.Log((object)new System.Text.StringBuilder("Product[").Append(index).Append("]: ").Append(product).ToString());
            }
        }
        finally
        {
            enumerator.Dispose();
        }
        // Reload comes after products is assigned, so whatever it rebuilds sees the loaded list.
        Reload(true);
    }

    public void product_list_received_error_handler(string s)
    {
        // Only shows the error. products stays null, so a later Prepare would start another load.
        MenuMonoBehaviour.PresentMessage(s);
    }

    public void cell_click_handler(LightningStoreCell cell)
    {
        string identifier = cell.product.identifier;
        // The cap on lightning after a purchase. 300 is the fallback passed to const_int for
        // lightning_limit.
        int limit = GameEnv.const_int("lightning_limit", 300);
        Boo.Lang.Hash product;
        CompilerGenerated.BoolHandler success_handler;
        CompilerGenerated.ErrorHandler error_handler;
        System.Collections.Generic.IEnumerator<object> enumerator = ((Boo.Lang.List<object>)GameEnv.masterProducts).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                object item = enumerator.Current;
                if (!(item is Boo.Lang.Hash))
                {
                    item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(Boo.Lang.Hash));
                }
                product = (Boo.Lang.Hash)item;
                // Blocks the purchase when the player's lightning plus this product's lightning
                // would exceed the cap. For example, 250 held plus a 100 pack gives 350, which is
                // over 300, so the message shows and nothing is bought. The addition is checked,
                // so an int overflow throws instead of wrapping.
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(((System.Collections.Hashtable)product)[(object)"product_id"], (object)identifier) && checked(Player.lightning + Boo.Lang.Runtime.RuntimeServices.UnboxInt32(((System.Collections.Hashtable)product)[(object)"lightning"])) > limit)
                {
                    MenuMonoBehaviour.PresentMessage(I18NModule.Localize("You can't have more than %0 lightnings.", new object[] 
					{
						new System.Text.StringBuilder().Append(limit).ToString()
					}));
                    return;
                }
            }
        }
        finally
        {
            enumerator.Dispose();
        }
        // Highlights the tapped cell while the purchase runs. A successful purchase closes the
        // overlay; a failed or errored one ends the highlight.
        StartHighlight(cell, true);
        success_handler = new CompilerGenerated.BoolHandler((bool success) =>
        {
            if (success)
            {
                Close();
            }
            else
            {
                EndHighlight(true);
            }
            return;
        });
        error_handler = new CompilerGenerated.ErrorHandler((string s) =>
        {
            MenuMonoBehaviour.PresentMessage(s);
            EndHighlight(true);
            return;
        });
        // Purchases by the cell's product identifier. The outcome arrives later through the two
        // handlers.
        MenuMonoBehaviour.GetInAppPurchase().Purchase(cell.product.identifier, success_handler, error_handler);
    }

    public void show_offer_wall()
    {
        // Presents the offer overlay first, then closes this one.
        MenuMonoBehaviour.PresentOverlay<FetchPointBackOverlay>();
        Close();
    }

    internal void OnPurchaseResult(bool success)
    {
        if (success)
        {
            Close();
        }
        else
        {
            EndHighlight(true);
        }
    }

    internal void OnPurchaseError(string s)
    {
        MenuMonoBehaviour.PresentMessage(s);
        EndHighlight(true);
    }

    [System.Serializable]
    internal class ProductOrderContext
    {
        internal Boo.Lang.List ProductIds;

        public ProductOrderContext()
        {
        }
    }

    [System.Serializable]
    internal class ProductOrderComparer
    {
        internal LightningStoreOverlay.ProductOrderContext Context;

        public ProductOrderComparer(LightningStoreOverlay.ProductOrderContext context)
        {
            Context = context;
        }

        /// <summary>
        /// Orders products by their position in the id list. With ids [a, b, c], comparing c to a
        /// gives 2 - 0 = 2, so c sorts after a.
        /// </summary>
        public int Invoke(IAPProduct l, IAPProduct r)
        {
            return checked(((Boo.Lang.List<object>)Context.ProductIds).IndexOf((object)l.identifier) - ((Boo.Lang.List<object>)Context.ProductIds).IndexOf((object)r.identifier));
        }
    }
}
