/*
 * Shares a screenshot with a message. StartShare deletes any earlier capture file and starts a
 * capture. Update then polls each frame until the file appears and passes it to
 * SocialConnector.Share and a play log.
 */
using UnityEngine;
using Boo.Lang;
using System.IO;

[System.Serializable]
public partial class ShareAgent : MenuMonoBehaviour {
	const string CAPTURE_FILENAME = "share_ss.png";
	[System.NonSerialized]
	protected static string CAPTURE_DIRECTORY;
	[System.NonSerialized]
	protected static string CAPTURE_PATH;

	protected string message;
	protected bool is_capturing = false;

	public void StartShare(string m) {
		if(! is_capturing) {
			if( CAPTURE_DIRECTORY == null ) {
				CAPTURE_DIRECTORY = Application.persistentDataPath;
				CAPTURE_PATH = CAPTURE_DIRECTORY + "/" + CAPTURE_FILENAME;
			}
			Directory.CreateDirectory(CAPTURE_DIRECTORY);
			// Deleting first keeps Update from sharing a stale file before the new capture is
			// written.
			if(File.Exists(CAPTURE_PATH))
				File.Delete(CAPTURE_PATH);
			is_capturing = true;
			message = m;
			Application.CaptureScreenshot(CAPTURE_FILENAME);
		}
	}

	public void Update() {
		if(is_capturing && File.Exists(CAPTURE_PATH)) {
			is_capturing = false;
			SocialConnector.Share(message, I18NModule.Localize("http://appstore.com/mujo"), CAPTURE_PATH);
			MenuMonoBehaviour.SendPlayLog("share/" + message);
		}
	}
}
