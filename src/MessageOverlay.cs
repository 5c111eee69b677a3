/*
 * A single-message dialog with one close button. As in ConfirmOverlay, the setters store their
 * values and update the cells only once Prepare has built them.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class MessageOverlay : OverlayBase {
	protected string message_value = null;
	protected OverlayTextCell message_cell = null;
	protected string close_label_text = null;
	protected OverlayButtonCell close_cell = null;
	
	public MessageOverlay() {
	}

	public string message {
		get {
			return message_value;
		}
		set {
			message_value = value;
			if (message_cell != null) {
				message_cell.Text(value);
			}
		}
	}

	public string closeLabelText {
		get {
			return close_label_text;
		}
		set {
			close_label_text = value;
			if (close_cell != null) {
				close_cell.LabelText(value);
			}
		}
	}

	public override void Initialize() {
		Message("Message");
		CloseLabelText(I18NModule.Localize(
			"Close"
		));
	}

	/// <summary>
	/// The text goes into the body and the button into the footer.
	/// </summary>
	public override void Prepare() {
		@add(message_cell = make_text(
			message
		));
		footer(close_cell = make_close().
			LabelText(close_label_text)
		);
	}

	public MessageOverlay Message(string m) {
		message = m;
		return this;
	}
	
	public MessageOverlay CloseLabelText(string s) {
		closeLabelText = s;
		return this;
	}
	
	/// <summary>
	/// The overlay argument of closeHandler is dropped, so f only learns that the overlay closed;
	/// this replaces any earlier handler.
	/// </summary>
	public MessageOverlay CloseHandler(CompilerGenerated.VoidCallback f) {
		closeHandler = new CompilerGenerated.OverlayCloseHandler(delegate {
			f();
		});
		return this;
	}
}
