using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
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

        /// <summary>
        /// Each enumeration reads the capture's value at that moment, not at construction.
        /// </summary>
        public override IEnumerator<Piece> GetEnumerator()
        {
            return new Enumerator(capture);
        }
    }
}
