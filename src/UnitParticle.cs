/*
 * Shrinks a particle by scale, moves it 120 units up, starts a rotation tween, and fades it out
 * before destroying it. A larger scale shortens every duration, so scale 2 halves them.
 */
using System;
using UnityEngine;

[Serializable]
public class UnitParticle : MenuMonoBehaviour {
  public float scale;
  public UnitParticle() : base() {
    scale = 1f;
  }
  public void Start() { 
    this.transform.localScale = new UnityEngine.Vector3(0.5f * scale, 0.5f * scale, 1f);
    EaseOutCubic(TweenY(gameObject, 0.5f / scale, transform.localPosition.y + 120));
    TweenR(gameObject, 1f, RandomAbs(330f, 360f));
    // The object is destroyed only after the delayed fade completes.
    AnimateAndThen(
      Delay(TweenA(gameObject, 0.3f / scale, 0), 0.2f / scale), true, delegate() {
      GameObject.Destroy(gameObject);
    });
  }
}
