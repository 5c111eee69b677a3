/*
 * Wraps a shared collector so that match_around's callback recurses into chain_pieces with the
 * same list, growing one connected same-color group.
 */
using System;
using Boo.Lang;
using UnityEditor;
using UnityEngine;

public partial class Piece
{
    [Serializable]
    internal class ChainStep
    {
        internal ChainCollector collector;

        public ChainStep(ChainCollector collector)
        {
            this.collector = collector;
        }

        public void Invoke(Piece piece)
        {
            piece.chain_pieces(collector.Collected);
        }
    }
}
