/*
 * Runs one replaceable action on each call of action(), counting its calls and the time since it
 * began, and keeps captions on the screen keyed by line number. An action can hand over by calling
 * update_action from inside itself; the serial then stops action() from counting that call, so the
 * new action still sees isFirst on its own first run.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BaconActor : BaconMonoBehaviour {
	public int actionCounter;
	public float actionTimer;
	protected CompilerGenerated.VoidCallback current_action;
	// Bumped by update_action, so action() can tell that the running action handed over.
	protected int action_serial;
	protected Dictionary<int, BaconText> screen_texts = new Dictionary<int, BaconText>();

	[System.NonSerialized]
	protected static int SCREEN_TEXT_LINE_HEIGHT = 48;

	public bool isFirst {
		get {
			return actionCounter == 0;
		}
	}

	public void update_action(CompilerGenerated.VoidCallback f) {
		current_action = f;
		actionCounter = 0;
		actionTimer = 0;
		action_serial++;
	}

	public void action() {
		if (current_action == null) {
			return;
		}
		int serial = action_serial;
		current_action();
		// A new action starts its count from its own first call.
		if (serial == action_serial) {
			actionCounter++;
			actionTimer += dt;
		}
	}

	public void set_screen_text(string text, int line) {
		BaconText t;
		if (!screen_texts.TryGetValue(line, out t) || !t) {
			t = BaconText.Create(text);
			t.name = "ScreenText" + line;
			t.SetPosition((int)Bacon.center.x, (int)Bacon.center.y + line * SCREEN_TEXT_LINE_HEIGHT, 0);
			t.anchor = TextAnchor.MiddleCenter;
			screen_texts[line] = t;
		}
		t.text = text;
	}

	public void DestroyScreenText() {
		foreach (BaconText t in screen_texts.Values) {
			if (t) {
				Destroy(t.gameObject);
			}
		}
		screen_texts.Clear();
	}
}
