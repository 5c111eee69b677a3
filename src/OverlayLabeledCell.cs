/*
 * Base for overlay cells with a colored background widget and one text label. The color,
 * labelColor and labelText properties keep their values in fields and push them to the widget or
 * label once Awake has found those components. Start applies all three again, so values set before
 * then still appear.
 */
using System;
using UnityEngine;

[Serializable]
public class OverlayLabeledCell : OverlayCell
{
    protected uint color_value;
    protected uint label_color;
    protected string label_text;
    protected UIWidget widget;
    protected UILabel label;

    public OverlayLabeledCell()
    {
        // Defaults used until a subclass or caller sets color or labelText.
        color_value = 16777215;
        label_text = "Label";
    }

    public uint color
    {
        get { return color_value; }
        set
        {
            color_value = value;
            if (!(widget == null))
            {
                widget.color = MenuMonoBehaviour.RGB(value);
            }

            // Runs on every color assignment, even before Awake while widget is still null. It is
            // an empty hook here for subclasses to override.
            color_was_changed();
        }
    }

    public uint labelColor
    {
        get { return label_color; }
        set
        {
            label_color = value;
            if (!(label == null))
            {
                label.color = MenuMonoBehaviour.RGB(value);
            }
        }
    }

    public string labelText
    {
        get { return label_text; }
        set
        {
            label_text = value;
            if (!(label == null))
            {
                label.text = value;
            }
        }
    }

    public override void Awake()
    {
        widget = this.GetComponent<UIWidget>();
        label = GetChild("Label").GetComponent<UILabel>();
    }

    public override void Start()
    {
        // MenuMonoBehaviour.RGB converts each stored uint into a color for the widget and label.
        widget.color = MenuMonoBehaviour.RGB(color);
        label.color = MenuMonoBehaviour.RGB(labelColor);
        label.text = labelText;
    }

    public virtual void color_was_changed()
    {
    }
}
