using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

/// achievemen overlay
[Serializable]
public partial class AchievementListOverlay:OverlayBase
{
    internal sealed class AchievementEntries : GenericGenerator<Hash>
    {
        private readonly AchievementListOverlay overlay;

        public AchievementEntries(AchievementListOverlay overlay)
        {
            this.overlay = overlay;
        }

        public override IEnumerator<Hash> GetEnumerator()
        {
            foreach (object k in GameEnv.masterAchievement.Keys)
            {
                // Keys that are not strings are coerced, so a key of another type still yields an
                // entry.
                string key = k as string ?? (string)RuntimeServices.Coerce(k, typeof(string));
                yield return overlay.achievement_for(key);
            }
        }
    }

}
