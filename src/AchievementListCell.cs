using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Row for one achievement hash. The "point", "is_achieved" and "name" keys drive the reward label,
/// status text, icon, colour and localized title.
/// </summary>
[Serializable]
public class AchievementListCell : OverlayLabeledCell
{
    protected Boo.Lang.Hash achievement_value;
    protected UILabel lightning_label;
    protected UILabel status_label;
    protected UISprite icon_sprite;

    public AchievementListCell()
    {
    }

    public Boo.Lang.Hash achievement
    {
        get { return achievement_value; }
        set
        {
            // The labels are used before the null check. Setting the property before Awake has
            // found the labels throws, unless the value is null.
            achievement_value = value;
            if (achievement_value != null)
            {
                // The point value is turned into a string and put in place of %0 in "+%0". A value
                // of 5 shows "+5".
                lightning_label.text = I18NModule.Localize("+%0",
                    new object[] { (new System.Text.StringBuilder()).Append(((Hashtable) achievement_value)["point"])
                        .ToString() });
                status_label.text = !(RuntimeServices.ToBool((((Hashtable) achievement_value)["is_achieved"])))
                    ? I18NModule.Localize("unachieved")
                    : I18NModule.Localize("complete");
                UISprite c = icon_sprite;
                // Unachieved entries share the "unachieve" sprite. Achieved ones use a sprite
                // named after the achievement's name.
                object d = !(RuntimeServices.ToBool((((Hashtable) achievement_value)["is_achieved"])))
                    ? "unachieve"
                    : ((Hashtable) achievement_value)["name"];
                if (!(d is string))
                {
                    d = RuntimeServices.Coerce(d, typeof (string));
                }

                c.spriteName = (string) d;
                AchievementListCell e = this;
                // Achieved and unachieved rows get different background colours. The checked cast
                // throws only if the constant is negative.
                e.Color(checked((uint)
                    (!(RuntimeServices.ToBool(((Hashtable) achievement_value)["is_achieved"]))
                        ? 10079283
                        : 14221240)));
                AchievementListCell g = this;
                object h = ((Hashtable) achievement_value)["name"];
                if (!(h is string))
                {
                    h = RuntimeServices.Coerce(h, (typeof (string)));
                }

                g.LabelText(I18NModule.Localize((string) h));
            }
        }
    }

    public override void Awake()
    {
        AchievementListCell a = this;
        base.Awake();
        lightning_label = a.GetChild("Lightning").GetComponent<UILabel>();
        status_label = a.GetChild("Status").GetComponent<UILabel>();
        icon_sprite = a.GetChild("Icon").GetComponent<UISprite>();
        a.LabelColor(20595);
        // Reapplies any achievement already set, now that the child labels exist. When it is null,
        // only the field is stored.
        a.Achievement(a.achievement);
    }

    public AchievementListCell Color(uint c)
    {
        AchievementListCell a = this;
        a.color = c;
        return (AchievementListCell) this;
    }

    public AchievementListCell LabelColor(uint c)
    {
        AchievementListCell a = this;
        a.labelColor = c;
        return (AchievementListCell) this;
    }

    public AchievementListCell LabelText(string t)
    {
        AchievementListCell a = this;
        a.labelText = t;
        return (AchievementListCell) this;
    }

    public AchievementListCell Achievement(Boo.Lang.Hash a)
    {
        AchievementListCell b = this;
        b.achievement = a;
        return (AchievementListCell) this;
    }
}
