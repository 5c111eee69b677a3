/*
 * Animates a single firework spark. Initialize places, sizes and colours it. Each frame, Update
 * moves it by its velocity and pulls that velocity down by 784 units per second squared. After
 * half a second it also shrinks by 2 per second, and it is destroyed once the scale reaches 0.01
 * or below.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

using Random = UnityEngine.Random;

[Serializable]
public class PuzzleCongratulationsFireworks : MenuMonoBehaviour
{
    protected float elapsed_time = 0;
    protected Vector3 velocity;
    protected float scale;

    public void Initialize(Vector3 p, Vector3 v, float s, Color color) {
        velocity = v;
        scale    = s;

        transform.localPosition = p;
        transform.localScale    = new Vector3(scale, scale, 0);

        Color darker = Brightness(color, 102);

        Animate(TweenC(this.gameObject, 1f   , color), false);
        TweenC(this.gameObject, 0.15f + Random.Range(0f, 0.1f), darker);
    }

    new public void Update() {
        float delta = Time.deltaTime;
        elapsed_time += delta;

        // Position advances with the old velocity before gravity is added, so the first frame
        // moves in a straight line.
        transform.localPosition = transform.localPosition + velocity * delta;
        velocity += new Vector3(0, -784, 0) * delta;

        // For example, a spark of scale 0.3 needs about 0.145 s of shrinking, so it lives roughly
        // 0.65 s in total.
        if (elapsed_time >= 0.5f) {
            scale -= delta * 2;
            transform.localScale  = new Vector3(scale, scale, 0);
            if (scale <= 0.01f) {
                Destroy(this.gameObject);
            }
        }
    }
}
