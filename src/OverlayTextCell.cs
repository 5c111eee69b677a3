/*
 * A text cell that reports a cellHeight of 2 and sets its own default colors in Awake. Its setters
 * TextColor and Text write the inherited labelColor and labelText.
 */
using System;

[Serializable]
public class OverlayTextCell : OverlayLabeledCell
{
    public OverlayTextCell()
    {
    }

    public override float cellHeight
    {
        get { return 2f; }
    }

    public override void Awake()
    {
        base.Awake();
        Color(11849681);
        TextColor(207436);
    }

    public OverlayTextCell Color(uint c)
    {
        color = c;
        return this;
    }

    public OverlayTextCell TextColor(uint c)
    {
        labelColor = c;
        return this;
    }

    public OverlayTextCell Text(string t)
    {
        labelText = t;
        return this;
    }
}
