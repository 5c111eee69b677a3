// The board (PieceController under the collect tactics) in the Puzzle debug scene, played by
// touches through the piece camera, on the shipped master data and a seeded Random.
public class BoardTests
{
	/// <summary>
	/// Colour indices handed to ChangeColor through Paint.
	/// </summary>
	const int SWORD = 4, EXP = 1;

	/// <summary>
	/// xUnit makes a new instance of the class for each test, so Run runs before every test here.
	/// </summary>
	public BoardTests() { Run(); }

	/// <summary>
	/// Looked up by name on each use, so after the debug menu destroys and rebuilds the controller
	/// these properties find the new one.
	/// </summary>
	static PuzzleController Puzzle { get { return GameObject.Find("PuzzleController").GetComponent<PuzzleController>(); } }

	static PieceController Board { get { return Puzzle.pieceController; } }

	// The Puzzle scene on a stage, run until the board takes touches; then a board with no group.
	static void Start(int stage, bool development = false)
	{
		Player.ResetStage(stage);
		// The two tests that click debug GUI buttons pass true here.
		Debug.isDebugBuild = development;
		Engine.LoadScene("Puzzle");
		Engine.Frame();
		// Settle runs before Checker so that every cell holds a piece when it is repainted.
		Settle();
		Checker();
	}

	// Two colours the bag never draws, in a checker: no piece has a neighbour of its colour.
	static void Checker()
	{
		// (x + y) % 2 flips between side neighbours. (0, 0) gets 7, while (1, 0) and (0, 1) get 8,
		// so no piece shares an edge with one of its own colour.
		for (int y = 0; y < BasicPiece.MAXY; y++)
			for (int x = 0; x < BasicPiece.MAXX; x++)
				At(x, y).ChangeColor(7 + (x + y) % 2);
		// Events raised while the board filled and was repainted are dropped, so each test's
		// Events calls see only what that test did.
		PuzzleEvent.Clear();
	}

	/// <summary>
	/// Fails the test if the board has not become playable within 900 frames.
	/// </summary>
	static void Settle() { Assert.True(Engine.FramesUntil(() => Board.isPlayable, 900)); }

	static Piece At(int x, int y) { return Piece.Find(x, y); }

	static void Paint(int color, params int[] xy)
	{
		// The values are read as x, y pairs: Paint(SWORD, 0, 0, 1, 0) paints (0, 0) and (1, 0).
		for (int i = 0; i < xy.Length; i += 2) At(xy[i], xy[i + 1]).ChangeColor(color);
	}

	static void AssertFull()
	{
		for (int y = 0; y < BasicPiece.MAXY; y++)
			for (int x = 0; x < BasicPiece.MAXX; x++)
				Assert.True(At(x, y), "hole at " + x + "," + y);
		// The count also rules out pieces beyond the grid; the debug test below expects 56.
		Assert.Equal(BasicPiece.MAXX * BasicPiece.MAXY, Piece.FindAll().Length);
	}

	[Fact]
	public void TapBreaksTheConnectedGroupAttacksAndTheBoardRefills()
	{
		Start(1);
		// An L of five swords with an almighty piece in its bend; a sixth sword touches it only at a corner.
		Paint(SWORD, 0, 0, 1, 0, 2, 0, 2, 1, 2, 2, 3, 3);
		Paint(BasicPiece.ALMIGHTY_COLOR_INDEX, 1, 1);
		Piece above = At(0, 1), corner = At(3, 3);
		// A two-frame hold on (0, 0) acts as a tap; the stacking tests hold for 31. The six
		// collected breaks are the five swords of the L plus the almighty piece at (1, 1). The
		// sword at (3, 3) meets (2, 2) only at a corner and is left.
		Hold(0, 0, 2);
		Assert.Equal(6, Events("BrokePiece").Count(h => (string)h["mode"] == "collected"));
		// Stage 1's monster starts at 300 HP, and one attack counted for six pieces takes
		// AttackDamage(6, atk) from it.
		Assert.Equal(300 - GameParam.AttackDamage(6, Player.atk), Player.monster.hp);
		Assert.Single(Events("MonsterDamage"));
		Settle();
		AssertFull();
		// (0, 0) was broken, so the piece above it falls one row into it. Column 3 lost nothing,
		// so the corner sword keeps its place.
		Assert.Same(above, At(0, 0));
		Assert.Same(corner, At(3, 3));
		Assert.Equal(6, Player.pieceCount);
		Assert.Equal(1, Player.monster.totalTurn);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SmallerGroupIsRefusedOrOffersLightningOnceUnlocked()
	{
		Start(1);
		// Two swords are too few to break. The tap raises the tutorial event, breaks nothing and
		// leaves the board playable.
		Paint(SWORD, 0, 0, 1, 0);
		Hold(0, 0, 2);
		Assert.Single(Events("TutorialThreeMatch"));
		Assert.Empty(Events("BrokePiece"));
		Assert.True(Board.isPlayable);

		// Once the lightning stage is reached and one lightning is held, the same small group
		// opens the lightning menu and pauses the game instead.
		Player.maxStage = Player.LIGHTNING_UNLOCK_STAGE;
		Player.AddLightning(1);
		Hold(1, 0, 2);
		Assert.Single(Events("LightningMenu"));
		Assert.True(Player.isPausing);
		// Answering the menu with damage breaks exactly one piece in lightning mode and spends the
		// only lightning.
		PuzzleEvent.ShotLightning("damage");
		Engine.Frames(60);
		Assert.Single(Events("BrokePiece"), h => (string)h["mode"] == "lightning");
		Assert.Equal(0, Player.totalLightning);
		Settle();
		AssertFull();
	}

	// An overlay (a level-up) takes the board's touch as the lightning menu answers: the shot waits for it.
	[Fact]
	public void ALightningShotPendingWhileAnOverlayHoldsTheTouchLandsAfterIt()
	{
		Start(1);
		Player.maxStage = Player.LIGHTNING_UNLOCK_STAGE;
		Player.AddLightning(1);
		Paint(SWORD, 0, 0);
		Hold(0, 0, 2);
		Assert.Single(Events("LightningMenu"));
		// Touch is taken from the board for five frames while the answer arrives. The checks after
		// the next 60 frames show the shot still lands once, without errors, after touch is given
		// back.
		Puzzle.isTouchEnable = false;
		PuzzleEvent.ShotLightning("damage");
		Engine.Frames(5);
		Puzzle.isTouchEnable = true;
		Engine.Frames(60);
		Assert.Empty(Engine.Errors);
		Assert.Single(Events("BrokePiece"), h => (string)h["mode"] == "lightning");
		Assert.Equal(0, Player.totalLightning);
	}

	[Fact]
	public void HoldPreviewsLinksThenStacksAndStacksMerge()
	{
		Start(1);
		Paint(SWORD, 0, 0, 1, 0, 2, 0);
		Piece left = At(0, 0);
		// 0.3 s: the others preview, and the release only links the group.
		Vector3 p = ScreenOf(1, 0);
		// p is the screen point of the middle sword; 14 frames into the press, the left sword
		// already shows its preview.
		Engine.Touch(p.x, p.y);
		Engine.Frames(14);
		Assert.True(left.isPreZipping);
		Engine.Frames(4);
		// The finger lets go after 18 frames in all, 0.3 s at 60 frames a second. Nothing breaks,
		// the three pieces are linked with two connect animations, and the left piece is idle
		// again.
		Engine.Release(p.x, p.y);
		Engine.Frame();
		Assert.Empty(Events("BrokePiece"));
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType(typeof(PieceConnectAnim)).Length);
		Assert.True(left.isIdle);

		// A 31-frame hold stacks the group into one piece with a count of 3, and the settled board
		// has no connect animations left.
		Hold(1, 0, 31);
		Assert.Equal(3, At(1, 0).zipCount);
		Assert.Equal(3, (int)Events("Stacked")[0]["num"]);
		Settle();
		AssertFull();
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(PieceConnectAnim)));

		Paint(SWORD, 0, 0, 2, 0);
		// The counts add when stacks merge: 4 at (0, 0), the 3-stack at (1, 0) and 1 at (2, 0)
		// give 8.
		At(0, 0).zipCount = 4;
		Hold(1, 0, 31);
		Assert.Equal(8, At(1, 0).zipCount);
	}

	[Fact]
	public void BottomUpBurstsTheTopRowWhereABombGoesOffInItsPattern()
	{
		Start(2);
		// The vertical-line bomb goes in the top row, at (2, 6).
		Paint(BasicPiece.NameToIndex("vlinebom"), 2, 6);
		Piece bottom = At(0, 0);
		// The push bursts the eight pieces of the top row and sets off the bomb, whose pattern
		// breaks six more. Every piece moves one row up, so the piece from (0, 0) ends at (0, 1).
		Board.BottomUp();
		Engine.Frames(30);
		Assert.Single(Events("VLineBom"));
		var broke = Events("BrokePiece");
		Assert.Equal(6, broke.Count(h => (string)h["mode"] == "explosion"));
		Assert.Equal(8, broke.Count(h => (string)h["mode"] == "burst"));
		Settle();
		AssertFull();
		Assert.Same(bottom, At(0, 1));
	}

	[Fact]
	public void ABoxGroupOpensWithADropAndHurtsTheSaboteurBesideIt()
	{
		Start(1);
		// Three box pieces in the bottom row with a saboteur above the middle one: the tap opens a
		// box after a short drop and breaks the saboteur beside the group.
		Paint(BasicPiece.BOX0_COLOR_INDEX, 0, 0, 1, 0, 2, 0);
		Paint(BasicPiece.SABOTEUR_COLOR_INDEX, 1, 1);
		Hold(1, 0, 2);
		Engine.Frames(10);
		Assert.Single(Events("BoxOpened"));
		Assert.Single(Events("BrokePiece"), h => (string)h["mode"] == "saboteur");
		Settle();
		AssertFull();
	}

	[Fact]
	public void MonsterAtZeroDiesAndTheStageAdvancesAndIsSaved()
	{
		Start(1);
		Paint(SWORD, 0, 0, 1, 0, 2, 0);
		// A stack count of 20 on the middle piece makes the attack large enough to bring stage 1's
		// monster to zero.
		At(1, 0).zipCount = 20;
		Hold(0, 0, 2);
		Assert.True(Player.monster.isDead);
		Assert.Single(Events("MonsterDead"));
		Settle();
		// Once the board settles the player is on stage 2 against the knight, and Player.Load
		// reads stage 2 back, so the advance was saved.
		Assert.Equal(2, Player.stage);
		Assert.Equal("knight", Player.monster.name);
		AssertFull();
		Player.Load();
		Assert.Equal(2, Player.stage);
	}

	[Fact]
	public void TurnsHealTheMonsterAndRunningOutOfTurnsClearsTheBoard()
	{
		Start(5);
		Paint(SWORD, 0, 0, 1, 0, 2, 0);
		// On stage 5 an attack costs the monster a turn and ends with a heal: HP is back at 7000
		// and the turn count drops from 40 to 39.
		Hold(0, 0, 2);
		Assert.Single(Events("MonsterHeal"));
		Assert.Equal(7000, Player.monster.hp);
		Assert.Equal(39, Player.monster.turn);
		Settle();
		Checker();
		// With one turn left, the next attack runs the turns out. TurnOver is raised, the
		// untouched piece at (5, 5) is gone once the board settles, and the turn count starts
		// again at 40.
		Player.monster.turn = 1;
		Paint(EXP, 0, 0, 1, 0, 2, 0);
		Piece other = At(5, 5);
		Hold(0, 0, 2);
		Assert.Single(Events("TurnOver"));
		Settle();
		Assert.False(other);
		AssertFull();
		Assert.Equal(40, Player.monster.turn);
	}

	[Fact]
	public void BottomUpByPushOrTimerWarnsOfTheTopStackThenLosesIt()
	{
		Start(1);
		Piece stack = At(3, 5);
		// A stack at the warning size in row 5 sits one row below the top. One push moves it to
		// (3, 6), and the LostWarning event lists it first.
		stack.zipCount = GameParam.warningStackSize;
		Puzzle.BottomUp();
		Engine.Frame();
		Settle();
		Assert.Same(stack, At(3, 6));
		Assert.Same(stack, ((List)Events("LostWarning").Single()["pieces"])[0]);

		// The timer runs once play has begun, here with a touch that finds no group.
		Checker();
		// After the repaint, a tap that finds no group still starts play, and the timer then reads
		// bottomUpTimeMax to one decimal place.
		Hold(0, 0, 2);
		Assert.Equal(GameParam.bottomUpTimeMax, GameParam.bottomUpTime, 1);
		// Running one second of frames past the timer's length, at 60 frames a second, lets the
		// timed push happen. The stack in the top row is lost and LostWarningEnd is raised.
		Engine.Frames(GameParam.bottomUpTimeMax * 60 + 60);
		Assert.False(stack);
		Assert.Single(Events("LostWarningEnd"));
		Settle();
		AssertFull();
	}

	[Fact]
	public void UnitSkillsFromTheDebugButtonsChangeTheBoardWithAnEmptySlot()
	{
		// Slot 1 is left empty and the units are saved before the scene loads, so the board starts
		// with zeus, an empty slot and hera.
		Player.PlaceUnit(0, "zeus");
		Player.PlaceUnit(2, "hera");
		Player.AddLightning(5);
		Player.Save();
		Start(1, true);
		Engine.Frame();
		// From the ninth GUI button on there is one button per slot, with an empty name for the
		// empty slot.
		Assert.Equal(new[] { "zeus", "", "hera" }, Engine.GuiButtons.Skip(8).ToArray());
		Piece old = At(4, 4);
		Engine.ClickGui("zeus");
		Engine.Frame();
		// Using zeus's skill sets its cooldown to the maximum and, once the board settles,
		// replaces the piece at (4, 4).
		Assert.Equal(Player.units[0].maxCoolDownCount, Player.units[0].coolDownCount);
		Settle();
		Assert.False(old);
		AssertFull();
		Engine.ClickGui("hera");
		Engine.Frame();
		// Using hera's skill counts zeus's cooldown down by one. Lightning goes 5 - 2 for zeus - 1
		// for hera = 2.
		Assert.Equal(Player.units[0].maxCoolDownCount - 1, Player.units[0].coolDownCount);
		Assert.Equal(5 - 2 - 1, Player.totalLightning);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DebugMenusPushPauseRebuildReloadAndSetTheFrameRate()
	{
		Start(1, true);
		Piece bottom = At(0, 0);
		// The debug BOTTOM UP button pushes the board as BottomUp does: the piece from (0, 0)
		// moves to (0, 1).
		Engine.ClickGui("BOTTOM UP");
		Engine.Frames(2);
		Settle();
		Assert.Same(bottom, At(0, 1));
		Checker();
		Engine.ClickGui("PAUSE:100");
		Engine.Frame();
		Assert.True(Player.isPausing);
		// On a repainted board a lone tap would raise the tutorial event. While paused none is
		// raised, so the touch is ignored.
		Hold(0, 0, 2);
		Assert.Empty(Events("TutorialThreeMatch"));
		Engine.ClickGui("PAUSE:100");
		// The second PAUSE click unpauses. The first destroy click removes the controller and all
		// pieces, and the second builds a full 56-piece board again.
		Engine.ClickGui("destroy");
		Engine.Frames(2);
		Assert.Null(GameObject.Find("PuzzleController"));
		Assert.Equal(0, Piece.count);
		Engine.ClickGui("destroy");
		Engine.Frame();
		Settle();
		Assert.Equal(56, Piece.count);
		Engine.ClickGui("RELOAD");
		Engine.Frames(2);
		Settle();
		AssertFull();
		// After the FPS:30 button, the target frame rate reads 15.
		Engine.ClickGui("FPS:30");
		Engine.Frame();
		Assert.Equal(15, Application.targetFrameRate);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FirstStageTeachesStackThenUpThenAttackOnARowOfSwords()
	{
		// Stage 0 is loaded without Start, so its own board is kept, with eight swords in the
		// bottom row.
		Player.ResetStage(0);
		Engine.LoadScene("Puzzle");
		Engine.Frame();
		Settle();
		Assert.All(Enumerable.Range(0, 8), x => Assert.True(At(x, 0).isSword));
		// The first tap breaks nothing, the long hold stacks all eight into (3, 0), and a push and
		// a tap then attack. This clears stage 0 and raises the five tutorial levels in order.
		Hold(3, 0, 2);
		Assert.Equal(8, Piece.FindAll().Count(p => p.isSword));
		Hold(3, 0, 31);
		Assert.Equal(8, At(3, 0).zipCount);
		Settle();
		Board.BottomUp();
		Settle();
		Hold(3, 0, 2);
		Settle();
		Assert.Equal(1, Player.stage);
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Events("Tutorial").Select(h => (int)h["level"]));
		Assert.Empty(Engine.Errors);
	}
}
