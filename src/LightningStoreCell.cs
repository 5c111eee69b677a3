/// <summary>
/// A store row that shows one in-app product's title and formatted price on a button cell. Awake
/// finds the price label, applies the row colors and reapplies any product already assigned. The
/// product setter then copies the title and price into the labels.
/// </summary>
[System.Serializable]
public class LightningStoreCell : OverlayLabeledButtonCell
{
    protected IAPProduct product_value;
    protected UILabel price_label;

    public LightningStoreCell()
    {
    }

    public IAPProduct product
    {
        get
        {
            return product_value;
        }
        // A null product is stored but leaves the labels untouched. A non-null product needs
        // price_label, which is only looked up in Awake.
        set
        {
            product_value = value;
            if (product_value != null)
            {
                LabelText(product_value.title);
                price_label.text = product_value.formattedPrice;
            }
        }
    }

    public override void Awake()
    {
        base.Awake();
        price_label = GetChild("LabelPrice").GetComponent<UILabel>();
        price_label.color = MenuMonoBehaviour.RGB(207436u);
        Color(4890791u);
        LabelColor(207436u);
        // Runs the setter again, so a product assigned earlier reaches the labels now that
        // price_label exists.
        Product(product);
    }

    public LightningStoreCell Color(uint c)
    {
        color = c;
        return this;
    }

    public LightningStoreCell LabelColor(uint c)
    {
        labelColor = c;
        return this;
    }

    public LightningStoreCell LabelText(string t)
    {
        labelText = t;
        return this;
    }

    /// <summary>
    /// Each setter returns this so calls can chain, as in
    /// make&lt;LightningStoreCell&gt;().Product(p).ClickHandler(h).
    /// </summary>
    public LightningStoreCell Product(IAPProduct p)
    {
        product = p;
        return this;
    }

    public LightningStoreCell ClickHandler(CompilerGenerated.CellClickHandler f)
    {
        clickHandler = f;
        return this;
    }
}
