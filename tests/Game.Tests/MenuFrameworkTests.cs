// The menu framework: overlays on their layers, their rows, the tween helpers and the hints.
public class MenuFrameworkTests
{
	// The few objects of the Menu scene these tests need, set up as its builder would.
	static void Scene()
	{
		// Each test starts on a fresh engine in its own temporary directory, unpaused and with no
		// texts loaded.
		Engine.Reset(Directory.CreateTempSubdirectory("framework").FullName);
		Player.isPausing = false;
		GameEnv.texts = null;
		// The button cell prefab is registered before the overlays that build rows from it;
		// MakeFallsBack removes it again.
		ButtonPrefab("menu/prefab/OverlayButtonCell");
		var layer = new GameObject("OverlayLayer").AddComponent<OverlayLayer>();
		layer.backgroundPrefab = Engine.Prefab("menu/prefab/OverlayBackground");
		layer.overlayPrefab = Engine.Prefab("menu/prefab/Overlay");
		// Overlays made from this prefab carry a UIWidget.
		layer.overlayPrefab.AddComponent<UIWidget>();
		var puzzle = new GameObject("PuzzleOverlayLayer").AddComponent<PuzzleOverlayLayer>();
		puzzle.backgroundPrefab = Engine.Prefab("menu/prefab/PuzzleOverlayBackground");
	}

	// A button row: a sprite that takes touches, its ColorButton and its "Label".
	static void ButtonPrefab(string path)
	{
		var button = Engine.Prefab(path);
		button.AddComponent<UISprite>();
		button.AddComponent<BoxCollider>();
		button.AddComponent<ColorButton>();
		var label = new GameObject("Label");
		label.AddComponent<UILabel>();
		// The row's text is a child named Label, parented under the button.
		label.transform.parent = button.transform;
	}

	[Fact]
	public void MessageShowsItsTextAndCloseRunsItsHandler()
	{
		Scene();
		bool closed = false;
		// CloseHandler returns the overlay, so it chains onto PresentMessage.
		var message = MenuMonoBehaviour.PresentMessage("Stage 3 is locked.").CloseHandler(() => closed = true);
		Engine.Frame();
		Assert.Contains("Stage 3 is locked.", Texts(message));
		ClickRow(message, "Close");
		// The handler has not run right after the click. It runs once the overlay has closed, by
		// frame 40, and the overlay then compares equal to null, as destroyed Unity objects do.
		Assert.False(closed);
		Engine.Frames(40);
		Assert.True(closed);
		Assert.True(message == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ConfirmAnswersTrueForOkAndFalseForCancel()
	{
		Scene();
		var answers = new List<bool>();
		var confirm = MenuMonoBehaviour.PresentConfirm("Go to Stage 2?").ConfirmHandler((o, positive) => answers.Add(positive));
		Engine.Frame();
		// Each click gives one answer, in order: OK gives true and Cancel gives false.
		ClickRow(confirm, "OK");
		ClickRow(confirm, "Cancel");
		Assert.Equal(new[] { true, false }, answers);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PauseSlowsTheFrameRateAfterHalfASecondAndResumeRestoresIt()
	{
		Scene();
		var pause = new GameObject("Pause").AddComponent<Pause>();
		UICamera.Click(pause.gameObject);
		// A second click while paused opens no second overlay.
		UICamera.Click(pause.gameObject);
		var overlay = (PauseOverlay)UnityEngine.Object.FindObjectOfType(typeof(PauseOverlay));
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(PauseOverlay)));
		Assert.True(Player.isPausing);
		// The rate stays at 60 for 25 frames and is 10 by frame 35, about half a second at 60
		// frames a second.
		Engine.Frames(25);
		Assert.Equal(60, Application.targetFrameRate);
		Engine.Frames(10);
		Assert.Equal(10, Application.targetFrameRate);
		// Resume puts the rate back to 60 at once; the overlay goes and the pause ends within the
		// next 40 frames.
		ClickRow(overlay, "Tap to resume");
		Assert.Equal(60, Application.targetFrameRate);
		Engine.Frames(40);
		Assert.True(overlay == null);
		Assert.False(Player.isPausing);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HoldingAHintShowsItsBubbleAndReleasingDismissesIt()
	{
		Scene();
		var camera = new GameObject("UICamera");
		camera.AddComponent<Camera>();
		// The press below needs a UI camera in the scene.
		camera.AddComponent<UICamera>();
		var layer = new GameObject("HintLayer").AddComponent<HintLayer>();
		var hint = new GameObject("Widget").AddComponent<Hint>();
		hint.hint = "Lightning left";
		Engine.Frame();
		UICamera.Press(hint.gameObject, true, new Vector2(320, 568));
		// There is no bubble after 25 frames of holding, and one after 35, with the hint's text in
		// its only label.
		Engine.Frames(25);
		Assert.Equal(0, layer.transform.childCount);
		Engine.Frames(10);
		Assert.Equal(1, layer.transform.childCount);
		Assert.Equal("Lightning left", layer.GetComponentsInChildren<UILabel>().Single().text);
		UICamera.Press(hint.gameObject, false);
		// After release the bubble stays for 20 frames and is gone by 30.
		Engine.Frames(20);
		Assert.Equal(1, layer.transform.childCount);
		Engine.Frames(10);
		Assert.Equal(0, layer.transform.childCount);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ClosingTheTopOverlayLeavesTheOneBelowAndTheLastGivesBackPauseAndTouch()
	{
		Scene();
		var board = new GameObject("PuzzleController").AddComponent<PuzzleController>();
		board.enabled = false;
		var below = MenuMonoBehaviour.PresentMessage("below");
		var top = MenuMonoBehaviour.PresentMessage("top");
		// Presenting an overlay pauses the game and takes touch from the board.
		Assert.True(Player.isPausing);
		Assert.False(board.isTouchEnable);
		Engine.Frame();
		// Closing the top overlay leaves the lower one up, with the game still paused and without
		// touch.
		top.Close();
		Engine.Frames(40);
		Assert.True(top == null);
		Assert.False(below == null);
		Assert.True(Player.isPausing);
		Assert.False(board.isTouchEnable);
		// Dismiss(false) on the layer gives pause and touch back at once; the lower overlay is
		// gone one frame later.
		GameObject.Find("OverlayLayer").GetComponent<OverlayLayer>().Dismiss(false);
		Assert.False(Player.isPausing);
		Assert.True(board.isTouchEnable);
		Engine.Frame();
		Assert.True(below == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnimateWithoutAnimationEndsAtOnce()
	{
		Scene();
		var go = new GameObject("Cell");
		// Passing false applies the end values at once and skips the delay and ease: scale 2 and x
		// 50, not the starting x of -430.
		MenuMonoBehaviour.Animate(MenuMonoBehaviour.EaseOutBack(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenS(go, 1, 2), 1)), false);
		MenuMonoBehaviour.Animate(MenuMonoBehaviour.FromX(MenuMonoBehaviour.TweenX(go, 1, 50), -430), false);
		Assert.Equal(new Vector3(2, 2, 1), go.transform.localScale);
		Assert.Equal(50, go.transform.localPosition.x);
	}

	[Fact]
	public void AnimateAndThenCallsBackAfterItsDelayAndDuration()
	{
		Scene();
		var go = new GameObject("Cell");
		go.AddComponent<UISprite>();
		int calls = 0;
		// The fade runs from 0 to 1 over 0.5 s after a 0.5 s delay, and alpha is set to 0 at once.
		MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(go, 0.5f, 1), 0), 0.5f), true, () => calls++);
		Assert.Equal(0, go.GetComponent<UISprite>().alpha);
		// 45 frames at 60 a second are 0.75 s, a quarter second into the fade, so alpha is near
		// 0.5 and the callback has not run.
		Engine.Frames(45);
		Assert.Equal(0, calls);
		Assert.InRange(go.GetComponent<UISprite>().alpha, 0.4f, 0.6f);
		// By 65 frames the fade is over: the callback has run once and alpha is 1.
		Engine.Frames(20);
		Assert.Equal(1, calls);
		Assert.Equal(1, go.GetComponent<UISprite>().alpha);
	}

	[Fact]
	public void MakeFallsBackToTheBaseTypesPrefab()
	{
		Scene();
		// With the button cell's prefab gone, PresentMessage builds its Close row from the labeled
		// cell's prefab, as the name of the single row shows.
		Resources.Register("menu/prefab/OverlayButtonCell", null);
		ButtonPrefab("menu/prefab/OverlayLabeledButtonCell");
		var message = MenuMonoBehaviour.PresentMessage("x");
		var close = message.GetComponentsInChildren<OverlayButtonCell>().Single();
		Assert.StartsWith("OverlayLabeledButtonCell", close.name);
	}
}
