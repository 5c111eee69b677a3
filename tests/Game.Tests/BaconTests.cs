// The game's 2-D framework: the layout space, touches, nodes, and what stands on them.
public class BaconTests
{
	/// <summary>
	/// Each call hands Engine.Reset a newly created temporary directory, so no two tests in this
	/// file share one.
	/// </summary>
	static void Reset() { Engine.Reset(Directory.CreateTempSubdirectory("bacon").FullName); }

	/// <summary>
	/// Runs one input pass with BaconTouch.InputDevice and returns slot 0 of the touches array.
	/// Every test here uses one finger, so slot 0 is that finger, and the touch test below shows
	/// the same object comes back frame after frame.
	/// </summary>
	static BaconTouch Poll()
	{
		BaconTouch.InputDevice();
		return BaconTouch.touches[0];
	}

	// The user list the server would send; the test fills it where OnMasterReady leaves it empty.
	class UserListLobby : Lobby
	{
		/// <summary>
		/// Exposes the inherited plates array so the lobby test can read each plate's material
		/// colour while it is pressed, dragged and released.
		/// </summary>
		public BaconTexture[] Plates { get { return plates; } }

		/// <summary>
		/// Replaces all_users with the given hashes and queues act_start through update_action, so
		/// the list is built on a later frame rather than in this call; the lobby test runs two
		/// frames before it reads the screen.
		/// </summary>
		public void ShowUsers(params Hash[] users)
		{
			all_users = new List(users);
			update_action(new CompilerGenerated.VoidCallback(act_start));
		}
	}

	[Fact]
	public void AppStartUpSetsTheGameUpAndItsFirstTextGoesWithTheFrame()
	{
		Reset();
		// The frame rate, the key array and the language are set to other values first, so each
		// assertion after AddComponent shows that App set it: 30 becomes 60, the keys become five
		// entries and the language becomes the platform's current one.
		Application.targetFrameRate = 30;
		EncryptedPlayerPrefs.keys = null;
		Player.debugCurrentLanguage = null;
		new GameObject("App").AddComponent<App>();
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal("defalut", App.frameRateMode);
		Assert.Equal(5, EncryptedPlayerPrefs.keys.Length);
		Assert.Equal(PlatformStatus.CurrentLanguage(), Player.currentLanguage);
		// The start-up text is in the dump right after AddComponent and gone after one
		// Engine.Frame, so it lasts only until the first frame is drawn.
		Assert.Contains("BaconText (0, 100) [BaconText, TextMesh] text \"first draw\"", Engine.Dump());
		Engine.Frame();
		Assert.DoesNotContain("first draw", Engine.Dump());
	}

	[Fact]
	public void TouchesArePolledIntoLayoutSpaceWithTheirPhases()
	{
		Reset();
		// Engine.Touch takes screen coordinates. Layout keeps x and flips y against 1136, so
		// screen (0, 0) reads as layout (0, 1136) and screen (640, 1136) as layout (640, 0).
		Engine.Touch(0, 0);
		Engine.Frame();
		BaconTouch t = Poll();
		Assert.True(t.isBegan && !t.isMoved && !t.isEnded);
		Assert.Equal(new Vector2(0, 1136), t.baconPosition);
		Engine.Move(640, 1136);
		Engine.Frame();
		// The moved touch is the same BaconTouch object as the began one, which is why
		// beganPosition still holds the first point after the move.
		Assert.Same(t, Poll());
		Assert.True(!t.isBegan && t.isMoved && !t.isEnded);
		Assert.Equal(new Vector2(640, 0), t.baconPosition);
		Assert.Equal(new Vector2(0, 1136), t.beganPosition);
		// A frame with no new input event clears all three phase flags while the touch itself
		// stays in its slot.
		Engine.Frame();
		Poll();
		Assert.False(t.isBegan || t.isMoved || t.isEnded);
		Engine.Release(640, 1136);
		Engine.Frame();
		Poll();
		Assert.True(t.isEnded);
		// After the ended frame the flags clear again and slot 0 still holds the same object, so
		// the touch object is kept and reused after the finger lifts.
		Engine.Frame();
		Assert.Same(t, Poll());
		Assert.False(t.isBegan || t.isMoved || t.isEnded);
	}

	[Fact]
	public void ANodeIsHitInsideItsRectangleWhereverItsParentPutsIt()
	{
		Reset();
		BaconPlain parent = BaconPlain.Create("parent");
		// The node's place is its parent's position plus its own: (100, 200) + (50, 30) = (150,
		// 230). A 40 by 20 size centred there spans x 130..170 and y 220..240.
		parent.SetPosition(100, 200, 0);
		BaconTexture node = BaconTexture.Create(parent, null);
		node.SetPosition(50, 30, 1);
		node.SetSize(40, 20);
		// The low edges count as inside: (130, 220) hits, and so does (169.9, 239.9) just short of
		// the high corner.
		Assert.True(node.HitTest(new Vector2(130, 220)));
		Assert.True(node.HitTest(new Vector2(169.9f, 239.9f)));
		// The high edges count as outside: x 170 misses, and so does y 219.9 just below the bottom
		// edge.
		Assert.False(node.HitTest(new Vector2(170, 230)));
		Assert.False(node.HitTest(new Vector2(150, 219.9f)));
		// The parent was given a position but no size, and a hit at its own position misses.
		Assert.False(parent.HitTest(new Vector2(100, 200)));
	}

	[Fact]
	public void LobbyListsUsersInAScrollerThatADragMovesAndATapOnAPlateLogsIn()
	{
		Reset();
		Scenes.Register();
		// The lobby's requests go to a local port rather than to a server, and the finally block
		// puts the saved root back so later tests see the original value.
		string server = ServerConnection.url_root;
		ServerConnection.url_root = "http://127.0.0.1:9/";
		try
		{
			UserListLobby lobby = new GameObject("Lobby").AddComponent<UserListLobby>();
			Engine.Frame();
			// After one frame the lobby shows its connecting text; ShowUsers then supplies the two
			// users directly.
			Assert.Contains("text \"connecting...\"", Engine.Dump());
			lobby.ShowUsers(
				new Hash { { "id", 7 }, { "login", "taro" }, { "name", "Taro" }, { "rating", 1500 } },
				new Hash { { "id", 8 }, { "login", "hanako" }, { "name", "Hanako" }, { "rating", 1200 } });
			// Two frames let the queued act_start run and lay out the plates. After that the dump
			// shows the scroller at layout y -212, a plate at (320, -584), the second user's name,
			// and no connecting text.
			Engine.Frames(2);
			string screen = Engine.Dump();
			Assert.Contains("UnitScroller (0, -212, -3) [BaconScroller]", screen);
			Assert.Contains("BaconTexture (320, -584, 2) [BaconTexture, MeshRenderer]", screen);
			Assert.Contains("text \"Hanako\"", screen);
			Assert.DoesNotContain("connecting...", screen);
			// Both colours keep alpha 0.2: a pressed plate turns the lighter grey 0.6 and goes
			// back to 0.2 when it is let go.
			Color plate = new Color(0.2f, 0.2f, 0.2f, 0.2f), active = new Color(0.6f, 0.6f, 0.6f, 0.2f);

			// The first plate sits at layout y 212 + 8; a drag of 100 up carries the list along and is no tap.
			Engine.Touch(280, 1136 - 220);
			// Screen y 1136 - 220 = 916 is layout y 220, inside the first plate, so the press
			// alone lights it.
			Engine.Frame();
			Assert.Equal(active, lobby.Plates[0].material.color);
			Engine.Move(280, 1136 - 120);
			Engine.Frame();
			// Moving the finger 100 up the screen moves the scroller by the same 100, from y -212
			// to -112.
			Assert.Contains("UnitScroller (0, -112, -3)", Engine.Dump());
			Engine.Release(280, 1136 - 120);
			Engine.Frame();
			// After the release the plate is dark again and no level has been loaded, so a touch
			// that moved counts as a drag and not as a tap.
			Assert.Equal(plate, lobby.Plates[0].material.color);
			Assert.Equal("", Application.loadedLevelName);

			// The second plate is now at 220 + 48 - 100: a tap there logs in.
			Engine.Touch(280, 1136 - 168);
			// Screen y 1136 - 168 is layout y 168. The 100-unit drag has brought the second plate
			// there: 220 + 48 - 100 = 168, with plates 48 apart.
			Engine.Frame();
			Assert.Equal(active, lobby.Plates[1].material.color);
			// Only the plate under the finger lights; the first one stays dark.
			Assert.Equal(plate, lobby.Plates[0].material.color);
			Engine.Release(280, 1136 - 168);
			Engine.Frame();
			// Releasing where it was pressed loads the AutoLogin level.
			Assert.Equal("AutoLogin", Application.loadedLevelName);
		}
		finally
		{
			ServerConnection.url_root = server;
		}
	}

	[Fact]
	public void APieceShowsOnItsLineAndColumnOfTheBoardWhereATouchFindsIt()
	{
		Run();
		Engine.LoadScene("Puzzle");
		Engine.Frame();
		PieceController board = UnitSkill.puzzleController.pieceController;
		// Waits up to 900 frames for the board to report that it takes touches before any piece is
		// looked up.
		Assert.True(Engine.FramesUntil(() => board.isPlayable, 900));
		Piece piece = Piece.Find(2, 3);
		// x is column 2's centre with 80-wide cells: 2 * 80 + 40 = 200. y counts down from 1136:
		// 1136 - 3 * 80 - 40 = 856 for row 3.
		Assert.Equal(new Vector3(200, 1136 - 3 * 80 - 40, 0.3f), piece.piecePosition);

		// Puzzle's board is 560 high with its bottom at layout y 808: column 2, row 3 shows
		// at x 160..240, y 488..568.
		Engine.Touch(238, 1136 - 490);
		// The touch at layout (238, 490) is 2 units inside the right and top edges of column 2,
		// row 3, so it still finds that piece.
		Engine.Frame();
		Assert.Same(piece, board.touching_piece(BaconTouch.touches[0]));
		// The move to layout (162, 486) is 2 units above y 488, so touching_piece now returns row
		// 4 in the same column. It follows where the touch is, not where it began.
		Engine.Move(162, 1136 - 486);
		Engine.Frame();
		Assert.Same(Piece.Find(2, 4), board.touching_piece(BaconTouch.touches[0]));
	}
}
