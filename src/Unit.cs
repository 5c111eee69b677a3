using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public	partial class	Unit
{
    internal sealed class WeaponIds : GenericGenerator<int>
    {
        private readonly Unit unit;

        public WeaponIds(Unit unit)
        {
            this.unit = unit;
        }

        public override IEnumerator<int> GetEnumerator()
        {
            // Zero and negative ids mark empty weapon slots and are skipped.
            foreach (object item in RuntimeServices.GetEnumerable(unit.weapons))
            {
                int weapon = RuntimeServices.UnboxInt32(item);
                if (weapon > 0)
                    yield return weapon;
            }
        }
    }

    internal sealed class HelmIds : GenericGenerator<int>
    {
        private readonly Unit unit;

        public HelmIds(Unit unit)
        {
            this.unit = unit;
        }

        public override IEnumerator<int> GetEnumerator()
        {
            // Zero and negative ids mark empty helm slots and are skipped.
            foreach (object item in RuntimeServices.GetEnumerable(unit.helms))
            {
                int helm = RuntimeServices.UnboxInt32(item);
                if (helm > 0)
                    yield return helm;
            }
        }
    }
}
