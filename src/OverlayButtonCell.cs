using System;
using CompilerGenerated;

/// <summary>
/// Button row with fixed default colours. The fluent setters return this type so calls can be
/// chained.
/// </summary>
[Serializable]
public class OverlayButtonCell : OverlayLabeledButtonCell
{
    public OverlayButtonCell()
    {
    }

    public override void Awake()
    {
        OverlayButtonCell a = this;
        // The defaults are set after base.Awake. A colour assigned before Awake is overwritten.
        base.Awake();
        a.Color(10079283);
        a.LabelColor(15658734);
    }

    public OverlayButtonCell Color(uint c)
    {
        OverlayButtonCell a = this;
        a.color = c;
        return (OverlayButtonCell) this;
    }

    public OverlayButtonCell LabelColor(uint c)
    {
        OverlayButtonCell a = this;
        a.labelColor = c;
        return (OverlayButtonCell) this;
    }

    public OverlayButtonCell LabelText(string t)
    {
        OverlayButtonCell a = this;
        a.labelText = t;
        return (OverlayButtonCell) this;
    }

    public OverlayButtonCell SE(string s)
    {
        OverlayButtonCell a = this;
        // Sets ButtonLabel, which is declared in the base class, despite the method's name.
        a.ButtonLabel = s;
        return (OverlayButtonCell) this;
    }

    /// <summary>
    /// The handler is stored on the base field, and the base class decides when it runs.
    /// </summary>
    public OverlayButtonCell ClickHandler(CellClickHandler f)
    {
        clickHandler = f;
        return (OverlayButtonCell) this;
    }
}
