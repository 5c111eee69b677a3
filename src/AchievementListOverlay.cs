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


    /// <summary>
    /// Lists every achievement of the master data, the achieved ones first and each group by
    /// name, then the close button.
    /// </summary>
    public override void Prepare()
    {
        header(make_label(I18NModule.Localize("ACHIEVEMENTS")));
        Boo.Lang.List achievements = new Boo.Lang.List(new AchievementEntries(this));
        achievements.Sort(CompilerGenerated.HashComparerAdapter.Adapt(new HashComparer(compare_achievements)));
        foreach (Hash achievement in achievements)
        {
            add(make<AchievementListCell>().Achievement(achievement));
        }
        footer(make_close());
    }

    public int compare_achievements(Hash a, Hash b)
    {
        bool a_achieved = RuntimeServices.ToBool(a["is_achieved"]);
        if (a_achieved != RuntimeServices.ToBool(b["is_achieved"]))
        {
            return a_achieved ? -1 : 1;
        }
        return string.CompareOrdinal((string)a["name"], (string)b["name"]);
    }

    /// <summary>
    /// The row of one achievement: its id as "name", its reward as "point" and "is_achieved".
    /// </summary>
    public Hash achievement_for(string key)
    {
        Hash master = GameEnv.masterAchievement[key] as Hash;
        Hash result = new Hash();
        result["name"] = key;
        result["point"] = master["point"];
        result["is_achieved"] = Player.HasAchievement(key);
        return result;
    }
}
