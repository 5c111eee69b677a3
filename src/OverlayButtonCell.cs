/*
 * A tappable overlay cell with preset colors and fluent setters that return this, so menus can
 * chain calls such as make_button().LabelText(...).ClickHandler(...).
 */
using System;
using CompilerGenerated;

[Serializable]
public class OverlayButtonCell : OverlayLabeledButtonCell
{
    public OverlayButtonCell()
    {
    }

    public override void Awake()
    {
        // The default colors are set after base.Awake; values given later through the fluent
        // setters replace them.
        base.Awake();
        Color(10079283);
        LabelColor(15658734);
    }

    public OverlayButtonCell Color(uint c)
    {
        color = c;
        return this;
    }

    public OverlayButtonCell LabelColor(uint c)
    {
        labelColor = c;
        return this;
    }

    public OverlayButtonCell LabelText(string t)
    {
        labelText = t;
        return this;
    }

    /// <summary>
    /// Stores the sound effect name in the inherited SoundEffect member.
    /// </summary>
    public OverlayButtonCell SE(string s)
    {
        SoundEffect = s;
        return this;
    }

    public OverlayButtonCell ClickHandler(CellClickHandler f)
    {
        clickHandler = f;
        return this;
    }
}
