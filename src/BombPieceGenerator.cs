/*
 * Yields the pieces from FindAll whose isBomb flag is set; Piece.bombCount builds a list from this
 * sequence and returns its length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEditor;
using UnityEngine;

public partial class Piece
{
    [Serializable]
    internal sealed partial class BombPieceGenerator : GenericGenerator<Piece>
    {
        public override IEnumerator<Piece> GetEnumerator()
        {
            foreach (Piece p in FindAll())
                if (p.isBomb)
                    yield return p;
        }
    }
}
