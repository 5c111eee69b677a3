/*
 * Base for overlays stacked by PuzzleOverlayLayer. It loads cell prefabs, slides cells into
 * numbered rows, and animates a title and title line in and out. It never removes itself: Close
 * only asks closeRequestedHandler, then the layer hides it and calls Closed after the fade. Closed
 * runs the callbacks from call_when_closed and then closeHandler. backgroundHandler asks the layer
 * to fade the background in, right away or after backgroundDelay.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class PuzzleOverlayBase : MenuMonoBehaviour {
	public CompilerGenerated.PuzzleOverlayCloseHandler backgroundHandler = null;
	public CompilerGenerated.PuzzleOverlayCloseHandler closeRequestedHandler = null;
	public CompilerGenerated.PuzzleOverlayCloseHandler closeHandler = null;

	protected GameObject title = null;
	protected GameObject title_line = null;
	protected OverlayButtonCell close_cell = null;
	protected List<CompilerGenerated.VoidCallback> close_callbacks = null;
	
	public PuzzleOverlayBase() {
	}

	public override void Awake() {
		title = GetChild("Title");
		title_line = GetChild("TitleLine");
	}

	public override void Initialize() {
	}
	
	public virtual void Prepare() {
	}

	public void close_cell_click_handler() {
		Close();
	}

	public void Show(bool animated) {
		show_builtins(animated);
		show_children(animated);

		// Unity's Invoke calls the method by name after the delay; unanimated shows skip the wait.
		if (animated && backgroundDelay > 0) {
			Invoke("request_background", backgroundDelay);
		}
		else {
			request_background();
		}
	}

	public void request_background() {
		if (backgroundHandler != null) {
			backgroundHandler(this);
		}
	}
	
	public void Hide(bool animated) {
		hide_builtins(animated);
		hide_children(animated);
	}

	public virtual float titleDelay {
		get {
			return 0.1f;
		}
	}
	
	public virtual float backgroundDelay {
		get {
			return 0.0f;
		}
	}

	/// <summary>
	/// The title fades in after titleDelay, and the line grows its X scale from 0 to 1, starting
	/// 0.01 later.
	/// </summary>
	public virtual void show_builtins(bool animated) {
		if (title != null) {
			Animate(EaseOutSine(Delay(FromA(TweenA(title, 0.4f, 1), 0), titleDelay)), animated);
		}
		if (title_line != null) {
			Animate(EaseOutCubic(Delay(FromSX(TweenSX(title_line, 0.5f, 1), 0), titleDelay + 0.01f)), animated);
		}
	}
	
	public virtual void show_children(bool animated) {
	}
	
	public virtual void hide_builtins(bool animated) {
		if (title != null) {
			Animate(EaseOutSine(FromA(TweenA(title, 0.3f, 0), 1)), animated);
		}
		if (title_line != null) {
			Animate(Delay(EaseOutSine(FromA(TweenA(title_line, 0.3f, 0), 1)), 0.02f), animated);
		}
	}
	
	public virtual void hide_children(bool animated) {
	}

	/// <summary>
	/// Walks from T up through its base types, looking for a prefab under menu/prefab named after
	/// each type, so a subclass without its own prefab reuses its nearest ancestor's. If none is
	/// found by the time the type runs out, it throws. The component is added when the prefab lacks
	/// it.
	/// </summary>
	public T make<T>() where T : OverlayCell {
		var type = typeof(T);
		GameObject proto = null;
		while (proto == null) {
			if (type == null) {
				throw new System.Exception("Prefab for cell '" + typeof(T).Name + "' not found");
			}
			proto = Resources.Load("menu/prefab/" + type.Name) as GameObject;
			type = type.BaseType;
		}

		var o = (GameObject)Instantiate(proto);
		var cell = o.GetComponent<T>();
		if (cell == null) {
			cell = o.AddComponent<T>();
		}
		if (cell == null) {
			throw new System.Exception("Component of cell '(" + typeof(T) + ")' couldn't be added!");
		}
		return cell;
	}

	public OverlayCell show(OverlayCell cell, float line, bool animated, float delay) {
		float y = -504.0f + 128.0f * line;
		var o = cell.gameObject;
		o.transform.parent = transform;
		o.transform.localPosition = new Vector3(0, y - 568.0f, 0);
		o.transform.localScale = Vector3.one;
		AdjustDepth(o, GetComponent<UIWidget>().depth);

		Animate(
			EaseOutCubic(
				Delay(
					TweenY(o, 0.3f, y),
					delay
				)
			),
			animated
		);
		return cell;
	}

	public OverlayButtonCell show_button_at(float line, bool animated, float delay) {
		return (OverlayButtonCell)show(make<OverlayButtonCell>(), line, animated, delay);
	}
	
	/// <summary>
	/// Touch is turned off first so a leaving button can't be clicked; the cell then drops 568
	/// below its current y. Nothing is destroyed here.
	/// </summary>
	public void hide(OverlayCell cell, bool animated, float delay) {
		var o = cell.gameObject;
		var button = AsButton(o);
		if (button != null) {
			button.touchEnabled = false;
		}
		Animate(
			EaseInExpo(
				Delay(
					TweenY(
						o,
						0.3f,
						o.transform.localPosition.y - 568.0f
					),
					delay
				)
			),
			animated
		);
	}
	
	public void hide_button(OverlayButtonCell button, bool animated, float delay) {
		hide(button, animated, delay);
	}

	public OverlayButtonCell show_close(bool animated, float delay) {
		close_cell = show_button_at(0, animated, delay);
		close_cell.Color(0x333333).LabelColor(0xEEEEEE).LabelText(I18NModule.Localize(
			"Close"
		)).SE(
			"menu_cansel"
		).ClickHandler(delegate {
			close_cell_click_handler();
		});
		return close_cell;
	}
	
	public void hide_close(bool animated, float delay) {
		if (close_cell != null) {
			hide_button(close_cell, animated, delay);
		}
	}

	/// <summary>
	/// Callbacks are collected in order, and all of them run in Closed before closeHandler.
	/// </summary>
	public void call_when_closed(ICallable f) {
		if (close_callbacks == null) {
			close_callbacks = new List<CompilerGenerated.VoidCallback>();
		}
		close_callbacks.Add((CompilerGenerated.VoidCallback)(object)f);
	}

	public virtual void Close() {
		if (closeRequestedHandler != null) {
			closeRequestedHandler(this);
		}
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
}
