/*
 * Runs the puzzle scene: loads the player on Awake, creates a PuzzleController and the status
 * texts on Start, and rewrites those texts every frame from Player, PuzzleStatus and Piece
 * counters. In debug builds OnGUI draws three rows of buttons for reloading or switching scenes,
 * halving the frame rate, bottom-up, pause, destroying or recreating the controller, and using a
 * unit's skill. Each controller creation passes puzzle_index to PuzzleStatus.Init and then
 * advances it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

using UnityEngine;
using Boo.Lang;

using Util;

[Serializable]
public class Puzzle : BaconMonoBehaviour
{
	protected BaconText score;
	protected BaconText monster_text;
	protected BaconText atk_text;
	protected BaconText power_text;
	protected BaconText moving_count;
	//------------------------------
	protected PuzzleController puzzle_controller;
	
	/// <summary>
	/// Counts controllers created; create_puzzle_controller uses the current value, then increments
	/// it.
	/// </summary>
	protected int puzzle_index;

	/// <summary>
	/// Target frame rate cycled by the FPS debug button, which alone applies it.
	/// </summary>
	protected int fps;

	//------------------------------
	public Puzzle()
	{
		fps = 30;
	}

	public void Awake()
	{
		UtilModule.Log( "hello puzzle" );

		// Loaded in Awake so player data exists before Start and Update read it.
		Player.Load();
	}

	//------------------------------
	public void Start()
	{
		create_puzzle_controller();

		score = BaconText.Create("score");
		score.SetPosition( (int)Bacon.center.x, 88, 0 );
		score.anchor = TextAnchor.UpperCenter;
		
		monster_text = BaconText.Create("monster");
		monster_text.SetPosition( 8, (int)(Bacon.center.y - 480 + 30), 0 );
		monster_text.fontSize = 72;

		atk_text = BaconText.Create("piece");
		atk_text.SetPosition( 8, (int)(Bacon.center.y - 400 + 12), 0 );
		atk_text.fontSize = 72;

		power_text = BaconText.Create("turn");
		power_text.SetPosition( 8, (int)(Bacon.center.y + 240), 0 );
		power_text.fontSize = 72;

		moving_count = BaconText.Create("moving");
		moving_count.SetPosition( 0, (int)Bacon.screen.height, 0 );
		moving_count.anchor = TextAnchor.LowerLeft;
	}

	//------------------------------
	public void Update()
	{
		score.text = new StringBuilder("パズルlv:").Append(PuzzleStatus.Level).Append(
				" 高score:").Append(Player.highScore).Append(
                " 高number:").Append(Player.highNumber).ToString();

		monster_text.text = new StringBuilder().Append(Player.monster.name).Append(":").Append(Player.monster.hp).Append(
				" atk:").Append(Player.atk).ToString();
		power_text.text = "free space" ;
		moving_count.text = new StringBuilder("lightning:").Append(Player.lightning).Append(
				" mv:").Append(Piece.movingCount).Append(
				" dm").Append(Piece.damagingCount).Append(
				" dl").Append(Piece.deletingCount).Append(" ").ToString();
		atk_text.text = new StringBuilder("piece:").Append(Player.pieceCount).Append(
				" high:").Append(Player.highPieceCount).ToString();
	}

	//------------------ system
	public void OnGUI()
	{
        if (Debug.isDebugBuild) {
            top_menu();
            puzzle_menu();
            unit_menu();
        }
	}

    public void top_menu()
	{
		var values = new List { "RELOAD", "LOBBY", "MENU", new StringBuilder("FPS:").Append(fps).ToString() };
		draw_menu(0, 0, values, i => {

			if( i == 0 )
				Application.LoadLevel( Application.loadedLevelName );	
			if( i == 1 || i == 2 )
				Application.LoadLevel( values[i] as string );	
				
			if( i == 3 ){
				// Each press halves the rate: 30 gives 15, then 7 is below 10 and wraps to 60,
				// then 30 again.
				fps = fps/2;
				if( fps < 10 )
					fps = 60;
				Application.targetFrameRate = fps;
			}
		});
	}

	public void puzzle_menu()
	{
		// Shows the bottom-up time scale as a percentage; the PAUSE button toggles
		// Player.isPausing, not this scale.
		int pause = (int)(100 * GameParam.bottomUpTimeScale);
		// Index 2 is a blank label whose press does nothing.
		var values = new List { "BOTTOM UP", new StringBuilder("PAUSE:").Append(pause).ToString(), "", "destroy" };
		draw_menu( 0, 1.45f, values, i => {

			if( i == 0 ){
				puzzle_controller.BottomUp();
			}	
			else if( i==1){
				Player.isPausing = !Player.isPausing;
			}
			else if( i==3 ){
				// Acts as a toggle: destroys the live controller, or builds a new one when none
				// exists.
				if( puzzle_controller ){
					Destroy( puzzle_controller.gameObject );
					puzzle_controller = null;
				}
				else{
					create_puzzle_controller();
				}
			}
		});	
	}

	public void unit_menu(){

		// One button per unit slot, so the pressed index matches Player.units.
		var values = new List(new UnitLabelGenerator()); 
		draw_menu( 0, 1.595f, values, 
			i => {
                var u = Player.units[i];
				// Empty slots get a blank button; pressing it does nothing.
				if( u != null ){
					UnitSkill.Use(u);
				}
			});
	}


	//------------------ Puzzle
	public void create_puzzle_controller()
	{
		int type = 0 ;
		var index = puzzle_index++;

		PuzzleStatus.Init( type, index );

		// Only the first tactics entry of the freshly initialised status is used.
		var t = PuzzleStatus.tacticses[0] ;
        puzzle_controller = PuzzleController.Create( t, 0, 808, 640, 560 );
	}

	internal sealed class UnitLabelGenerator : GenericGenerator<string>
	{
		public override IEnumerator<string> GetEnumerator()
		{
			// Enumerates unit names for the debug buttons; an empty slot gets an empty label, so
			// the buttons stay in slot order.
			foreach (Unit unit in Player.units)
				yield return unit != null ? unit.name : "";
		}
	}

}
