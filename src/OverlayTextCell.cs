using System;

/// <summary>
/// Multi-line text row. Text and TextColor write to the base label.
/// </summary>
[Serializable]
public class OverlayTextCell : OverlayLabeledCell
{
    public OverlayTextCell()
    {
    }

    public override float cellHeight
    {
        // Reports a height of 2, against whatever the base cell returns, in the unit OverlayCell
        // uses for layout.
        get { return 2f; }
    }

    public override void Awake()
    {
        OverlayTextCell a = this;
        base.Awake();
        a.Color(11849681);
        a.TextColor(207436);
    }

    public OverlayTextCell Color(uint c)
    {
        OverlayTextCell a = this;
        a.color = c;
        return (OverlayTextCell) this;
    }

    public OverlayTextCell TextColor(uint c)
    {
        OverlayTextCell a = this;
        a.labelColor = c;
        return (OverlayTextCell) this;
    }

    public OverlayTextCell Text(string t)
    {
        OverlayTextCell a = this;
        a.labelText = t;
        return (OverlayTextCell) this;
    }
}
