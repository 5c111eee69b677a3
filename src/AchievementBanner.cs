/*
 * Slides a banner carrying the localized "New Achievement" text in from 220 units to the right of
 * its resting x after `delay` seconds, holds it for 4 seconds, then slides it back out and
 * destroys it. Start stores the resting x in a SlideStartState that it shares with a
 * SlideInTweenFactory. When the entry tween ends, the factory builds the exit tween. That exit
 * tween ends in FinishAndDestroy, which runs `callback` before destroying the object.
 */
using System;
using System.Text;

using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class AchievementBanner : MenuMonoBehaviour {
    public CompilerGenerated.VoidCallback callback;
    
    public float delay;
    
    public void Start() {
        AchievementBanner.SlideStartState state = new AchievementBanner.SlideStartState();
        UILabel label = GetChild("Label").GetComponent<UILabel>();
        label.text = I18NModule.Localize("New Achievement");
        state.OriginX = this.transform.localPosition.x;
        Vector3 localPosition = this.transform.localPosition;
        // The banner is moved off by 220 before it tweens back to OriginX, so it enters from the
        // right; the exit tween returns it to this same offset.
        localPosition.x = state.OriginX + 220f;
        this.transform.localPosition = localPosition;
        MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.Delay(MenuMonoBehaviour.EaseOutCubic(MenuMonoBehaviour.TweenX(this.gameObject, 0.3f, state.OriginX)), delay), true, CompilerGenerated.DelegateAdapter.Adapt(new CompilerGenerated.TweenFactory(new AchievementBanner.SlideInTweenFactory(this, state).Invoke)));
        SoundEffector.Play("thunder_charge");
    }
    
    public void Lightning(int l) {
        UILabel label = GetChild("Lightning").GetComponent<UILabel>();
        // The number is shown as plain decimal text, so l = 5 displays as "5".
        label.text = new System.Text.StringBuilder().Append(l).ToString();
    }
    
    internal void FinishAndDestroy() {
        // `callback` is optional; when it is null the object is still destroyed.
        if (this.callback != null) {
            this.callback.Invoke();
        }
        UnityEngine.Object.Destroy(this.gameObject);
    }

    [System.Serializable]
    internal class SlideStartState {
        internal float OriginX;
        
        public SlideStartState() {
        }
    }

    [System.Serializable]
    internal class SlideInTweenFactory {
        internal AchievementBanner Banner;
        
        internal AchievementBanner.SlideStartState StartState;
        
        public SlideInTweenFactory(AchievementBanner banner, AchievementBanner.SlideStartState start) {
            this.Banner = banner;
            this.StartState = start;
        }
        
        public UITweener Invoke() {
            // Runs only after the entry tween finishes: it waits 4 s at rest, eases 0.3 s back out
            // to OriginX + 220, and then calls FinishAndDestroy.
            return MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.Delay(MenuMonoBehaviour.EaseInCubic(MenuMonoBehaviour.TweenX(this.Banner.gameObject, 0.3f, this.StartState.OriginX + 220f)), 4f), true, new CompilerGenerated.VoidCallback(this.Banner.FinishAndDestroy));
        }
    }
}
