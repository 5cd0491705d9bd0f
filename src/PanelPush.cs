using UnityEngine;

/// <summary>
/// Push panel that shows the pictures named by PanelHome.
/// </summary>
public class PanelPush : MonoBehaviour {

	private void init(string[] canvases) {
		for(int i = 1; i <= canvases.Length; i++) {
			transform.Find(canvases[i-1]).gameObject.SetActive(true);
		}
	}

	private void onClose() {
		Destroy(gameObject);
	}
}
