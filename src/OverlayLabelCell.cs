using System;

/// <summary>
/// Plain label row. Awake sets its default colours, and calls made after Awake override them.
/// </summary>
[Serializable]
public class OverlayLabelCell : OverlayLabeledCell
{
    public OverlayLabelCell()
    {
    }

    public override void Awake()
    {
        OverlayLabelCell a = this;
        // base.Awake must run first, so that the setters apply to the widget and label at once.
        base.Awake();
        a.Color(16764989);
        a.LabelColor(207436);
    }

    public OverlayLabelCell Color(uint c)
    {
        OverlayLabelCell a = this;
        a.color = c;
        return (OverlayLabelCell) this;
    }

    public OverlayLabelCell LabelColor(uint c)
    {
        OverlayLabelCell a = this;
        a.labelColor = c;
        return (OverlayLabelCell) this;
    }

    public OverlayLabelCell LabelText(string t)
    {
        OverlayLabelCell a = this;
        a.labelText = t;
        return (OverlayLabelCell) this;
    }
}
