/*
 * Fades its object in over 0.3 seconds and waits 2 seconds. It then fades out over 2 seconds,
 * waits 2 more, fades back in over 2 seconds, and repeats by calling reset again.
 */
using System;
using UnityEngine;


[Serializable]
public class UseSkill : MenuMonoBehaviour {

  public UseSkill(){
  }

  public void Start(){
    this.reset();
  }

  public void Reset(){
  }

  public void reset(){
    Animate(TweenA(this.gameObject, 0.3f, 1f), false);
    Invoke("fade", 2f);
  }

  public void fade(){
    AnimateAndThen(EaseInOutSine(TweenA(this.gameObject, 2f, 0)), true, CompilerGenerated.DelegateAdapter.Adapt(new CompilerGenerated.TweenFactory(() => {
      return AnimateAndThen(Delay(EaseInOutSine(TweenA(this.gameObject, 2f, 1f)), 2f), true, (() => {
        this.reset();
      }));
    })));
  }
}
