/*
 * Menu button behaviour whose click handler opens the unit list overlay.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;


[Serializable]
public class Gods : MenuMonoBehaviour
{
    public Gods() { }
	
	public void OnClick()
	{
		PresentOverlay<UnitListOverlay>();
	}
	
}
