/*
 * Spins this object from 0 to 180 degrees in an endless loop. rotate passes itself as the
 * callback, so each finished animation starts the next one.
 */
using CompilerGenerated;
using System;

[Serializable]
public class Indicator : MenuMonoBehaviour
{
		public Indicator ()
		{
		}
		
		public void Start ()
		{
			rotate ();
		}
		
		public void rotate ()
		{
			MenuMonoBehaviour.AnimateAndThen (MenuMonoBehaviour.EaseInOutBack (MenuMonoBehaviour.Delay (MenuMonoBehaviour.FromR (MenuMonoBehaviour.TweenR (this.gameObject, 0.5F, 180F), 0), 2F)), true, new VoidCallback (rotate));
		}
}
