/// <summary>
/// Calls Player.Load when the component starts, so placing it in a scene loads player data.
/// </summary>
[System.Serializable]
public class LoadPlayer : UnityEngine.MonoBehaviour {
	public new void Start() {
		Player.Load();
	}
}
