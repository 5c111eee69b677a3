using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Boo.Lang;

[Serializable]
public partial class UnitSkill: BaconMonoBehaviour {
    /// <summary>
    /// Yields only bomb pieces, like Piece.BombPieceGenerator.
    /// </summary>
    internal sealed class PieceGenerator2 : GenericGenerator<Piece>
    {
        public override IEnumerator<Piece> GetEnumerator()
        {
            foreach (Piece piece in Piece.FindAll())
                if (piece.isBomb)
                    yield return piece;
        }
    }
}
