using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public	partial class	CollectPieceController	:	PieceController
{
	///////////////// results
	internal sealed class ZipCountSequence : GenericGenerator<int>
	{
		private readonly CollectState state;

		public ZipCountSequence(CollectState state)
		{
			this.state = state;
		}

		public override IEnumerator<int> GetEnumerator()
		{
			foreach (object item in state.Pieces)
			{
				// Each collected item is coerced to Piece; the zip counts come in collection
				// order.
				Piece p = item as Piece ?? (Piece)RuntimeServices.Coerce(item, typeof(Piece));
				yield return p.zipCount;
			}
		}
	}

	internal sealed class AliveUnits : GenericGenerator<Unit>
	{
		public override IEnumerator<Unit> GetEnumerator()
		{
			// Null slots in Player.units are skipped.
			foreach (Unit unit in Player.units)
				if (unit != null)
					yield return unit;
		}
	}
}
