/// <summary>
/// Shows the player's current tap points, with buttons to open the offers or reload the point
/// screen. Prepare builds the text and the buttons. Both handlers close the overlay, and the reload
/// handler then loads the FetchPointBack scene.
/// </summary>
[System.Serializable]
public class FetchPointBackOverlay : OverlayBase
{
    public FetchPointBackOverlay()
    {
    }

    public override void Prepare()
    {
        // The %0 slot receives SaveData.tapPoints with thousands grouping, so 12345 shows as
        // 12,345.
        @add(make_text(I18NModule.Localize("You can get 1 lightning per 20pt.\nCurrent: %0pt", new object[] 
		{
			Boo.Lang.Runtime.RuntimeServices.op_Modulus("{0:#,0}", (System.Collections.IEnumerable)new long[]
			{
				SaveData.tapPoints
			})
		})));
        @add(make_ok().LabelText(I18NModule.Localize("Get Points")).ClickHandler(CompilerGenerated.CellClickHandlerAdapter.Adapt(new CompilerGenerated.VoidCallback(get_click_handler))));
        @add(make_ok().LabelText(I18NModule.Localize("Reload Points")).ClickHandler(CompilerGenerated.CellClickHandlerAdapter.Adapt(new CompilerGenerated.VoidCallback(reload_click_handler))));
        footer(make_close());
    }

    public void get_click_handler()
    {
        // Opens the offers through TapjoyPlugin, then closes this overlay.
        TapjoyPlugin.ShowOffers();
        Close();
    }

    public void reload_click_handler()
    {
        Close();
        // The overlay is closed before the scene load replaces the current scene.
        UnityEngine.Application.LoadLevel("FetchPointBack");
    }
}
