/*
 * Shows one tap-to-resume button and switches to the slow frame rate half a second later; resuming
 * cancels that pending switch, restores the default rate and closes.
 */
using CompilerGenerated;
using UnityEngine;

using Boo.Lang;
using System;

[Serializable]
public class PauseOverlay : OverlayBase
{
	public override void Prepare()
	{
		this.add(
			this.make_button()
				.LabelText(I18NModule.Localize("Tap to resume"))
				.ClickHandler(CellClickHandlerAdapter.Adapt(new VoidCallback(resume_click_handler)))
		);
		Invoke("slow_frame_rate", 0.5f);
	}

	public void resume_click_handler()
	{
		CancelInvoke();
		fast_frame_rate();
		this.Close();
	}

	public void slow_frame_rate()
	{
		App.SetFrameRate("slow");
	}

	public void fast_frame_rate()
	{
		App.SetFrameRate("default");
	}
}
