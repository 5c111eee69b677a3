/*
 * Runs the lobby screen: it loads server master data, builds a vertical scrolling list of user
 * rows with touchable plates, and loads the "AutoLogin" scene when a plate is tapped. Start
 * requests master data. OnMasterReady then loads and saves the player and fetches English texts,
 * whose callback moves the action to act_start, then act_loop, which builds the list. Update polls
 * touch input while enabled, runs the current action, drains PuzzleEvent and refreshes the server
 * label. In debug builds OnGUI adds menus for data resets, server switching, scene loading, stage
 * stepping and debug language.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using Boo.Lang;
using CompilerGenerated;

[System.Serializable]
public class Lobby : BaconActor {
	/// <summary>
	/// One plate per user row, filled in valid_users_complete; reset_plates walks all of them, so
	/// it must be built before any plate touch arrives.
	/// </summary>
	protected BaconTexture[] plates;
	protected BaconText url_text;
	protected BaconText ver_text;

	/// <summary>
	/// Gates touch polling in Update; cleared after a login tap so no further touches are handled
	/// while the next scene loads.
	/// </summary>
	protected bool is_touch_enable;
	/// <summary>
	/// selected is set when a touch first lands on a plate; is_moving is set once that touch drags
	/// more than 8 units, which blocks the login on release.
	/// </summary>
	protected bool selected;
	protected bool is_moving;
	[System.NonSerialized]
	protected static Color PLATE_COLOR = new Color(0.2f, 0.2f, 0.2f, 0.2f);
	[System.NonSerialized]
	protected static Color PLATE_ACTIVE_COLOR = new Color(0.6f, 0.6f, 0.6f, 0.2f);
	protected ServerConnection api;
	/// <summary>
	/// Rows read by valid_users_complete, each a Hash with "id", "login", "name" and "rating" keys.
	/// </summary>
	protected List all_users;

	public Lobby() {
		is_touch_enable = true;
	}

	public void Start() {
		Player.isPausing = false;
	 	api = ServerConnection.instance;
	 	// GetMaster is asynchronous; everything after connecting continues in OnMasterReady.
	 	api.GetMaster(OnMasterReady);

		set_screen_text("connecting...", 0);
		//Add some fanny versioning at the corner
		url_text = BaconText.Create("url");
		url_text.SetPosition(4, (int)((Bacon.center.y * 2) - 48 - 8), 0);
		url_text.fontSize = 20;
		ver_text = BaconText.Create("Build Version: " + App.buildVersion);
		ver_text.SetPosition(4, (int)((Bacon.center.y * 2) - 24 - 8), 0);
		ver_text.fontSize = 20;
	}

	internal void OnMasterReady(ServerConnection.StatusCode status) {
		// On any status other than Ok nothing follows, and the screen keeps showing
		// "connecting...".
		if(status == ServerConnection.StatusCode.Ok) {
			Player.Load();
			Player.isTester = true;
			Player.Save();
			all_users = new List();
			// The status passed to this callback is not checked; the action moves to act_start
			// either way, and master data is logged.
			api.GetMasterTexts("en", delegate (ServerConnection.StatusCode a) {
				update_action(new VoidCallback(act_start));
				Utils.UtilsModule.puts(I18N.Text("zeus"));
				Utils.UtilsModule.PrintSerialized(GameEnv.masterProducts);
				Utils.UtilsModule.PrintSerialized(Player.allUnits);
			});
		}
	}

	public void Update() {
		if (is_touch_enable) {
			BaconTouch.InputDevice();
			BaconPlain.UpdateTouchEvent();
		}
		// Runs whichever callback update_action last installed.
		action();

		shift_event();

		// Rebuilt every frame so a server switch from the debug menu shows at once.
		url_text.text = "Server: " + ServerConnection.server_name + " " + ServerConnection.url_root;

	}

	public void shift_event () {
		// Empties the event queue each frame, logging every entry until Shift returns null.
		while(true) {
			Hash h = PuzzleEvent.Shift();
			if(h == null)
				break;
			Utils.UtilsModule.PrintSerialized(h);
		}
	}



	//--------- Initial Animation Sequence ----

	public void act_start() {
		if (is_ready()) {
			update_action(new VoidCallback(act_loop));
		}
	}

	public bool is_ready() {
		return true;
	}


	public void act_loop() {
		// isFirst comes from BaconActor; the list is built only while it holds.
		if (isFirst) {
			valid_users_complete();
		}
	}

	public void valid_users_complete () {
		// Clears the root and the status text so the list starts on an empty screen.
		BaconPlain.ResetRoot ();
		DestroyScreenText();

		var num_users = all_users.Count;

		BaconScroller scroller = BaconScroller.Create(BaconScrollType.VERTICAL);
		float sx = Bacon.screen.width;
		// Height is the user count, clamped between 25 and 1000, times a 48-unit row, plus 16: 3
		// users give 25 * 48 + 16 = 1216, 40 users give 1936.
		int sy = BaconMonoBehaviour.clamp(num_users, 25, 1000) * 48 + 16;
		scroller.SetSize((int)sx, sy);
		scroller.SetPosition(0, 212, -3);
		scroller.name = "UnitScroller";

		BaconTexture prev_sp = BaconTexture.Create(scroller, null);
		// Centred on the screen and shifted by sy/2 - 24, so the backing starts half a row above
		// the first row's centre and covers the whole height.
		prev_sp.SetPosition((int)Bacon.center.x, 0 + (sy/2) -24, 2);
		prev_sp.SetSize((int)(Bacon.screen.width * 0.95f), sy);
		prev_sp.color = new Color(0, 0, 0, 0.25f);

		var scroll_base = BaconPlain.Create(scroller, "Scroller Base");

		int i = 0;
		plates = new BaconTexture[num_users];
		foreach(Hash @params in all_users) {
			int id = Convert.ToInt32(@params["id"]);
			string login = (string)@params["login"];
			string name = (string)@params["name"];

			var sx1 = 32;
			// Rows are 48 apart starting at 8, so row 2 sits at y 104.
			var sy1 = (i * 48) + 8;
			var dz1 = 0;

			var fontsize1 = 40;
			var row_text = BaconText.Create(scroll_base, id.ToString());
			// The id is right-aligned at x 96 and the name left-aligned at x 112, leaving a gap
			// between them; the rating is right-aligned at x 528.
			row_text.SetPosition(sx1+64, sy1, dz1);
			row_text.fontSize = fontsize1;
			row_text.anchor = TextAnchor.MiddleRight;
			row_text = BaconText.Create (scroll_base, name);
			row_text.fontSize = fontsize1;
			row_text.SetPosition(sx1+80, sy1, dz1);
			row_text.anchor = TextAnchor.MiddleLeft;
			row_text = BaconText.Create (scroll_base, @params["rating"].ToString());
			row_text.fontSize = fontsize1;
			row_text.SetPosition(sx1+496, sy1, dz1);
			row_text.anchor = TextAnchor.MiddleRight;

			var sp_sx = 512;
			var sp_sy = 48;
			var s_plate = BaconTexture.Create(scroll_base, null);
			s_plate.material.color = PLATE_COLOR;
			// Drawn one step deeper than the row text, so it sits behind it as a 512 x 48 strip,
			// 40 units left of centre.
			s_plate.SetPosition((int)(-40 + Bacon.center.x), sy1, dz1+1);
			s_plate.SetSize(sp_sx, sp_sy);
			// Carries the login and id that event_name_plate reads back on release.
			s_plate.@params = new Hash { {"login", login}, {"user_id", id} };
			s_plate.touchEvent = TouchPlainAdapter.Adapt(new TouchEventHandler(event_name_plate));
			plates[i] = s_plate;

			i++;
		}

	}

	public void event_name_plate (BaconTouch touch, BaconTexture plate) {
		if(touch.isEnded) {
			// A login starts only when the finger lifts without dragging and this plate is still
			// marked active.
			if (!is_moving && Equals(plate.@params["is_active"], true)) {
				user_login((string)plate.@params["login"], Convert.ToInt32(plate.@params["user_id"]));
				set_screen_text("login connecting...", 0);
				is_touch_enable = false;
			}
			// Every release clears all highlights and both touch flags, whether or not a login
			// started.
			reset_plates();
			selected = false;
			is_moving = false;
		} else if(touch.isBegan || touch.isMoved) {
			if (selected) {
				float dist = Vector2.Distance(touch.baconPosition, touch.beganPosition);
				// A drag beyond 8 units cancels the highlight; is_moving stays set until release.
				if (dist > 8) {
					reset_plates();
					is_moving = true;
				}
			} else {
				// The first began or moved touch clears the other plates, then highlights and
				// marks this one.
				reset_plates();
				plate.material.color = PLATE_ACTIVE_COLOR;
				plate.@params["is_active"] = true;
				selected = true;
			}

		}

	}

	public void reset_plates() {
		var i = 0;
		var len = plates.Length;
		while(i < len) {
			plates[i].material.color = PLATE_COLOR;
			plates[i].@params["is_active"] = false;
			i++;
		}
		return;
	}

	public void user_login(string login, int user_id) {
		Application.LoadLevel("AutoLogin");
	}


	// Web results
	public void callback_print_login_status(ServerConnection.StatusCode status_code, string login) {
		Utils.UtilsModule.puts(status_code);
		Utils.UtilsModule.puts("login => " + login);
	}

	public void callback_print_status(ServerConnection.StatusCode status_code) {
		Utils.UtilsModule.PrintSerialized(status_code);
	}

	//- Debug OnGUIs
	public void OnGUI() {
		// Menus appear only in debug builds; the data and stage menus also need a loaded player.
		if (Debug.isDebugBuild) {
			if(Player.isLoaded) {
				top_menu();
				debug_menu();
			}
			scene_menu();
			lang0_menu();
			lang1_menu();
			lang2_menu();
		}
	}

	public void top_menu() {
		// Menus are stacked at 0.08 steps down from 0, in the order OnGUI calls them.
		var ms = new List(new object[] {"RESET ALL DATA", "RESET ACHIEV.", "Add Lightning", "CHANGE SERVER"}, true);
		draw_menu(0, 0, ms, IntAdapter.Adapt(new IntActionHandler(OnTopMenuSelected)));
	}

	internal void OnTopMenuSelected(int i) {
		if(i == 0) {
			// The server choice is kept across ResetAllData and written back, so a full reset
			// stays on the chosen server.
			int server_index = SaveData.server_name_index;
			Player.ResetAllData();
			SaveData.server_name_index = server_index;
		}

		if(i == 1) {
			Player.ResetAchievements();
			Player.Save();
			GameCenterPlatform.ResetAllAchievements(delegate (bool s) {});
		}

		if(i == 2) {
			Player.AddLightning(10);
		}

		if(i == 3) {
			// Cycles through the servers and wraps: with 3 servers, index 2 goes to 0. Reloading
			// the scene reruns Start against the new server.
			SaveData.server_name_index++;
			SaveData.server_name_index %= ServerConnection.servers.Count;
			Application.LoadLevel(Application.loadedLevelName);
		}
	}

	public void scene_menu() {
		var ms = new List(new object[] {"RELOAD", "AutoLogin", "ALL UNITS", "----"}, true);
		draw_menu(0, 0.08f, ms, IntToObjectAdapter.Adapt(new ObjectCallback(delegate (object i) {
			if(Equals(i, 0)) {
				Application.LoadLevel(Application.loadedLevelName);
			}

			else if(Equals(i, 2)) {
				enable_unit_all();
			} else if(Equals(i, 1)) {
				// Entry 1 loads the scene whose name is the label, so label 1 has to be a real scene
				// name; the "----" separator does nothing.
				Application.LoadLevel(ms[Convert.ToInt32(i)] as string);
			}
		})));
	}
	public void debug_menu() {
		string lang = PlatformStatus.CurrentLanguage();
		string country = PlatformStatus.CountryCode();
		// The labels show the current stage, and entry 3 shows language and country.
		var ms = new List(new object[] {"STAGE(" + Player.stage + ")++", "STAGE(" + Player.stage + ")--", "----", lang + "-" + country}, true);
		draw_menu(0, 0.16f, ms, IntToObjectAdapter.Adapt(new ObjectCallback(OnDebugStageSelected)));
	}

	internal void OnDebugStageSelected(object i) {
		if(Equals(i, 0) || Equals(i, 1)) {
			var stage = Player.stage;
			if(Equals(i, 0)) { stage++; }
			else { stage--; }
			// Adding the count before the modulo keeps the result non-negative: with 10 stages,
			// stage 0 minus one gives (-1 + 10) % 10 = 9, and stage 9 plus one gives 19 % 10 = 0.
			stage += GameEnv.masterStages.Count;
			stage %= GameEnv.masterStages.Count;
			Player.ResetStage(stage);
		}
	}

	public void unit_menu() {
		var ms = new List(new object[] {"ceto", "chimera", "minotaur", "----"}, true);
		draw_menu(0, 0.24f, ms, IntAdapter.Adapt(new IntActionHandler(delegate (int i) {
			if( i <= 3 ) {
				// The label is passed as the unit id, with the menu index, to Player.PlaceUnit.
				var id = (string)ms[i];
				Player.PlaceUnit(i, id);
			}
		})));
	}
	public void lang0_menu() {
		var ms = new List(new object[] {"ja", "en", "fr", "es"}, true);
		draw_menu(0, 0.32f, ms, IntToObjectAdapter.Adapt(new ObjectCallback(delegate (object i) {
			// Sets the language override to the tapped label; the other language menus do the
			// same.
			Player.debugCurrentLanguage = (string)ms[Convert.ToInt32(i)];
		})));
	}
	public void lang1_menu() {
		var ms = new List(new object[] {"de", "it", "ko", "zh-Hans"}, true);
		draw_menu(0, 0.4f, ms, IntToObjectAdapter.Adapt(new ObjectCallback(delegate (object i) {
			Player.debugCurrentLanguage = (string)ms[Convert.ToInt32(i)];
		})));
	}
	public void lang2_menu() {
		var ms = new List(new object[] {"xxx"}, true);
		draw_menu(0, 0.48f, ms, IntToObjectAdapter.Adapt(new ObjectCallback(delegate (object i) {
			Player.debugCurrentLanguage = (string)ms[Convert.ToInt32(i)];
		})));
	}

	public void enable_unit_all () {
		// Calls Player.InitUnit for every unit id in the master data.
		foreach (string id in GameEnv.masterUnits.Keys) {
			Player.InitUnit(id);
		}
	}
}
