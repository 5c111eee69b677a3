/// <summary>
/// A labeled cell that behaves as a button. Start routes the ColorButton's click to click_handler,
/// which passes this cell to the assignable clickHandler. Both start-up and color changes re-sync
/// the button's widget color.
/// </summary>
[System.Serializable]
public class OverlayLabeledButtonCell : OverlayLabeledCell
{
    public CompilerGenerated.CellClickHandler clickHandler;

    public OverlayLabeledButtonCell()
    {
    }

    public string SoundEffect
    {
        get
        {
            return as_button().SoundEffect;
        }
        set
        {
            as_button().SoundEffect = value;
        }
    }

    public override void Start()
    {
        base.Start();
        // Each call re-fetches the button through as_button, so this cell's GameObject must carry
        // a ColorButton.
        as_button().clickHandler = new CompilerGenerated.VoidCallback(click_handler);
        as_button().AdjustWidgetColor();
    }

    public override void color_was_changed()
    {
        as_button().AdjustWidgetColor();
    }

    public ColorButton as_button()
    {
        // The as cast yields null when the button is not a ColorButton, and every caller here
        // dereferences the result.
        return MenuMonoBehaviour.AsButton(this.gameObject) as ColorButton;
    }

    public virtual void click_handler()
    {
        // When no handler is assigned, the click is ignored.
        if (clickHandler != null)
        {
            clickHandler.Invoke(this);
        }
    }
}
