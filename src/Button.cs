/*
 * Menu button that, on click, plays its sound effect and then calls its click handler, skipping
 * either one if it is null.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using Utils;

[Serializable]
public class Button : MenuMonoBehaviour
{
    public string SoundEffect = "menu_tap_common";

    public CompilerGenerated.VoidCallback clickHandler;

	/// <summary>
	/// Touch input is stored as the collider's enabled flag, so this turns the collider on or off.
	/// </summary>
	public bool touchEnabled
	{
		get	{	return this.gameObject.collider.enabled;	}
		set	{	this.gameObject.collider.enabled = value;	}
	}

    public override void OnClick()
    {
        if ((object)(SoundEffect) != null)
        {
            SoundEffector.Play(SoundEffect);
        }
        if ((object)(clickHandler) != null)
        {
            clickHandler();
        }
    }
}
