using UnityEngine;

public class ItselfKeyMonitor : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Survives scene loads, so there is one Escape listener for the whole game.
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
		if(!LockScreen.getInstance().isLocking()) {
			// The A key also counts as Escape; nothing is forwarded while the screen lock is on.
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.A)) {
				keyMonitor.getInstance().receiverKeyCode(KeyCode.Escape);
			}
		}
	}
}
