using UnityEngine;

/// <summary>
/// Loading panel: answers "close", once, when the screen is no longer locked.
/// </summary>
public class PanelLoading : MonoBehaviour {

	private System.Action<string> callback;

	public void initDelegate(System.Action<string> p_callback) {
		callback = p_callback;
	}

	// Update is called once per frame
	void Update () {
		if(callback != null && !LockScreen.getInstance().isLocking()) {
			System.Action<string> c = callback;
			callback = null;
			c("close");
		}
	}
}
