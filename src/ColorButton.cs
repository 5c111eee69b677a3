/*
 * Tints a button while it is pressed. Awake caches the UIWidget on the same object and its current
 * color. OnPress then tweens toward active_color on press and back to that cached color on
 * release.
 */
using System;

[Serializable]
public class ColorButton : Button
{
		public int activeBrightness;
		public Boolean colorChangeEnabled;
		protected UIWidget widget;
		protected UnityEngine.Color widget_color;
		
		public ColorButton ()
		{
			activeBrightness = 34;
			colorChangeEnabled = true;
		}
		
		public override void Awake ()
		{
			widget = this.gameObject.GetComponent<UIWidget> ();
			AdjustWidgetColor ();
		}
		
		public override void OnPress (Boolean isPressed)
		{
			if (colorChangeEnabled) {
				if (isPressed) {
					// The press tween (0.1s) is shorter than the release tween (0.2s). Both are
					// skipped when colorChangeEnabled is false.
					MenuMonoBehaviour.EaseOutExpo (MenuMonoBehaviour.TweenC (this.gameObject, 0.1F, active_color ()));
				} else {
					MenuMonoBehaviour.EaseOutExpo (MenuMonoBehaviour.TweenC (this.gameObject, 0.2F, normal_color ()));
				}
			}
		}
		
		public virtual UnityEngine.Color normal_color ()
		{
			return widget_color;
		}
		
		public virtual UnityEngine.Color active_color ()
		{
			return MenuMonoBehaviour.Brightness (normal_color (), activeBrightness);
		}
		
		/// <summary>
		/// Needs Awake to have set widget first. Call it again after the widget's color is changed
		/// elsewhere, so a release returns to the new color.
		/// </summary>
		public void AdjustWidgetColor ()
		{
			widget_color = widget.color;
		}
}
