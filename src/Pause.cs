/*
 * Clicking presents the pause overlay unless Player.isPausing is set.
 */
using UnityEngine;

using Boo.Lang;
using System;

[Serializable]
public class Pause : MenuMonoBehaviour
{
	public void OnClick()
	{
		if (!Player.isPausing)
		{
			PresentOverlay<PauseOverlay>();
		}
	}
}
