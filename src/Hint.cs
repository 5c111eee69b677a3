/*
 * Shows a hint bubble once a press has been held for half a second. The bubble is removed on
 * release, on a drag of 20 units or more, or when the object is disabled or destroyed.
 * is_reserving stays set from the press until reset, and is_presenting stays set while a bubble is
 * shown, so repeated presses neither stack timers nor present twice. The bubble is drawn by the
 * scene object named HintLayer, keyed by the provider that hint_provider picks.
 */
using System;
using FiveRocksUnity;
using UnityEngine;

[Serializable]
public class Hint : MenuMonoBehaviour, HintProvider
{
    /// <summary>
    /// Localization key that MakeHint turns into the bubble text.
    /// </summary>
    public string hint;
    protected bool is_reserving;
    protected bool is_presenting;

    public Hint()
    {
        hint = "Hint";
    }

    public string MakeHint()
    {
        return I18NModule.Localize(hint);
    }

    public override void OnPress(bool active)
    {
        if (active)
        {
            reserve_presenting();
        }
        else
        {
            reset();
        }
    }

    public void OnDrag()
    {
        // totalDelta covers the whole touch, so movement under 20 units keeps the hint and a
        // longer drag cancels it.
        if (!(UICamera.currentTouch.totalDelta.magnitude < 20f))
        {
            reset();
        }
    }

    public void OnDestroy()
    {
        reset();
    }

    public void OnDisable()
    {
        reset();
    }

    public void reserve_presenting()
    {
        if (!is_reserving && !is_presenting)
        {
            is_reserving = true;
            // present runs 0.5 seconds later unless cancel_reserving stops it first. is_reserving
            // stays true after it fires, until reset clears it.
            Invoke("present", 0.5f);
        }
    }

    public void cancel_reserving()
    {
        if (is_reserving)
        {
            is_reserving = false;
            // CancelInvoke with no arguments cancels every pending Invoke on this behaviour, not
            // only present.
            base.CancelInvoke();
        }
    }

    public void present()
    {
        if (!is_presenting)
        {
            is_presenting = true;
            hint_layer().PresentHint(hint_provider());
        }
    }

    public void dismiss()
    {
        if (is_presenting)
        {
            is_presenting = false;
            hint_layer().DismissHint(hint_provider());
        }
    }

    public void reset()
    {
        cancel_reserving();
        dismiss();
    }

    /// <summary>
    /// Prefers the first other HintProvider component on the same GameObject, in component order,
    /// and falls back to this one.
    /// </summary>
    public HintProvider hint_provider()
    {
        int i = 0;
        Component[] components = this.gameObject.GetComponents(typeof(MonoBehaviour));
        for (int count = components.Length; i < count; i = checked(i + 1))
        {
            if (components[i] != this && components[i] is HintProvider)
            {
                return components[i] as HintProvider;
            }
        }
        return this;
    }

    public HintLayer hint_layer()
    {
        // Looked up by name on every call, so it needs an object named HintLayer with a HintLayer
        // component in the scene.
        return GameObject.Find("HintLayer").gameObject.GetComponent<HintLayer>();
    }
}
