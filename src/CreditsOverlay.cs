/*
 * Builds the credits screen. Prepare adds one button per credit line with localized text and gives
 * six of them a click handler that opens a related web page. A close button goes in the footer.
 * The handlers are the parameterless public methods below, bridged to CellClickHandler through
 * CellClickHandlerAdapter.
 */
using System;
using CompilerGenerated;
using UnityEngine;

[Serializable]
public class CreditsOverlay : OverlayBase
{
    public CreditsOverlay()
    {
    }

    public override void Prepare()
    {
        // Each label holds a role and a credited name separated by a newline, and passes through
        // localization before it is shown.
        add(make_button().LabelText(I18NModule.Localize("Design\nAlex Morgan"))
            .ClickHandler(CellClickHandlerAdapter.Adapt(new VoidCallback(jun_evtenor))));
        add(
            make_button().LabelText(I18NModule.Localize("Game Design\nSam Rivera"))
                .ClickHandler(CellClickHandlerAdapter.Adapt(new VoidCallback(quameren_zalbelix))));
        add(
            make_button().LabelText(I18NModule.Localize("Main Programming\nChris Baker"))
                .ClickHandler(CellClickHandlerAdapter.Adapt(new VoidCallback(dan_lanvobex))));
        add(make_button().LabelText(I18NModule.Localize("UI Programming / Animation\nPat Lindholm"))
            .ClickHandler(CellClickHandlerAdapter.Adapt(new VoidCallback(zenlania_zalbelix))));
        add(make_button().LabelText(I18NModule.Localize("Character Artwork\nNorth Pine Works"))
            .ClickHandler(CellClickHandlerAdapter.Adapt(new VoidCallback(hey_studio))));
        // This button and the last two get no ClickHandler here.
        add(make_button().LabelText(I18NModule.Localize("Sound Design\nRobin Hale")));
        add(make_button().LabelText(I18NModule.Localize("Programming Assistance\nJamie Ortiz"))
            .ClickHandler(CellClickHandlerAdapter.Adapt(new VoidCallback(syrator_pelnobex))));
        add(make_button().LabelText(I18NModule.Localize("Management\nTaylor Quinn")));
        add(make_button().LabelText(I18NModule.Localize("Developed by\nBlue Meadow Studio")));
        // The close button is placed with footer rather than add, so it is kept apart from the
        // credit buttons.
        footer(make_close());
    }

    /// <summary>
    /// Each of these handlers hands one fixed web address to Application.OpenURL and is wired to
    /// exactly one button in Prepare.
    /// </summary>
    public void jun_evtenor()
    {
        Application.OpenURL("https://alex-morgan.example/");
    }

    public void quameren_zalbelix()
    {
        Application.OpenURL("https://sam-rivera.example/");
    }

    public void dan_lanvobex()
    {
        Application.OpenURL("https://chris-baker.example/");
    }

    public void zenlania_zalbelix()
    {
        Application.OpenURL("http://pat-lindholm.example");
    }

    public void syrator_pelnobex()
    {
        Application.OpenURL("http://jamie-ortiz.example/about");
    }

    public void hey_studio()
    {
        Application.OpenURL("http://north-pine-works.example/");
    }
}
