/// <summary>
/// Tells the player how much lightning an action needs compared with what they have, and offers a
/// Buy button that starts the Android payment SDK. The required amount comes from the lightning
/// field, set through the chaining Lightning method before Prepare builds the text.
/// </summary>
[System.Serializable]
public class LightningRequiredOverlay : OverlayBase
{
    /// <summary>
    /// The required amount. It stays 0 unless Lightning is called, in which case the text reads
    /// Need:0.
    /// </summary>
    public int lightning;

    public LightningRequiredOverlay()
    {
    }

    public override void Prepare()
    {
        // Both values are formatted with thousands grouping; for example, 1500 held against 2000
        // needed reads Have:1,500 and Need:2,000.
        @add(make_text(I18NModule.Localize("Lightning Required!\n\nHave:%0\nNeed:%1", new object[] 
		{
			Boo.Lang.Runtime.RuntimeServices.op_Modulus("{0:#,0}", (System.Collections.IEnumerable)new int[]
			{
				Player.totalLightning
			}), 
			Boo.Lang.Runtime.RuntimeServices.op_Modulus("{0:#,0}", (System.Collections.IEnumerable)new int[]
			{
				lightning
			})
		})));
        @add(make_button().LabelText(I18NModule.Localize("Buy")).ClickHandler(CompilerGenerated.CellClickHandlerAdapter.Adapt(new CompilerGenerated.VoidCallback(charge_click_handler))));
        footer(make_close());
    }

    public void charge_click_handler()
    {
        // Hands off to the Android side by method name and closes at once, without waiting for any
        // payment result.
        Player.callAndroid("startPaySDK", "start pay sdk");
        Close();
    }

    public LightningRequiredOverlay Lightning(int l)
    {
        lightning = l;
        return this;
    }

    public void stat_click_handler()
    {
        Player.callAndroid("startStatisticsSDK", "start statistics sdk");
        Close();
    }
}
