/*
 * Carries the boxed color index that ColorIndexPieceGenerator compares each piece against.
 */
using System;
using Boo.Lang;
using UnityEditor;
using UnityEngine;

public partial class Piece
{
    [Serializable]
    internal class ColorIndexCapture
    {
        internal object color_index;
    }
}
