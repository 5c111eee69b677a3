/*
 * Warning balloon that bobs in place, fades out and back in, and repeats this endlessly. Awake
 * fills a shared list of localized interjections once and puts one into the label. Start records
 * the home position and begins the cycle. move bobs up 12 units and back maxMoves times, then
 * fades out, waits 6 s, fades back in and restarts with only 2 bobs.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

using Random = UnityEngine.Random;

[Serializable]
public class WarningBalloon : MenuMonoBehaviour
{
    /// <summary>
    /// Every instance shares this static list, which the first Awake builds in the language active
    /// at that time.
    /// </summary>
    [NonSerialized]
    protected static List<string> SOUNDS = null;

    protected Vector3 homePosition;
    protected int moveCount = 0;
    protected int maxMoves = 6;

    public void Awake() {
        if (SOUNDS == null)
            SOUNDS = new List<string>((System.Collections.IEnumerable)new List(new object[] {
                                             I18NModule.Localize("Hey"), I18NModule.Localize("Wow"),
                                             I18NModule.Localize("OMG"), I18NModule.Localize("Oh"),
                                             I18NModule.Localize("Oops") }, true));

        UILabel label = GetChild("Label").GetComponent<UILabel>();
        label.spacingY = 4;
        // One interjection at random.
        label.text = I18NModule.Localize("WARNING!\n%0, \"UP\" will break me",
                                  new object[] { SOUNDS[Random.Range(0, SOUNDS.Count)] });
    }

    public void Start() {
        homePosition = this.transform.localPosition;
        start_move();
    }

    public void start_move() {
        moveCount = 0;
        move();
    }

    public void move() {
        // The increment comes after the comparison. With maxMoves 6, counts 0 to 5 bob and the
        // seventh call fades, giving six bobs per round.
        if (moveCount++ < maxMoves) {
            AnimateAndThen(
                EaseInSine(TweenY(this.gameObject, 0.3f, homePosition.y + 12f)), true,
                delegate() {
                    AnimateAndThen(
                        EaseOutSine(TweenY(this.gameObject, 0.3f, homePosition.y)), true,
                        delegate() {
                            move();
                        });
                });
        }
        else {
            AnimateAndThen(
                EaseInOutSine(TweenA(this.gameObject, 0.3f, 0)), true,
                delegate() {
                    AnimateAndThen(
                        Delay(EaseInOutSine(TweenA(this.gameObject, 0.3f, 1f)), 6f), true,
                        delegate() {
                            maxMoves = 2;
                            start_move();
                        });
                });
        }
    }
}
