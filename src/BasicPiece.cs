/*
 * Defines the puzzle-piece catalogue as a fixed, ordered name list, where a piece's color_index is
 * its position in that list. The *_COLOR_INDEX constants and the isX predicates all resolve names
 * through NameToIndex against that list. Each instance stores its color_index, its grid
 * coordinates from SetLine and a position vector, and exposes type checks over them. The static
 * SetRootPosition stores a shared origin that every piece sees.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class BasicPiece : BaconTexture{
	[NonSerialized]
	protected static Single base_x = 0;
	[NonSerialized]
	protected static Single base_y = 0;
	[NonSerialized]
	protected static Single base_z = 0;
	public static void SetRootPosition(
		int x,
		int y,
		int z
	) {
		// The int arguments are widened to Single, and the values are shared by all pieces because
		// the fields are static.
		base_x = x;
		base_y = y;
		base_z = z;
	}
	/// <summary>
	/// List order defines color_index: gem 0, piece1 to piece8 are 1 to 8, then almighty 9 through
	/// box2 18. Reordering or inserting entries shifts every index derived from the list. Static
	/// initializers run in textual order, so this list must stay above the *_COLOR_INDEX fields
	/// that read it.
	/// </summary>
	[NonSerialized]
	protected static List piece_names = new List(new object[] {
		"gem",
		"piece1",
		"piece2",
		"piece3",
		"piece4",
		"piece5",
		"piece6",
		"piece7",
		"piece8",
		"almighty",
		"saboteur",
		"hlinebom",
		"vlinebom",
		"crossbom",
		"squarebom",
		"lightning",
		"box0",
		"box1",
		"box2",
	});
	public static int NameToIndex(string name) {
		return BasicPiece.piece_names.IndexOf(name);
	}
	public static object IndexToName(int index) {
		// Returns null when index is at or past Count, for example 19. BrokenPiece.colorsOf relies
		// on this to get a name for a color index.
		return index < BasicPiece.piece_names.Count ? BasicPiece.piece_names[index] : null;
	}
	[NonSerialized]
	public static int SWORD_COLOR_INDEX = BasicPiece.NameToIndex("piece4");
	[NonSerialized]
	public static int LIGHTNING_COLOR_INDEX = BasicPiece.NameToIndex("lightning");
	[NonSerialized]
	public static int ALMIGHTY_COLOR_INDEX = BasicPiece.NameToIndex("almighty");
	[NonSerialized]
	public static int SABOTEUR_COLOR_INDEX = BasicPiece.NameToIndex("saboteur");
	[NonSerialized]
	public static int CROSSBOM_COLOR_INDEX = BasicPiece.NameToIndex("crossbom");
	[NonSerialized]
	public static int BOX0_COLOR_INDEX = BasicPiece.NameToIndex("box0");
	[NonSerialized]
	public static int BOX1_COLOR_INDEX = BasicPiece.NameToIndex("box1");
	[NonSerialized]
	public static int BOX2_COLOR_INDEX = BasicPiece.NameToIndex("box2");
	
	[NonSerialized]
	public static int MAXX = 8;
	[NonSerialized]
	public static int MAXY = 7;
	[NonSerialized]
	public static int WIDTH = 80;
	public static string texture_name(int color_index) {
		// Builds a resource path from the list name, for example color_index 16 gives
		// "puzzle_pieces/box0_1".
		return "puzzle_pieces/" + BasicPiece.texture_name_only(color_index);
	}
	public static string texture_name_only(int color_index) {
		return BasicPiece.piece_names[color_index] + "_1";
	}
	public static bool IsAlmighty(int color_index) {
		return color_index == BasicPiece.ALMIGHTY_COLOR_INDEX;
	}
	protected int line_x;
	protected int line_y;
	protected int color_index;
	protected Vector3 position = Vector3.zero;
	protected bool is_lightning;
	public Vector3 piecePosition { get { return this.position; } }
	public object pieceName { get { return BasicPiece.piece_names[color_index]; } }
	public int lineX { get { return this.line_x; } }
	public int lineY { get { return this.line_y; } }
	public int colorIndex { get { return this.color_index; } }
	/// <summary>
	/// True only for indices 1 to 3, which are piece1, piece2 and piece3.
	/// </summary>
	public bool isExp { get {
		return
			this.color_index >= 1 &&
			this.color_index <= 3;
	}}
	public bool isSword { get { return this.color_index == BasicPiece.SWORD_COLOR_INDEX; } }
	public bool isBox2 { get { return this.color_index == BasicPiece.BOX2_COLOR_INDEX; } }
	public bool isBox { get {
		return
			IsA("box0") ||
			IsA("box1") ||
			IsA("box2");
	}}
	// use just like an enum
	public int boxGrade { get {
		return Convert.ToInt32((
			IsA("box2") ? 2 :
			IsA("box1") ? 1 : 0
		));
	}}
	/// <summary>
	/// Reads the is_lightning field rather than comparing color_index with LIGHTNING_COLOR_INDEX.
	/// </summary>
	public bool isLightning { get { return this.is_lightning; } }
	public bool isAlmighty { get { return this.color_index == BasicPiece.ALMIGHTY_COLOR_INDEX; } }
	public bool isSaboteur { get { return this.color_index == BasicPiece.SABOTEUR_COLOR_INDEX; } }
	/// <summary>
	/// Each bomb check below repeats a linear name lookup on every call.
	/// </summary>
	public bool isBomb { get {
		return
			isHLineBom ||
			isVLineBom ||
			isCrossBom ||
			isSquareBom;
	}}
	public bool isHLineBom { get { return BasicPiece.NameToIndex("hlinebom") == this.color_index; } }
	public bool isVLineBom { get { return BasicPiece.NameToIndex("vlinebom") == this.color_index; } }
	public bool isCrossBom { get { return BasicPiece.NameToIndex("crossbom") == this.color_index; } }
	public bool isSquareBom { get { return BasicPiece.NameToIndex("squarebom") == this.color_index; } }
	public bool IsA(string name) { return this.color_index == BasicPiece.NameToIndex(name); }
	/// <summary>
	/// Stores the grid coordinates that lineX and lineY return.
	/// </summary>
	public override void SetLine(int x, int y) {
		this.line_x = x;
		this.line_y = y;
	}
}
