using UnityEngine;

/// <summary>
/// The UP button: a tap asks the board to push a new row up. Blink draws the eye to it when the
/// board wants the player to use it.
/// </summary>
[System.Serializable]
public class BottomUp : MenuMonoBehaviour {
	public void Start() {
		AsButton(gameObject).clickHandler = click_handler;
	}

	public void click_handler() {
		PuzzleController p = GetPuzzleController();
		if (p != null) {
			p.BottomUp();
		}
	}

	public void Blink() {
		AnimateAndThen(EaseOutSine(FromA(TweenA(gameObject, 0.15f, 0.3f), 1)), true, () => {
			EaseOutSine(TweenA(gameObject, 0.25f, 1));
		});
		EaseOutBack(FromS(TweenS(gameObject, 0.4f, 1), 1.2f));
	}
}
