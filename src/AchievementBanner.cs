using System;
using System.Text;

using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class AchievementBanner : MenuMonoBehaviour {
    /// <summary>
    /// Called once, just before the banner destroys itself; it may be null.
    /// </summary>
    public CompilerGenerated.VoidCallback callback;
    
    public float delay;
    
    /// <summary>
    /// The banner starts 220 units to the right, slides in over 0.3s after the delay, waits 4s,
    /// slides back out, and is then destroyed.
    /// </summary>
    public void Start() {
        AchievementBanner self_ = (AchievementBanner)this;
        AchievementBanner.SlideStartState state = new AchievementBanner.SlideStartState();
        GameObject component = self_.GetChild(((string)("Label")));
        UILabel uILabel = ((UILabel)(component.GetComponent<UILabel>() as UILabel));
        uILabel.text = ((string)(I18NModule.Localize(((string)("New Achievement")))));
        // OriginX is captured before the offset is applied, so both slides return to the placed
        // position.
        state.OriginX = this.transform.localPosition.x;
        float f = ((float)(state.OriginX + 220f));
        Vector3 localPosition0 = this.transform.localPosition;
        localPosition0.x = f;
        Vector3 localPosition = localPosition0;
        this.transform.localPosition = localPosition;
        MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.Delay(MenuMonoBehaviour.EaseOutCubic(MenuMonoBehaviour.TweenX(this.gameObject, 0.3f, state.OriginX)), delay), true, CompilerGenerated.DelegateAdapter.Adapt(new CompilerGenerated.TweenFactory(new AchievementBanner.SlideInTweenFactory(this, state).Invoke)));
        SoundEffector.Play(((string)("thunder_charge")));
    }
    
    public void Lightning(int l) {
        AchievementBanner self_ = (AchievementBanner)this;
        GameObject component = self_.GetChild(((string)("Lightning")));
        UILabel uILabel = ((UILabel)(component.GetComponent<UILabel>() as UILabel));
        uILabel.text = ((string)(new System.Text.StringBuilder().Append(((int)(l))).ToString()));
    }
    
    internal void FinishAndDestroy() {
        AchievementBanner self_ = (AchievementBanner)this;
        if ((((CompilerGenerated.VoidCallback)(this.callback) != null))) {
            this.callback.Invoke();
        }
        UnityEngine.Object.Destroy(((UnityEngine.Object)(self_.gameObject)));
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
        
        internal AchievementBanner.SlideStartState Start2;
        
        public SlideInTweenFactory(AchievementBanner banner, AchievementBanner.SlideStartState start) {
            this.Banner = banner;
            this.Start2 = start;
        }
        
        public UITweener Invoke() {
            return MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.Delay(MenuMonoBehaviour.EaseInCubic(MenuMonoBehaviour.TweenX(this.Banner.gameObject, 0.3f, this.Start2.OriginX + 220f)), 4f), true, new CompilerGenerated.VoidCallback(this.Banner.FinishAndDestroy));
        }
    }
}
