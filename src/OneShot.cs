using UnityEngine;

[System.Serializable]
public partial class OneShot : MenuMonoBehaviour {
	protected UISpriteAnimation anim;

	public void Awake() {
		anim = GetComponent<UISpriteAnimation>();
	}

	public void Update() {
		// Destroys itself once the sprite animation finishes, so the animation must not loop.
		if(! anim.isPlaying)
			GameObject.Destroy(gameObject);
	}
}
