/*
 * Floating score label. Awake caches the number and detail labels. Initialize fills them and
 * places the object, then grows it from zero to full size. After a 0.4 s pause it shrinks back to
 * zero and is destroyed.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

using Random = UnityEngine.Random;

[Serializable]
public class ScoreDisplay : MenuMonoBehaviour
{
    protected GameObject number;
    protected UILabel number_label;
    protected GameObject detail;
    protected UILabel detail_label;

    public void Awake() {
        number       = GetChild("ScoreNumber");
        number_label = number.GetComponent<UILabel>();
        detail       = GetChild("ScoreDetail");
        detail_label = detail.GetComponent<UILabel>();
    }

    public void Initialize(long score, string detail, Vector3 position) {
        // The format groups thousands and shows 0 for zero, so 1234567 becomes 1,234,567 with the
        // current culture's separator.
        number_label.text = String.Format("{0:#,0}", score);
        detail_label.text = detail;

        transform.localPosition = position;
        transform.localScale    = new Vector3(0, 0, 1);

        AnimateAndThen(
            Delay(EaseOutBack(TweenS(this.gameObject, 0.2f, 1)), 0.075f), true,
            delegate() {
                AnimateAndThen(
                    Delay(EaseInBack(TweenS(this.gameObject, 0.3f, 0)), 0.4f), true,
                    delegate() {
                        Destroy(this.gameObject);
                    });
            });
    }
}
