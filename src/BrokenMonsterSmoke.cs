/*
 * Grows a smoke sprite from scale 0 to 1.2 and fades its alpha to zero, both ending 0.55 s after
 * Start whatever `delay` is, then destroys it when the fade completes.
 */
using System;

using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class BrokenMonsterSmoke : MenuMonoBehaviour {
    public float delay;
    
    public void Start() {
        MenuMonoBehaviour.EaseOutCubic(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromS(MenuMonoBehaviour.TweenS(this.gameObject, ((float)(0.55 - delay)), 1.2f), 0), delay));
        MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseOutCubic(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenA(this.gameObject, ((float)(0.35 - delay)), 0), ((float)(delay + 0.2)))), true, new CompilerGenerated.VoidCallback(() => {
            UnityEngine.Object.Destroy(this.gameObject);
        }));
    }
}
