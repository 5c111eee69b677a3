/*
 * An overlay cell with no click handler that sets its own default background and label colors in
 * Awake, and offers chainable setters like the other cells.
 */
using System;

[Serializable]
public class OverlayLabelCell : OverlayLabeledCell
{
    public OverlayLabelCell()
    {
    }

    public override void Awake()
    {
        base.Awake();
        Color(16764989);
        LabelColor(207436);
    }

    public OverlayLabelCell Color(uint c)
    {
        color = c;
        return this;
    }

    public OverlayLabelCell LabelColor(uint c)
    {
        labelColor = c;
        return this;
    }

    public OverlayLabelCell LabelText(string t)
    {
        labelText = t;
        return this;
    }
}
