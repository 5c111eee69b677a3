using CompilerGenerated;

/// <summary>
/// The Extra menu: the journey map, the music switch and the credits.
/// </summary>
[System.Serializable]
public class ExtraOverlay : OverlayBase {
	protected OverlaySwitchCell bgm_cell;

	public override void Prepare() {
		header(make_label(I18NModule.Localize("EXTRA")));
		add(make_button().LabelText(I18NModule.Localize("JOURNEY")).ClickHandler(CellClickHandlerAdapter.Adapt(journey_click_handler)));
		// The switch shows ON while the music plays, i.e. while it is not muted.
		add(bgm_cell = make<OverlaySwitchCell>().LabelText(I18NModule.Localize("BGM")).Flag(!BgmEffector.isMute).ClickHandler(bgm_click_handler));
		add(make_button().LabelText(I18NModule.Localize("Credits")).ClickHandler(CellClickHandlerAdapter.Adapt(credits_click_handler)));
		footer(make_close());
	}

	public void journey_click_handler() {
		PresentOverlay<StageSelectOverlay>();
	}

	public void bgm_click_handler(OverlayLabeledButtonCell c) {
		BgmEffector.isMute = !BgmEffector.isMute;
		bgm_cell.Flag(!BgmEffector.isMute);
	}

	public void credits_click_handler() {
		PresentOverlay<CreditsOverlay>();
	}
}
