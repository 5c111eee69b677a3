/*
 * Fades a smoke sprite in over 0.12 s after `delay` while shrinking it to scale zero by 0.25 s
 * after Start, whatever `delay` is, then destroys it when the shrink completes.
 */
using System;

using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class AttackSmoke : MenuMonoBehaviour {
    public float delay;
    
    public void Start() {
        MenuMonoBehaviour.EaseOutCubic(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(this.gameObject, 0.12f, 1f), 0), delay));
        MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInCubic(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenS(this.gameObject, (float)(0.25 - delay), 0f), delay)), true, new CompilerGenerated.VoidCallback(() => {
            UnityEngine.Object.Destroy(this.gameObject);
        }));
    }
}
