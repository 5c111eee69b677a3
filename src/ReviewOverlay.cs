/// <summary>
/// Asks the player to rate the app and offers three choices. Rate and No thanks both mark the
/// review request complete through Player.CompleteRequestReview, and Rate also opens the store
/// page. Later only closes, leaving the request incomplete.
/// </summary>
[System.Serializable]
public class ReviewOverlay : OverlayBase
{
    public ReviewOverlay()
    {
    }

    public override void Prepare()
    {
        @add(make_text(I18NModule.Localize("If you enjoy playing MUJO, would you please rate it?")));
        @add(make_button().LabelText(I18NModule.Localize("Rate")).ClickHandler(CompilerGenerated.CellClickHandlerAdapter.Adapt(new CompilerGenerated.VoidCallback(rate_click_handler))));
        @add(make_button().LabelText(I18NModule.Localize("Later")).ClickHandler(CompilerGenerated.CellClickHandlerAdapter.Adapt(new CompilerGenerated.VoidCallback(later_click_handler))));
        footer(make_close().LabelText(I18NModule.Localize("No thanks")).ClickHandler(CompilerGenerated.CellClickHandlerAdapter.Adapt(new CompilerGenerated.VoidCallback(cancel_click_handler))));
    }

    public void rate_click_handler()
    {
        Player.CompleteRequestReview();
        // The store address goes through Localize, like the other texts, before OpenURL.
        UnityEngine.Application.OpenURL(I18NModule.Localize("https://play.google.com/store/apps/details?id=com.example.mujo"));
        Close();
    }

    public void later_click_handler()
    {
        // Closes without recording anything.
        Close();
    }

    public void cancel_click_handler()
    {
        Player.CompleteRequestReview();
        Close();
    }
}
