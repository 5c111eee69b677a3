/*
 * Yields the pieces from FindAll whose colorIndex equals a captured value; CountByColorIndex fills
 * in the capture, then counts the sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEditor;
using UnityEngine;

public partial class Piece
{
    [Serializable]
    internal sealed partial class ColorIndexPieceGenerator : GenericGenerator<Piece>
    {
        internal ColorIndexCapture capture;

        public ColorIndexPieceGenerator(ColorIndexCapture capture)
        {
            this.capture = capture;
        }

        public override IEnumerator<Piece> GetEnumerator()
        {
            // The captured index is a boxed object, so Boo's runtime equality compares values here
            // rather than object references.
            foreach (Piece p in FindAll())
                if (RuntimeServices.EqualityOperator(p.colorIndex, capture.color_index))
                    yield return p;
        }
    }
}
