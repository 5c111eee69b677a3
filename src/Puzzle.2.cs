using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Boo.Lang;

[Serializable]
public enum PieceMode {
        UnInitialized,
        Idle,
        Touching,
        PreZipping,
        Zipped,
        Damaged,
        Matched,
        Deleting,
        DelayedDeleting,
        ChangingColor,
        UpdatingZipCount,
        BeforeDestroy,
        Destroyed}
[Serializable]
public partial class PuzzleController : BaconActor
{
	/// <summary>
	/// Yields every piece that is not yet ready, in FindAll order.
	/// </summary>
	internal sealed class NotReadyPieces : GenericGenerator<Piece>
	{
		public override IEnumerator<Piece> GetEnumerator()
		{
			foreach (Piece p in Piece.FindAll())
				if (!p.isReady)
					yield return p;
		}
	}
}
