/*
 * A button cell with ON and OFF labels that show a boolean: the flag setter makes the active side
 * fully opaque and dims the other side to half. Awake finds both labels, sets the default colors
 * and applies the stored flag so the labels match it from the start.
 */
using System;
using CompilerGenerated;

[Serializable]
public class OverlaySwitchCell : OverlayLabeledButtonCell
{
    protected bool flag_value;
    protected UILabel on_label;
    protected UILabel off_label;

    public OverlaySwitchCell()
    {
    }

    public bool flag
    {
        get { return flag_value; }
        set
        {
            flag_value = value;
            // For example, true gives ON alpha 1 and OFF alpha 0.5, and false gives the reverse.
            if (flag_value)
            {
                on_label.alpha = 1f;
                off_label.alpha = 0.5f;
            }
            else
            {
                on_label.alpha = 0.5f;
                off_label.alpha = 1f;
            }
        }
    }

    public override void Awake()
    {
        base.Awake();
        // The ON and OFF children must be found before Flag below, because the flag setter writes
        // to both labels.
        on_label = GetChild("ON").GetComponent<UILabel>();
        off_label = GetChild("OFF").GetComponent<UILabel>();
        Color(10079283);
        LabelColor(15658734);
        Flag(flag);
    }

    public OverlaySwitchCell Color(uint c)
    {
        color = c;
        return this;
    }

    public OverlaySwitchCell LabelColor(uint c)
    {
        labelColor = c;
        return this;
    }

    public OverlaySwitchCell LabelText(string t)
    {
        labelText = t;
        return this;
    }

    public OverlaySwitchCell Flag(bool f)
    {
        flag = f;
        return this;
    }

    public OverlaySwitchCell ClickHandler(CellClickHandler f)
    {
        clickHandler = f;
        return this;
    }
}
