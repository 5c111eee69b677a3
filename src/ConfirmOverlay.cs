/*
 * A yes/no dialog. Initialize sets a default message and localized OK/Cancel labels, Prepare
 * builds a text cell and two buttons from the current values, and each button reports its answer
 * through confirmHandler. The fluent setters can be chained before or after Prepare, because each
 * property also updates its cell once that cell exists.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ConfirmOverlay : OverlayBase {
	public CompilerGenerated.ConfirmResultHandler confirmHandler = null;

	protected string message_value = null;
	protected OverlayTextCell message_cell = null;
	protected string positive_label_text = null;
	protected string negative_label_text = null;
	protected OverlayButtonCell ok_cell = null;
	protected OverlayButtonCell cancel_cell = null;

	public ConfirmOverlay() {
	}

	public string message {
		get {
			return message_value;
		}
		// Before Prepare, message_cell is null, so only the stored value changes, and Prepare
		// picks it up when it builds the cell.
		set {
			message_value = value;
			if (message_cell != null) {
				message_cell.Text(value);
			}
		}
	}

	public string positiveLabelText {
		get {
			return positive_label_text;
		}
		set {
			positive_label_text = value;
			if (ok_cell != null) {
				ok_cell.LabelText(value);
			}
		}
	}

	public string negativeLabelText {
		get {
			return negative_label_text;
		}
		set {
			negative_label_text = value;
			if (cancel_cell != null) {
				cancel_cell.LabelText(value);
			}
		}
	}

	public override void Initialize() {
		Message("Confirm");
		PositiveLabelText(I18NModule.Localize(
			"OK"
		));
		NegativeLabelText(I18NModule.Localize(
			"Cancel"
		));
	}

	public override void Prepare() {
		@add(message_cell = make_text(
			message
		));
		@add(ok_cell = make_ok().
			LabelText(positiveLabelText).
			ClickHandler(delegate {
				ok_click_handler();
			})
		);
		@add(cancel_cell = make_close().
			LabelText(negativeLabelText).
			ClickHandler(delegate {
				cancel_click_handler();
			})
		);
	}
	
	/// <summary>
	/// Only reports true to the handler; this method itself dismisses nothing, and it does nothing
	/// when no handler is set.
	/// </summary>
	public override void ok_click_handler() {
		if (confirmHandler != null) {
			confirmHandler(this, true);
		}
	}
	
	public override void cancel_click_handler() {
		if (confirmHandler != null) {
			confirmHandler(this, false);
		}
	}

	public ConfirmOverlay Message(string m) {
		message = m;
		return this;
	}

	public ConfirmOverlay PositiveLabelText(string s) {
		positiveLabelText = s;
		return this;
	}
	
	public ConfirmOverlay NegativeLabelText(string s) {
		negativeLabelText = s;
		return this;
	}

	public ConfirmOverlay ConfirmHandler(CompilerGenerated.ConfirmResultHandler f) {
		confirmHandler = f;
		return this;
	}

	/// <summary>
	/// Reads ok_cell, which Prepare creates, so this is meant to be called after the buttons are
	/// built.
	/// </summary>
	public ConfirmOverlay PositiveIsDanger() {
		ok_cell.Color(0xE2574C).LabelColor(0x032F55);
		return this;
	}
}
