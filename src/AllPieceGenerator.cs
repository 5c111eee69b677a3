/*
 * Yields every occupied slot of the shared piece_buffer grid and skips empty cells; FindAll turns
 * this sequence into the array that most other generators scan.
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
    internal sealed partial class AllPieceGenerator : GenericGenerator<Piece>
    {
        public override IEnumerator<Piece> GetEnumerator()
        {
            foreach (Piece p in piece_buffer)
                if (!ReferenceEquals(p, null))
                    yield return p;
        }
    }
}
