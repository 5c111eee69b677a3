/*
 * Shows a newly obtained weapon by reusing the unit overlay layout. Prepare moves the current unit
 * image into a small thumbnail and swaps the main image for a texture chosen by weaponGrade, while
 * name and comment come from localization keys built from weaponName. The chainable WeaponName and
 * WeaponGrade setters have to be called before Prepare, since it reads both.
 */
using Utils.UI;
using System;
using UnityEngine;

[System.Serializable]
public class PuzzleNewWeaponOverlay : PuzzleUnitOverlay {

  public string weaponName;
  public int weaponGrade;

  protected GameObject unit_image_small;
  protected UITexture unit_image_small_texture;

  protected GameObject share;

  public override void Awake() {
    base.Awake();
    unit_image_small = GetChild("UnitImageSmall");
    unit_image_small_texture = unit_image_small.GetComponent<UITexture>();

    share = GetChild("Share");
    share.AsButton().clickHandler = share_click_handler;
  }

  public override void Prepare() {
    base.Prepare();
    this.title.GetComponent<UILabel>().text = I18NModule.Localize("NEW WEAPON");
    unit_name_label.text = this.weapon_name;
    // Copying before the next line replaces the main texture keeps the unit picture in the
    // thumbnail.
    unit_image_small_texture.mainTexture = unit_image_texture.mainTexture;
    // A weaponGrade of 3 loads "menu/texture/weapon/weapon_3".
    unit_image_texture.mainTexture = (Texture)LoadResource("menu/texture/weapon/weapon_" + this.weaponGrade);
  }

  public string weapon_name {
    get {
      // A weaponName of "sword" is looked up as the key "sword_name".
      return I18NModule.Localize(weaponName + "_name");
    }
  }

  public override string comment {
    get {
      return I18NModule.Localize(weaponName + "_comment");
    }
  }

  public override void show_children(bool animated) {
    unit_image_small.TweenA(0.40f, 1f).FromA(0).Delay(0.70f).EaseOutSine().Animate(animated);
    share.TweenA(0.40f, 1f).FromA(0).Delay(0.90f).EaseOutSine().Animate(animated);

    // Unlike the unit overlay, no click handler is attached to the close button here.
    show_close(animated, 0.86f).LabelText(I18NModule.Localize("continue"));
  }

  public override void hide_children(bool animated) {
    unit_image_small.TweenA(0.30f, 0).FromA(1f).EaseOutSine().Delay(0.06f).Animate(animated);
    share.TweenA(0.30f, 0).FromA(1f).EaseOutSine().Delay(0.07f).Animate(animated);

    hide_close(animated, 0.05f);
  }

  public void share_click_handler() {
    Share(I18NModule.Localize("I got %0 in @playMUJO! #mujo", new object[] { this.weapon_name }));
  }

  /// <summary>
  /// Returns this so the setters can be chained.
  /// </summary>
  public PuzzleNewWeaponOverlay WeaponName(string n) {
    weaponName = n;
    return this;
  }

  public PuzzleNewWeaponOverlay WeaponGrade(int g) {
    weaponGrade = g;
    return this;
  }
}
