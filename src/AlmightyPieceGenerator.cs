/*
 * Yields the pieces in piece_buffer whose isAlmighty flag is set, reading the buffer directly
 * instead of going through FindAll; FindAllAlmighy gathers them into an array.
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
    internal sealed partial class AlmightyPieceGenerator : GenericGenerator<Piece>
    {
        internal Piece seed;

        public AlmightyPieceGenerator(Piece seed)
        {
            this.seed = seed;
        }

        public override IEnumerator<Piece> GetEnumerator()
        {
            // Unity's bool conversion drops null slots and destroyed pieces alike.
            foreach (Piece p in piece_buffer)
                if (p && p.isAlmighty)
                    yield return p;
        }
    }
}
