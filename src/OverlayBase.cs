using UnityEngine;
using Boo.Lang;

/// <summary>
/// Base for the list overlays: header rows fixed at the top, footer rows fixed at the bottom and
/// the rows between them scrolling. Each line is 128 units high, and the screen is 1136 high.
/// </summary>
[System.Serializable]
public class OverlayBase : MenuMonoBehaviour {
	public CompilerGenerated.OverlayCloseHandler closeRequestedHandler = null;
	public CompilerGenerated.OverlayCloseHandler closeHandler = null;

	protected List<OverlayCell> header_cells = new List<OverlayCell>();
	protected List<OverlayCell> cells = new List<OverlayCell>();
	protected List<OverlayCell> footer_cells = new List<OverlayCell>();
	protected List<CompilerGenerated.VoidCallback> close_callbacks = null;
	protected float scroll_amount = 0;
	protected float scroll_velocity = 0;
	protected float drag_total = 0;
	protected bool is_dragging = false;

	public OverlayBase() {
	}

	/// <summary>
	/// Pixels the scrolling rows are moved up. Setting it moves nothing until layout.
	/// </summary>
	public float scrollAmount {
		get {
			return scroll_amount;
		}
		set {
			scroll_amount = value;
		}
	}

	public virtual void Prepare() {
	}

	/// <summary>
	/// Only asks the owner to close. The actual dismissal and Closed come from the layer.
	/// </summary>
	public virtual void Close() {
		if (closeRequestedHandler != null) {
			closeRequestedHandler(this);
		}
	}

	public virtual void ok_click_handler() {
		Close();
	}

	public virtual void cancel_click_handler() {
		Close();
	}

	/// <summary>
	/// Callbacks run in the order they were added, before closeHandler.
	/// </summary>
	public void call_when_closed(CompilerGenerated.VoidCallback f) {
		if (close_callbacks == null) {
			close_callbacks = new List<CompilerGenerated.VoidCallback>();
		}
		close_callbacks.Add(f);
	}

	public void Closed() {
		if (close_callbacks != null) {
			foreach (var f in close_callbacks) {
				f();
			}
		}
		if (closeHandler != null) {
			closeHandler(this);
		}
	}

	/*

	cells

	*/
	public void add(OverlayCell cell) {
		attach(cell);
		// Only the scrolling rows follow a drag.
		cell.pressHandler = new CompilerGenerated.BoolHandler(cell_press_handler);
		cell.dragHandler = new CompilerGenerated.VoidCallback(cell_drag_handler);
		cells.Add(cell);
	}

	public void header(OverlayCell cell) {
		attach(cell);
		header_cells.Add(cell);
	}

	public void footer(OverlayCell cell) {
		attach(cell);
		footer_cells.Add(cell);
	}

	public void attach(OverlayCell cell) {
		var o = cell.gameObject;
		o.transform.parent = transform;
		o.transform.localPosition = Vector3.zero;
		o.transform.localScale = Vector3.one;
		AdjustDepth(o, GetComponent<UIWidget>().depth);
	}

	public OverlayTextCell make_text(string text) {
		return make<OverlayTextCell>().Text(text);
	}

	public OverlayLabelCell make_label(string text) {
		return make<OverlayLabelCell>().LabelText(text);
	}

	public OverlayButtonCell make_button() {
		return make<OverlayButtonCell>();
	}

	/// <summary>
	/// Without a ClickHandler of its own, OK runs ok_click_handler and the close button
	/// cancel_click_handler, both of which close.
	/// </summary>
	public OverlayButtonCell make_ok() {
		return make_button().LabelText(I18NModule.Localize(
			"OK"
		)).ClickHandler(delegate {
			ok_click_handler();
		});
	}

	public OverlayButtonCell make_close() {
		return make_button().Color(0x333333).LabelColor(0xEEEEEE).LabelText(I18NModule.Localize(
			"Close"
		)).SE(
			"menu_cansel"
		).ClickHandler(delegate {
			cancel_click_handler();
		});
	}

	/// <summary>
	/// A new cell from the prefab named after T or, failing that, after its nearest base type.
	/// </summary>
	public T make<T>() where T : OverlayCell {
		return component_of<T>((GameObject)Instantiate(prefab_for(typeof(T), "cell")));
	}

	/// <summary>
	/// Removes every row and builds them again through Prepare.
	/// </summary>
	public void Reload(bool animated) {
		foreach (var cell in all_cells()) {
			Destroy(cell.gameObject);
		}
		header_cells.Clear();
		cells.Clear();
		footer_cells.Clear();
		Prepare();
		Show(animated);
	}

	/*

	layout

	*/
	public float lines_of(List<OverlayCell> list) {
		float lines = 0;
		foreach (var cell in list) {
			lines += cell.cellHeight;
		}
		return lines;
	}

	/// <summary>
	/// The furthest the rows can scroll: what does not fit between header and footer.
	/// </summary>
	public float max_scroll_amount() {
		float visible = 1136.0f - (lines_of(header_cells) + lines_of(footer_cells)) * 128.0f;
		return Mathf.Max(0, lines_of(cells) * 128.0f - visible);
	}

	/// <summary>
	/// Places every row. Headers stack down from the top edge (568), the rows follow them moved up
	/// by scrollAmount, and footers stack up from the bottom edge (-568).
	/// </summary>
	public void layout(bool animated) {
		float line = 0;
		foreach (var cell in header_cells) {
			place(cell, 568.0f - (line + cell.cellHeight / 2) * 128.0f, animated);
			line += cell.cellHeight;
		}
		foreach (var cell in cells) {
			place(cell, 568.0f - (line + cell.cellHeight / 2) * 128.0f + scroll_amount, animated);
			line += cell.cellHeight;
		}
		line = 0;
		foreach (var cell in footer_cells) {
			place(cell, -568.0f + (line + cell.cellHeight / 2) * 128.0f, animated);
			line += cell.cellHeight;
		}
	}

	public void place(OverlayCell cell, float y, bool animated) {
		Animate(EaseOutCubic(TweenY(cell.gameObject, 0.3f, y)), animated);
	}

	public List<OverlayCell> all_cells() {
		var all = new List<OverlayCell>();
		foreach (var list in new List<OverlayCell>[] { header_cells, cells, footer_cells }) {
			foreach (var cell in list) {
				all.Add(cell);
			}
		}
		return all;
	}

	/// <summary>
	/// The rows rise from a screen below their places, one after another.
	/// </summary>
	public void Show(bool animated) {
		layout(false);
		float delay = 0;
		foreach (var cell in all_cells()) {
			var o = cell.gameObject;
			float y = o.transform.localPosition.y;
			Animate(EaseOutCubic(Delay(FromY(TweenY(o, 0.3f, y), y - 1136.0f), delay)), animated);
			delay += 0.03f;
		}
	}

	/// <summary>
	/// The rows drop out of the screen with their touch off; done runs when the last has left.
	/// A glide stops, so no layout restarts their tweens.
	/// </summary>
	public void Hide(bool animated, CompilerGenerated.VoidCallback done) {
		scroll_velocity = 0;
		var all = all_cells();
		if (all.Count == 0) {
			done();
			return;
		}
		float delay = 0;
		int n = 0;
		foreach (var cell in all) {
			var o = cell.gameObject;
			set_touch_enabled(cell, false);
			var t = EaseInExpo(Delay(TweenY(o, 0.3f, o.transform.localPosition.y - 1136.0f), delay));
			if (++n == all.Count) {
				AnimateAndThen(t, animated, done);
			}
			else {
				Animate(t, animated);
			}
			delay += 0.02f;
		}
	}

	/// <summary>
	/// Every row but cell fades back, and no row takes touches until EndHighlight.
	/// </summary>
	public void StartHighlight(OverlayCell cell, bool animated) {
		foreach (var c in all_cells()) {
			set_touch_enabled(c, false);
			if (c != cell) {
				Animate(EaseOutSine(TweenA(c.gameObject, 0.2f, 0.3f)), animated);
			}
		}
	}

	public void EndHighlight(bool animated) {
		foreach (var c in all_cells()) {
			set_touch_enabled(c, true);
			Animate(EaseOutSine(TweenA(c.gameObject, 0.2f, 1)), animated);
		}
	}

	public void set_touch_enabled(OverlayCell cell, bool enabled) {
		var button = AsButton(cell.gameObject);
		if (button != null) {
			button.touchEnabled = enabled;
		}
	}

	/*

	scrolling

	*/
	public void cell_press_handler(bool pressed) {
		is_dragging = pressed;
		if (pressed) {
			drag_total = 0;
			scroll_velocity = 0;
		}
	}

	/// <summary>
	/// The rows follow the finger, never past either end.
	/// </summary>
	public void cell_drag_handler() {
		float total = UICamera.currentTouch.totalDelta.y;
		scroll_velocity = total - drag_total;
		drag_total = total;
		scroll_by(scroll_velocity);
	}

	public void scroll_by(float amount) {
		scroll_amount = Mathf.Clamp(scroll_amount + amount, 0, max_scroll_amount());
		layout(false);
	}

	/// <summary>
	/// After a release the rows glide on, slowing by a tenth each frame.
	/// </summary>
	public override void Update() {
		if (!is_dragging && scroll_velocity != 0) {
			scroll_velocity *= 0.9f;
			if (Mathf.Abs(scroll_velocity) < 0.5f) {
				scroll_velocity = 0;
			}
			scroll_by(scroll_velocity);
		}
	}
}
