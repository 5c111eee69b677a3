/*
 * Deals piece indices from a shared static bag, drawing a random remaining entry each time.
 * Whenever the bag empties, it is refilled from the puzzle's drop counts. Reset must run before
 * any Pop, because the bag starts null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;


[Serializable]
public class PieceGenerator : BaconMonoBehaviour {

  [NonSerialized]
  protected static Boo.Lang.List buffer;

  public PieceGenerator(){
  }

  public static void Reset(){
    buffer = new Boo.Lang.List();
  }

  /// <summary>
  /// Draws up to 100 times to avoid exclude, and each rejected draw is consumed; if all 100 match,
  /// the last value, equal to exclude, is returned.
  /// </summary>
  public static int Pop(int exclude){
    int piece = default(int);
    int i = 0;
    for (; (i < 100); i++) {
      piece = Pop();
      if ((piece != exclude)) {
        return piece;
      }
    }
    return piece;
  }

  public static int Pop(){
    if ((PieceGenerator.buffer.Count == 0)) {
      generate();
    }
    return System.Convert.ToInt32(buffer.Pop(rand(PieceGenerator.buffer.Count)));
  }

  /// <summary>
  /// For a key like "drop:red" with value 3, adds the index for "red" three times; keys without
  /// "drop:" are skipped.
  /// </summary>
  public static void generate(){
    int count, x, index;
    foreach (DictionaryEntry entry in PuzzleStatus.data) {
      string key = ((string)(RuntimeServices.Coerce(entry.Key, typeof(string))));
      if ((key.Contains("drop:") == true)) {
        string[] parts = key.Split(new char[] {
              System.Convert.ToChar(":")});
        string piece_name = parts[1];
        count = System.Convert.ToInt32(entry.Value);
        for (x = 0; (x < count); x++) {
          index = BasicPiece.NameToIndex(piece_name);
          PieceGenerator.buffer.Add(index);
        };
      }
    };
  }
}
