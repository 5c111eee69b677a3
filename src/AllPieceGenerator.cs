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
        /// <summary>
        /// Source for FindAll; each call enumerates anew.
        /// </summary>
        public override IEnumerator<Piece> GetEnumerator()
        {
            return new Enumerator();
        }
    }
}
