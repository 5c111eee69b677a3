using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public partial class Piece: BasicPiece {
        internal sealed class DamagedPieces : GenericGenerator<Piece>
        {
            public override IEnumerator<Piece> GetEnumerator()
            {
                foreach (Piece p in FindAll())
                    if (p.isDamaged)
                        yield return p;
            }
        }

        /// <summary>
        /// Yields pieces still busy in any animation state; an empty result means all pieces are
        /// settled.
        /// </summary>
        internal sealed class ActivePieces : GenericGenerator<Piece>
        {
            public override IEnumerator<Piece> GetEnumerator()
            {
                foreach (Piece p in FindAll())
                    if (p.isMoving || p.isSwaping || p.is_deleting || p.isDamaged || p.isChangingColor || p.isUpdatingZipCount)
                        yield return p;
            }
        }

        /// <summary>
        /// Complement of BombPieceGenerator over the same FindAll set.
        /// </summary>
        internal sealed class NonBombPieces : GenericGenerator<Piece>
        {
            public override IEnumerator<Piece> GetEnumerator()
            {
                foreach (Piece p in FindAll())
                    if (!p.isBomb)
                        yield return p;
            }
        }

        internal sealed class BombPieceGenerator : GenericGenerator<Piece>
        {
            public override IEnumerator<Piece> GetEnumerator()
            {
                foreach (Piece p in FindAll())
                    if (p.isBomb)
                        yield return p;
            }
        }

        internal sealed class ColorIndexPieceGenerator : GenericGenerator<Piece>
        {
            private readonly ColorIndexCapture capture;

            public ColorIndexPieceGenerator(ColorIndexCapture capture)
            {
                this.capture = capture;
            }

            public override IEnumerator<Piece> GetEnumerator()
            {
                // Uses the runtime equality operator so boxed colour indices compare by value.
                foreach (Piece p in FindAll())
                    if (RuntimeServices.EqualityOperator(p.colorIndex, capture.ColorIndex))
                        yield return p;
            }
        }

        internal sealed class AllPieceGenerator : GenericGenerator<Piece>
        {
            public override IEnumerator<Piece> GetEnumerator()
            {
                // Reads the raw buffer directly; empty slots are skipped by reference, bypassing
                // Unity's destroyed-object check.
                foreach (Piece p in piece_buffer)
                    if (!ReferenceEquals(p, null))
                        yield return p;
            }
        }

        internal sealed class AlmightyPieceGenerator : GenericGenerator<Piece>
        {
            /// <summary>
            /// The piece argument is not stored; the result depends only on piece_buffer.
            /// </summary>
            public AlmightyPieceGenerator(Piece piece)
            {
            }

            public override IEnumerator<Piece> GetEnumerator()
            {
                // The Unity bool check also skips pieces that were destroyed but still referenced.
                foreach (Piece p in piece_buffer)
                    if (p && p.isAlmighty)
                        yield return p;
            }
        }
}
