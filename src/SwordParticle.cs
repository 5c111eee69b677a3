/*
 * Particle that appears on a 40-unit circle around p at a random angle. After 0.12 s plus 0.05 s
 * per n it spins and grows to scale s. It then flies to the point that d returns while shrinking
 * to zero, and is destroyed.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

using Random = UnityEngine.Random;

[Serializable]
public class SwordParticle : MenuMonoBehaviour
{
    public void Initialize(float n, Vector3 p, CompilerGenerated.Vector3Provider d, float s) {
        float rotation_z = Random.Range(0f, 360f);
        float radian = Random.Range(0f, Mathf.PI * 2);
        float radius = 40;
        float x = p.x + radius * Mathf.Cos(radian);
        float y = p.y + radius * Mathf.Sin(radian);

        transform.localPosition = new Vector3(x, y, 0);
        transform.localScale    = Vector3.zero;
        transform.localRotation = Quaternion.Euler(0, 0, rotation_z);

        EaseOutExpo(Delay(TweenR(this.gameObject, 0.1f + Random.Range(0f, 0.05f), rotation_z + RandomAbs(180f, 360f)),
                          0.12f + 0.05f * n));
        AnimateAndThen(EaseOutBack(Delay(TweenS(this.gameObject, 0.1f + Random.Range(0f, 0.05f), s),
                                         0.12f + 0.05f * n)),
                       true,
                       delegate() {
                    float time = 0.3f + Random.Range(0f, 0.05f);
                    // The shrink starts 0.1 s before the flight ends, so both finish together.
                    EaseInSine(Delay(TweenS(this.gameObject, 0.1f, 0), time - 0.1f));
                    // d is called only here, after the grow finishes, so the target is its value
                    // at that moment rather than when Initialize ran.
                    AnimateAndThen(EaseInCubic(TweenP(this.gameObject, time, d().x, d().y)),
                                   true, delegate() { Destroy(this.gameObject); });
                });
    }
}
