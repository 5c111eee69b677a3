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

        /// <summary>
        /// FindAllAlmighy passes a null seed here.
        /// </summary>
        public override IEnumerator<Piece> GetEnumerator()
        {
            return new Enumerator(seed);
        }
    }
}
