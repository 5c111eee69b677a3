/// <summary>
/// Sound effects by name from "sound/se". Without an instance in the scene nothing plays.
/// </summary>
[System.Serializable]
public class SoundEffector : UnityEngine.MonoBehaviour {
	[System.NonSerialized]
	protected static SoundEffector instance;

	protected Boo.Lang.Hash hash;

	public static void Play(string name) {
		if (null != instance) {
			instance.play(name);
		}
	}
	public void Awake() {
		// Each Awake replaces the shared instance, and the OnDestroy of any instance clears it,
		// even if another instance is still current.
		instance = this;
		init();
	}
	public void OnDestroy() {
		instance = null;
	}
	public void init() {
		hash = new Boo.Lang.Hash();
		UnityEngine.Object[] clips = UnityEngine.Resources.LoadAll("sound/se", typeof(UnityEngine.AudioClip));
		for (int i = 0; i < clips.Length; i++) {
			// Clips are keyed by asset name, so when two clips share a name, the later one in the
			// loaded array wins.
			hash[clips[i].name] = clips[i];
		}
	}
	public void play(string name) {
		// An unknown name reads as null from the Hash, so nothing plays.
		UnityEngine.AudioClip clip = hash[name] as UnityEngine.AudioClip;
		if (clip != null) {
			this.audio.PlayOneShot(clip);
		}
	}
}
