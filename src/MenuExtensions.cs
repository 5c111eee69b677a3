/*
 * Extension methods on GameObject and UITweener that forward each call unchanged to the same-named
 * static helper of MenuMonoBehaviour. Every tween method returns its tweener, so the next call in
 * a chain acts on the same tween.
 */
using System;
using UnityEngine;

namespace Utils.UI {
	/// <summary>
	/// The MenuMonoBehaviour helpers in instance form, for go.TweenA(..).Delay(..).Animate(..) chains.
	/// </summary>
	public static class MenuExtensions {
		/// <summary>
		/// Null when g has no child at that name, so check before use.
		/// </summary>
		public static GameObject GetChild(this GameObject g, string name) {
			return MenuMonoBehaviour.GetChild(g, name);
		}

		public static Button AsButton(this GameObject g) {
			return MenuMonoBehaviour.AsButton(g);
		}

		public static void SetWidgetActive(this GameObject g, bool active) {
			MenuMonoBehaviour.SetWidgetActive(g, active);
		}

		public static UITweener TweenA(this GameObject g, float duration, float alpha) {
			return MenuMonoBehaviour.TweenA(g, duration, alpha);
		}

		public static UITweener TweenS(this GameObject g, float duration, float s) {
			return MenuMonoBehaviour.TweenS(g, duration, s);
		}

		/// <summary>
		/// t must come from TweenA; the helper casts it to TweenAlpha and then samples the new
		/// start at once.
		/// </summary>
		public static UITweener FromA(this UITweener t, float alpha) {
			return MenuMonoBehaviour.FromA(t, alpha);
		}

		public static UITweener Delay(this UITweener t, float seconds) {
			return MenuMonoBehaviour.Delay(t, seconds);
		}

		public static UITweener EaseOutSine(this UITweener t) {
			return MenuMonoBehaviour.EaseOutSine(t);
		}

		public static UITweener EaseOutBack(this UITweener t) {
			return MenuMonoBehaviour.EaseOutBack(t);
		}

		public static UITweener EaseInBack(this UITweener t) {
			return MenuMonoBehaviour.EaseInBack(t);
		}

		public static UITweener Animate(this UITweener t, bool animated) {
			return MenuMonoBehaviour.Animate(t, animated);
		}

		/// <summary>
		/// Overwrites onFinished, so a finish callback set earlier on t is dropped.
		/// </summary>
		public static UITweener AnimateAndThen(this UITweener t, bool animated, CompilerGenerated.VoidCallback then) {
			return MenuMonoBehaviour.AnimateAndThen(t, animated, then);
		}
	}
}
