/// <summary>
/// Plays background music through one live component reached by static calls. Awake registers the
/// instance and loads every AudioClip under the sound/bgms resources folder into a hash keyed by
/// clip name. The static Play, Stop, SetVolume and isMute members forward to that instance only
/// when it exists. The last requested track name is kept even while muted, so unmuting can resume
/// it; Stop clears it.
/// </summary>
[System.Serializable]
public class BgmEffector : UnityEngine.MonoBehaviour {
	[System.NonSerialized]
	protected static bool is_mute;

	[System.NonSerialized]
	protected static string playing_bgm;

	[System.NonSerialized]
	protected static BgmEffector instance;

	protected Boo.Lang.Hash hash;

	protected float volume_time;

	public static bool isMute {
		get {
			return is_mute;
		}
		set {
			is_mute = value;
			
			if (is_mute && Boo.Lang.Runtime.RuntimeServices.ToBool(IsPlaying()) && null != instance) {
				instance.stop();
			}
			
			// Unmuting replays the remembered track through Play, and play reassigns the clip, so
			// it restarts from the beginning.
			if (!is_mute && !string.IsNullOrEmpty(playing_bgm)) {
				Play(playing_bgm);
			}
		}
	}

	public static void Play(string name) {
		// The name is stored before the mute check, so a Play issued while muted takes effect once
		// isMute is set false.
		playing_bgm = name;
		if (!is_mute && null != instance) {
			instance.play(name);
		}
	}
	public static void Stop() {
		if (null != instance) {
			instance.stop();
		}
		playing_bgm = null;
	}
	public static void SetVolume(float vol, float time) {
		if (null != instance) {
			instance.set_volume(vol, time);
		}
	}
	public static void SetVolume(float vol) {
		if (null != instance) {
			instance.set_volume(vol);
		}
	}
	public static object IsPlaying() {
		if (instance == null) {
			return instance;
		}
		return instance.is_playing();
	}
	public void Awake() {
		instance = this;
		init();
	}
	public void Update() {
		// volume_time counts down the seconds given to set_volume. Once it drops below zero while
		// audio is playing, volume returns to 1. A time of 0 never starts the countdown.
		if (volume_time > 0) {
			volume_time -= UnityEngine.Time.deltaTime;
			if (volume_time < 0 && is_playing()) {
				this.audio.volume = 1F;
			}
		}
	}
	public void OnDestroy() {
		instance = null;
	}
	public void init() {
		hash = new Boo.Lang.Hash();
		UnityEngine.Object[] clips = UnityEngine.Resources.LoadAll("sound/bgms", typeof(UnityEngine.AudioClip));
		for (int i = 0; i < clips.Length; i++) {
			hash[clips[i].name] = clips[i];
		}
	}
	public void play(string name) {
		this.audio.clip = (UnityEngine.AudioClip)Boo.Lang.Runtime.RuntimeServices.Coerce(hash[name] ,typeof(UnityEngine.AudioClip));
		this.audio.Play();
	}
	public void stop() {
		this.audio.Stop();
	}
	public void set_volume(float vol, float time) {
		if (is_playing()) {
			this.audio.volume = vol;
			volume_time = time;
		}
	}
	public void set_volume(float vol) {
		set_volume(vol, 0f);
	}
	public bool is_playing() {
		return this.audio.isPlaying;
	}
}
