/*
 * Bolt sprite stretched between two points. Initialize anchors it at "to", sets its height to the
 * distance divided by 1024 and rotates it along the line. After the delay, start_animation widens
 * and narrows it, then collapses its height and destroys it.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

using Random = UnityEngine.Random;

[Serializable]
public class Thunderbolt : MenuMonoBehaviour
{
    public void Initialize(Vector3 p, Vector3 to, float delay) {
        float distance = (to - p).magnitude;
        // Atan2 gives the direction from p to "to" in degrees, to which 270 is added. For example,
        // a target straight right of p gives 270.
        float angle    = Mathf.Atan2(to.y - p.y, to.x - p.x) / Mathf.PI * 180 + 270;

        transform.localPosition = to;
        transform.localScale    = new Vector3(0, distance / 1024f, 1);
        transform.localRotation = Quaternion.Euler(0, 0, angle);

        // Width stays 0 until this named method runs, so the bolt is invisible during the delay.
        Invoke("start_animation", delay);
    }

    public void start_animation() {
        Vector3 scale = transform.localScale;
        scale.x = 0.5f;
        transform.localScale = scale;
        AnimateAndThen(
            EaseOutExpo(TweenSX(this.gameObject, 0.03f, 0.75f)), true,
            delegate() {
                AnimateAndThen(
                    EaseOutElastic(TweenSX(this.gameObject, 0.06f, 0.5f)), true,
                    delegate() {
                        AnimateAndThen(
                            EaseOutSine(TweenSY(this.gameObject, 0.06f, 0)), true,
                            delegate() {
                                Destroy(this.gameObject);
                            });
                    });
            });
    }
}
