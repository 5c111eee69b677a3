using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public partial class GameParam
{
    /// <summary>
    /// Yields units from args.Units whose name equals args.Name; null and duplicate matches are
    /// handled by skipping nulls and yielding each match.
    /// </summary>
    internal sealed class HasUnitEnumerable : GenericGenerator<Unit>
    {
        private readonly HasUnitArgs args;

        public HasUnitEnumerable(HasUnitArgs args)
        {
            this.args = args;
        }

        public override IEnumerator<Unit> GetEnumerator()
        {
            foreach (object item in args.Units)
            {
                // Items that are not Unit are coerced; null results are skipped below.
                Unit unit = item as Unit ?? (Unit)RuntimeServices.Coerce(item, typeof(Unit));
                if (unit != null && unit.name == args.Name)
                    yield return unit;
            }
        }
    }
}
