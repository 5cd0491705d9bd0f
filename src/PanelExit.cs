using UnityEngine;

/// <summary>
/// Exit ("tuichu") and rest ("xiuxi") dialog; its buttons answer "close" or "quit" through the callback.
/// </summary>
public class PanelExit : MonoBehaviour {

	private System.Action<string> callback;

	public void initDelegate(string type, System.Action<string> p_callback) {
		transform.Find(type).gameObject.SetActive(true);
		callback = p_callback;
	}

	private void onClose() {
		AudioManagerScript.getInstance().playButton();
		callback("close");
	}

	private void onQuit() {
		AudioManagerScript.getInstance().playButton();
		callback("quit");
	}
}
