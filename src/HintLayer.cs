/*
 * Draws the hint bubbles that Hint requests. PresentHint creates a bubble from a prefab near the
 * last touch and fades it in. DismissHint fades a bubble out and destroys it. Update rewrites the
 * text of every shown bubble from its provider each frame. Start loads the prefab, so it must have
 * run before PresentHint.
 */
using System;
using UnityEngine;
using System.Collections;
using FiveRocksUnity;
using CompilerGenerated;

[Serializable]
public class HintLayer : MenuMonoBehaviour
{
    /// <summary>
    /// Maps each provider to a two-element array holding the bubble GameObject at index 0 and its
    /// UILabel at index 1; DismissHint and Update rely on that order.
    /// </summary>
    protected Boo.Lang.Hash hints;
    protected GameObject prefab;

    public HintLayer()
    {
        hints = new Boo.Lang.Hash();
    }

    public void Start()
    {
        MenuMonoBehaviour.AdjustDepth(this.gameObject, 10000);
        prefab = (GameObject) Resources.Load("menu/prefab/Hint");
    }

    public void PresentHint(HintProvider provider)
    {
        Vector2 touch_position = UICamera.lastTouchPosition;
        // The touch is taken from screen space to world space and then into this layer's local
        // space, where the clamp and the offset apply.
        Vector3 world_position = UICamera.currentCamera.ScreenToWorldPoint((Vector3) touch_position);
        Vector3 position = this.transform.InverseTransformPoint(world_position);
        // Keeps the bubble horizontally within -90..90 local units. For example, a touch at local
        // x 150 ends at x 90.
        if (!(position.x >= -90))
        {
            position.x = -90;
        }

        if (!(position.x <= 90))
        {
            position.x = 90;
        }

        GameObject bubble =
            (GameObject)
            UnityEngine.Object.Instantiate(prefab);
        bubble.transform.parent = this.transform;
        // The bubble is placed 128 local units above the touch point.
        bubble.transform.localPosition = position +
                                    new Vector3(0.0f, 128f, 0.0f);
        bubble.transform.localScale = Vector3.one;
        hints[provider] =new UnityEngine.Object[2]
            {bubble, bubble.transform.Find("Label").gameObject.GetComponent<UILabel>()};
        // Fades the bubble's alpha from 0 to 1 over 0.2 seconds.
        MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(bubble, 0.2f, 1f),
            0));
    }

    public void DismissHint(HintProvider provider)
    {
        GameObject target;

        if (hints.ContainsKey(provider))
        {
            target = (hints[provider] as object[])[0] as GameObject;
            // The entry is removed before the fade starts, so Update stops writing the label. The
            // bubble then fades out over 0.4 seconds and is destroyed when the fade ends.
            hints.Remove(provider);
            MenuMonoBehaviour.AnimateAndThen(
                MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(target,
                    0.4f, 0), 1f)), true, delegate { UnityEngine.Object.Destroy(target); });
        }
    }

    public void Update()
    {
        // Runs every frame, so a provider's hint text can change while the bubble is shown. The
        // loop only reads the table and never modifies it while enumerating.
        IDictionaryEnumerator entries = hints.GetEnumerator();
        while (entries.MoveNext())
        {
            DictionaryEntry entry = (DictionaryEntry) entries.Current;
            HintProvider provider = entry.Key as HintProvider;
            UILabel label = (entry.Value as object[])[1] as UILabel;
            label.text = provider.MakeHint();
        }
    }
}
