/*
 * Shows one achievement as a list cell. The achievement is a hash with "point", "is_achieved" and
 * "name" entries. Assigning it fills a points label, a status label, an icon sprite, the cell
 * color and the cell title. Awake looks up the three child components that the achievement setter
 * writes into, then applies the value that is already stored.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class AchievementListCell : OverlayLabeledCell
{
    /// <summary>
    /// Backing store for achievement; the setter reads it as a Hashtable.
    /// </summary>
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
            achievement_value = value;
            // A null achievement is stored but leaves every label, sprite and color as they were.
            if (achievement_value != null)
            {
                // The point entry is turned into a string and passed as the single argument of the
                // localized "+%0" pattern.
                lightning_label.text = I18NModule.Localize("+%0",
                    new object[] { (new System.Text.StringBuilder()).Append(((Hashtable) achievement_value)["point"])
                        .ToString() });
                status_label.text = !(RuntimeServices.ToBool((((Hashtable) achievement_value)["is_achieved"])))
                    ? I18NModule.Localize("unachieved")
                    : I18NModule.Localize("complete");
                // Unachieved entries all share the "unachieve" sprite, while achieved ones use a
                // sprite named after their name entry, coerced to string when needed.
                object sprite_name = !(RuntimeServices.ToBool((((Hashtable) achievement_value)["is_achieved"])))
                    ? "unachieve"
                    : ((Hashtable) achievement_value)["name"];
                if (!(sprite_name is string))
                {
                    sprite_name = RuntimeServices.Coerce(sprite_name, typeof (string));
                }

                icon_sprite.spriteName = (string) sprite_name;
                // The cell color is one of two fixed values, chosen by is_achieved.
                Color(checked((uint)
                    (!(RuntimeServices.ToBool(((Hashtable) achievement_value)["is_achieved"]))
                        ? 10079283
                        : 14221240)));
                object achievement_name = ((Hashtable) achievement_value)["name"];
                if (!(achievement_name is string))
                {
                    achievement_name = RuntimeServices.Coerce(achievement_name, (typeof (string)));
                }

                // The name entry is used twice: as the sprite name above and here as the
                // localization key for the title.
                LabelText(I18NModule.Localize((string) achievement_name));
            }
        }
    }

    public override void Awake()
    {
        base.Awake();
        lightning_label = GetChild("Lightning").GetComponent<UILabel>();
        status_label = GetChild("Status").GetComponent<UILabel>();
        icon_sprite = GetChild("Icon").GetComponent<UISprite>();
        LabelColor(20595);
        // Runs the achievement setter again now that the labels and sprite are found, so a value
        // stored earlier reaches the display.
        Achievement(achievement);
    }

    /// <summary>
    /// Each fluent setter returns this, so calls can be chained.
    /// </summary>
    public AchievementListCell Color(uint c)
    {
        color = c;
        return this;
    }

    public AchievementListCell LabelColor(uint c)
    {
        labelColor = c;
        return this;
    }

    public AchievementListCell LabelText(string t)
    {
        labelText = t;
        return this;
    }

    public AchievementListCell Achievement(Boo.Lang.Hash a)
    {
        achievement = a;
        return this;
    }
}
