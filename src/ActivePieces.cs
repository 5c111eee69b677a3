/*
 * Yields each piece from FindAll that is moving, swapping, deleting, damaged, changing color or
 * updating its zip count; Piece.unstableCount counts this sequence.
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
    internal sealed partial class ActivePieces : GenericGenerator<Piece>
    {
        public override IEnumerator<Piece> GetEnumerator()
        {
            foreach (Piece p in FindAll())
                if (p.isMoving || p.isSwaping || p.is_deleting || p.isDamaged || p.isChangingColor || p.isUpdatingZipCount)
                    yield return p;
        }
    }
}
