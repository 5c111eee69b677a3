/*
 * A list cell showing one unit type: its name, a character image, up to three box marks, an
 * optional cost, three weapon slots and a status line. Setting `master` fills the parts that
 * depend on the type. Setting `unit` (null when there is none) switches between the owned and
 * not-owned look and fills the weapon slots. Both setters then call update_deploy_cost. Awake
 * finds the child widgets, records each weapon slot's starting sprite name, and re-runs both
 * setters. Update lays out the cost, lightning mark, OR label and box marks from right to left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class UnitListCell : OverlayLabeledButtonCell {
    protected UnitMaster master_value;
    
    protected Unit unit_value;
    
    protected UISprite image_sprite;
    
    protected UILabel status_label;
    
    /// <summary>
    /// Box_0, Box_1 and Box_2 in order; the master setter and Update both index exactly three.
    /// </summary>
    protected List box_marks;
    
    protected GameObject or_g;
    
    protected GameObject deploy_cost;
    
    protected UILabel deploy_cost_label;
    
    /// <summary>
    /// Gates the layout in Update; the constructor sets it true, and update_deploy_cost keeps it
    /// matched to whether the cost widgets are shown.
    /// </summary>
    protected bool deploy_cost_visible;
    
    protected GameObject deploy_lightning;
    
    protected List weapons;
    
    /// <summary>
    /// The sprite name each weapon slot had at Awake, by slot index; it is shown again when that
    /// slot is equipped.
    /// </summary>
    protected List weapon_sprite_names;
    
    public UnitListCell() {
        this.deploy_cost_visible = true;
    }

    
    public override float cellHeight {
        get {
            return 2f;
        }
    }

    
    public UnitMaster master {
        get {
            return this.master_value;
        }
        set {
            this.master_value = value;
            // A null master leaves the previous label, image and marks in place; only the cost is
            // refreshed.
            if ((this.master_value != null)) {
                this.LabelText(this.master.localizedName);
                UISprite uISprite = this.image_sprite;
                // Spaces in the name become underscores, so a name "sea dragon" gives
                // "character_sea_dragon".
                uISprite.spriteName = Boo.Lang.Runtime.RuntimeServices.op_Addition("character_", this.master.name.Replace(" ", "_"));
                List box = master_value.boxs;
                // Marks beyond the master's box count get a null sprite name: with two boxes,
                // Box_0 and Box_1 get "mark_box_" plus each entry and Box_2 is blanked. Boxes past
                // the third are not shown.
                for (int i = 0; i < 3; i++) {
                    UISprite component = (((Boo.Lang.List<object>)this.box_marks)[i] as GameObject).GetComponent<UISprite>();
                    string spriteName;
                    if (i < ((ICollection)box).Count) {
                        spriteName = new System.Text.StringBuilder("mark_box_").Append(((Boo.Lang.List<object>)(box))[i]).ToString();
                    } else {
                        spriteName = null;
                    }
                    component.spriteName = spriteName;
                }
                // The OR label shows only when there is at least one box.
                MenuMonoBehaviour.SetWidgetActive(this.or_g, ((ICollection)box).Count > 0);
            }
            this.update_deploy_cost();
        }
    }
    
    public Unit unit {
        get {
            return this.unit_value;
        }
        set {
            this.unit_value = value;
            // With no unit the cell takes the not-owned look: a different label colour, the image
            // at half alpha, and "NOT GET YET".
            if ((this.unit_value == null)) {
                this.LabelColor(11849681);
                this.image_sprite.alpha = 0.5f;
                this.status_label.text = I18NModule.Localize("NOT GET YET");
                this.status_label.color = MenuMonoBehaviour.RGB(15493239);
            } else {
                this.LabelColor(20595);
                this.image_sprite.alpha = 1f;
                // The status is the "%0 / Level:%1" text (in-unit state and level), then " / ",
                // then "Attack:+%0%", with atk shown as a percentage truncated to one decimal: atk
                // 0.1234 gives (int)123.4 = 123, then 123 / 10 = 12.3.
                this.status_label.text = ((string)(Boo.Lang.Runtime.RuntimeServices.op_Addition(((string)(Boo.Lang.Runtime.RuntimeServices.op_Addition(I18NModule.Localize(((string)("%0 / Level:%1")), ((System.Object[])(new System.Object[] {
                    ((string)((!Player.HasUnit(((string)(this.unit_value.name))) ? I18NModule.Localize(((string)("Not In Unit"))) : I18NModule.Localize(((string)("In Unit")))))), ((string)(new System.Text.StringBuilder().Append(this.unit_value.lv).ToString()))}))), ((string)(" / "))))), ((string)(I18NModule.Localize(((string)("Attack:+%0%")), ((System.Object[])(new System.Object[] {
                    ((string)(new System.Text.StringBuilder().Append(((object)((((int)(this.unit_value.atk * 1000f))) / 10f))).ToString()))}))))))));
                this.status_label.color = MenuMonoBehaviour.RGB(20595);
            }
            // With no unit every slot counts as empty; otherwise per-slot counts come from
            // Player.weapons keyed by the unit's name, and a missing entry gives null, which also
            // means empty.
            List weapons = (unit_value == null ? new List() : ((Hashtable)(Player.weapons))[((object)(unit_value.name))] as List);
            for (int i0 = 0; i0 < ((ICollection)(this.weapons)).Count; i0++) {
                GameObject weapon = (((Boo.Lang.List<object>)this.weapons)[i0] as GameObject);
                if ((weapon != null)) {
                    // A slot counts as equipped only when its count is above zero; otherwise it
                    // shows "mark_equip_base", and if equipped it gets back the sprite saved in
                    // Awake.
                    if (((weapons == null || ((int)(((ICollection)(weapons)).Count)) <= i0) ? 0 : ((int)(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(((Boo.Lang.List<object>)(weapons))[i0])))) <= 0) {
                        weapon.GetComponent<UISprite>().spriteName = "mark_equip_base";
                    } else {
                        if ((this.weapon_sprite_names != null)) {
                            UISprite sprite = weapon.GetComponent<UISprite>();
                            object sprite_name = (((Boo.Lang.List<object>)weapon_sprite_names)[i0]);
                            sprite.spriteName = (!((sprite_name is string)) ? ((string)(Boo.Lang.Runtime.RuntimeServices.Coerce(sprite_name, typeof(string)))) : ((string)(sprite_name)));
                        }
                    }
                }
            }
            this.update_deploy_cost();
        }
    }
    
    public void update_deploy_cost() {
        // An owned unit comes first: if its master can be force-unlocked, it shows that master's
        // cost. Otherwise the cell falls back to master_value and its unlockCost, and hides the
        // cost widgets if neither applies.
        if ((unit_value != null) && unit_value.master.canUnlockforce) {
            this.deploy_cost_visible = true;
            MenuMonoBehaviour.SetWidgetActive(this.deploy_cost, true);
            MenuMonoBehaviour.SetWidgetActive(this.deploy_lightning, true);
            this.deploy_cost_label.text = I18NModule.Localize("x %0", new object[] {
                Boo.Lang.Runtime.RuntimeServices.op_Modulus("{0:#,0}", new int[] { this.unit_value.master.cost })});
        } else {
            if ((master_value != null) && master_value.canUnlockforce) {
                this.deploy_cost_visible = true;
                MenuMonoBehaviour.SetWidgetActive(this.deploy_cost, true);
                MenuMonoBehaviour.SetWidgetActive(this.deploy_lightning, true);
                this.deploy_cost_label.text = I18NModule.Localize("x %0", new object[] {
                    Boo.Lang.Runtime.RuntimeServices.op_Modulus("{0:#,0}", new int[] { this.master_value.unlockCost })});
            } else {
                this.deploy_cost_visible = false;
                MenuMonoBehaviour.SetWidgetActive(this.deploy_cost, false);
                MenuMonoBehaviour.SetWidgetActive(this.deploy_lightning, false);
            }
        }
    }
    
    public override void Awake() {
        base.Awake();
        this.image_sprite = this.GetChild("Image").GetComponent<UISprite>();
        this.status_label = this.GetChild("Status").GetComponent<UILabel>();
        this.box_marks = new List(new object[] {
            this.GetChild("Box_0"), 
            this.GetChild("Box_1"), 
            this.GetChild("Box_2")}, 
            true);
        this.or_g = this.GetChild("OR");
        this.deploy_cost = this.GetChild("DeployCost");
        this.deploy_cost_label = this.deploy_cost.GetComponent<UILabel>();
        this.deploy_lightning = this.GetChild("MarkLightning");
        this.weapons = new List(new object[] {
            this.GetChild("Weapon_0"), 
            this.GetChild("Weapon_1"), 
            this.GetChild("Weapon_2")}, 
            true);
        // Captured before Unit(...) below can replace the slot sprites with "mark_equip_base".
        this.weapon_sprite_names = new List();
        for (int i = 0; i < ((ICollection)(this.weapons)).Count; i++) {
            ((Boo.Lang.List<object>)this.weapon_sprite_names).Add((object)(((Boo.Lang.List<object>)this.weapons)[i] as GameObject).GetComponent<UISprite>().spriteName);
        }
        this.Color(14221240);
        this.LabelColor(20595);
        // Re-applies the current master and unit now that the child references exist.
        this.Master(this.master);
        this.Unit(this.unit);
    }
    
    public override void Start() {
        base.Start();
        UILabel oR = this.or_g.GetComponent<UILabel>();
        // The OR label's text is localized in Start, after Awake has found it.
        oR.text = ((string)(I18NModule.Localize(((string)("OR")))));
    }
    
    public void Update() {
        if ((this.deploy_cost_visible)) {
            // Worked right to left from x = 320: with a 60-wide cost label the lightning mark goes
            // to 320 - (10 + 60 + 16) - 21 = 213, OR to 158, and the box marks to 104, 57 and 10,
            // 47 apart.
            float lightning_x = 320f - (10f + this.deploy_cost_label.printedSize.x + 16f) - 21f;
            Vector3 deploy_lightning_vector = this.deploy_lightning.transform.localPosition;
            deploy_lightning_vector.x = lightning_x;
            this.deploy_lightning.transform.localPosition = deploy_lightning_vector;
            float or_x = this.deploy_lightning.transform.localPosition.x - 55f;
            Vector3 or_g_vector = this.or_g.transform.localPosition;
            or_g_vector.x = or_x;
            this.or_g.transform.localPosition = or_g_vector;
            for (int i = 0; i < 3; i++) {
                float mark_x = this.or_g.transform.localPosition.x - 54f - 47f * i;
                Vector3 mark_vector = (((Boo.Lang.List<object>)this.box_marks)[i] as GameObject).transform.localPosition;
                mark_vector.x = mark_x;
                (((Boo.Lang.List<object>)this.box_marks)[i] as GameObject).transform.localPosition = mark_vector;
            }
        }
    }
    
    /// <summary>
    /// These chainable setters return the cell so calls can be strung together; Master and Unit run
    /// the full property setters.
    /// </summary>
    public UnitListCell Color(uint c) {
        this.color = c;
        return this;
    }
    
    public UnitListCell LabelColor(uint c) {
        this.labelColor = c;
        return this;
    }
    
    public UnitListCell LabelText(string t) {
        this.labelText = t;
        return this;
    }
    
    public UnitListCell Master(UnitMaster m) {
        this.master = m;
        return this;
    }
    
    public UnitListCell Unit(Unit u) {
        this.unit = u;
        return this;
    }
    
    public UnitListCell ClickHandler(CompilerGenerated.CellClickHandler f) {
        this.clickHandler = f;
        return this;
    }
}
