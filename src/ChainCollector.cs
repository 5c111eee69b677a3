/*
 * Holds the one list that a chain search shares across every recursive ChainStep call.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using UnityEditor;
using UnityEngine;

public partial class Piece
{
    [Serializable]
    internal class ChainCollector
    {
        internal List Collected;
    }
}
