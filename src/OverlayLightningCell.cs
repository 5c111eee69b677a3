/// <summary>
/// A button cell priced in lightning. It shows the required amount, colors that text by whether
/// Player.totalLightning covers it, and keeps the lightning mark beside the amount. A click reaches
/// the assigned handler only when the player has enough; otherwise it presents a
/// LightningRequiredOverlay configured with the required amount.
/// </summary>
[System.Serializable]
public class OverlayLightningCell : OverlayLabeledButtonCell
{
    protected int lightning_value;
    protected UILabel lightning_label;
    protected UnityEngine.GameObject lightning_mark;

    public OverlayLightningCell()
    {
    }

    public int lightning
    {
        get
        {
            return lightning_value;
        }
        // The label only exists after Awake, so a value set earlier is stored and then shown when
        // Awake calls Lightning again.
        set
        {
            lightning_value = value;
            if (!(lightning_label == null))
            {
                lightning_label.text = I18NModule.Localize("x %0", new object[] 
				{
					Boo.Lang.Runtime.RuntimeServices.op_Modulus("{0:#,0}", (System.Collections.IEnumerable)new int[]
					{
						lightning_value
					})
				});
            }
        }
    }

    public override void Awake()
    {
        base.Awake();
        lightning_label = GetChild("Lightning").GetComponent<UILabel>();
        lightning_mark = GetChild("MarkLightning");
        Color(4890791u);
        LabelColor(15658734u);
        Lightning(lightning);
    }

    public void Update()
    {
        if (!(lightning_label == null))
        {
            // Recomputed every frame, so the color follows changes to totalLightning without a
            // refresh call.
            lightning_label.color = !is_satisfied() ? MenuMonoBehaviour.RGB(15597568u) : MenuMonoBehaviour.RGB(15658734u);
            // Places the mark to the left of the amount text, based on the text's printed width.
            // For example, a width of 60 gives 320 - (10 + 60 + 20) - 21 = 209.
            float x = 320f - (10f + lightning_label.printedSize.x + 20f) - 21f;
            UnityEngine.Vector3 position = lightning_mark.transform.localPosition;
            position.x = x;
            lightning_mark.transform.localPosition = position;
        }
    }

    public override void click_handler()
    {
        if (is_satisfied())
        {
            base.click_handler();
        }
        else
        {
            // The callback sets the overlay's required amount to this cell's lightning, so its
            // text compares Have with Need.
            MenuMonoBehaviour.PresentOverlay<LightningRequiredOverlay>(CompilerGenerated.LightningRequiredAdapter.Adapt(new CompilerGenerated.LightningRequiredCallback((LightningRequiredOverlay o) =>
            {
                return o.Lightning(lightning);
            })));
        }
    }

    public bool is_satisfied()
    {
        // An equal amount counts as enough: holding 100 against 100 required passes.
        return Player.totalLightning >= lightning;
    }

    public OverlayLightningCell Color(uint c)
    {
        color = c;
        return this;
    }

    public OverlayLightningCell LabelColor(uint c)
    {
        labelColor = c;
        return this;
    }

    public OverlayLightningCell LabelText(string t)
    {
        base.labelText = t;
        // Setting a label also replaces the cell color, so a Color call made before LabelText is
        // overridden.
        Color(10079283u);
        return this;
    }

    public OverlayLightningCell Lightning(int l)
    {
        lightning = l;
        return this;
    }

    public OverlayLightningCell ClickHandler(CompilerGenerated.CellClickHandler f)
    {
        clickHandler = f;
        return this;
    }
}
