using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

/// unit list overlay
[Serializable]
public partial class UnitListOverlay:OverlayBase
{
    internal sealed class UnitMasterEntries : GenericGenerator<UnitMaster>
    {
        public override IEnumerator<UnitMaster> GetEnumerator()
        {
            // One UnitMaster is built per master key, each time the sequence is enumerated.
            foreach (object k in GameEnv.masterUnits.Keys)
            {
                string key = k as string ?? (string)RuntimeServices.Coerce(k, typeof(string));
                yield return new UnitMaster(key);
            }
        }
    }
}
