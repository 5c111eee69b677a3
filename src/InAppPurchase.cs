/*
 * Keeps one purchase object alive across scenes and forwards product loading and buying to an IAP
 * backend. When no backend is set, calls report a localized "Not Supported" error, and the status
 * properties answer false. A bought product id comes back through acquire_product, which grants
 * the matching amount of lightning.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class InAppPurchase : MenuMonoBehaviour {
	[System.NonSerialized]
	protected static InAppPurchase @this = null;
	
	protected IAP iap = null;

	public InAppPurchase() {
	}
	
	public bool canMakePayments {
		get {
			return (iap == null) ? false : iap.CanMakePayments();
		}
	}

	public bool hasTransaction {
		get {
			return (iap == null) ? false : iap.HasTransaction();
		}
	}

	public void LoadProducts(List product_identifiers, CompilerGenerated.CompleteHandler complete_handler, CompilerGenerated.ErrorHandler error_handler) {
		if (iap == null) {
			error_handler(I18NModule.Localize(
				"Not Supported"
			));
		}
		else {
			iap.LoadProducts(product_identifiers, complete_handler, error_handler);
		}
	}
	
	public void ClearLoadProductsCallbacks() {
		if (iap == null) {
			return;
		}
		else {
			iap.ClearLoadProductsCallbacks();
		}
	}
	
	public void Purchase(string product_identifier, CompilerGenerated.BoolHandler complete_handler, CompilerGenerated.ErrorHandler error_handler) {
		if (iap == null) {
			error_handler(I18NModule.Localize(
				"Not Supported"
			));
		}
		else {
			iap.Purchase(product_identifier, complete_handler, error_handler);
		}
	}

	/// <summary>
	/// A second instance destroys its own game object, so the first one, kept alive by
	/// DontDestroyOnLoad, stays the only holder of the backend.
	/// </summary>
	public void Awake() {
		if (@this != null) {
			Destroy(gameObject);
		}
		else {
			@this = this;
			DontDestroyOnLoad(gameObject);

			iap = new IAPAndroid();
			if (iap != null) {
				iap.Init(new CompilerGenerated.ErrorHandler(acquire_product));
			}
		}
	}

	public void OnApplicationQuit() {
		if (iap == null) {
			return;
		}
		iap.Quit();
		iap = null;
	}

	/// <summary>
	/// Matches pid against every master product; each match adds its "lightning" count and plays
	/// the charge sound. For example, a row with lightning 10 adds 10.
	/// </summary>
	public void acquire_product(string pid) {
		foreach (Hash p in GameEnv.masterProducts) {
			if (object.Equals(p["product_id"], pid)) {
				Player.AddLightning(System.Convert.ToInt32(p["lightning"]));
				SoundEffector.Play("thunder_charge");
			}
		}
	}
}
