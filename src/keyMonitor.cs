/*
 * Singleton that forwards Escape to whichever object set itself as CurrentReceiver, by SendMessage
 * to its onKeyCode; other keys are dropped.
 */
using UnityEngine;

public class keyMonitor {

	private GameObject currentReceiver;

	private keyMonitor () {
	}

	private static keyMonitor km = new keyMonitor();

	public static keyMonitor getInstance() {
		return km;
	}

	public void receiverKeyCode(KeyCode kc) {
		if(kc == KeyCode.Escape) {
			// Unity's bool conversion is false for an unset or destroyed receiver, so nothing is
			// sent once that object is gone.
			if(currentReceiver) {
				currentReceiver.SendMessage("onKeyCode", kc);
			}
		}
	}

	public GameObject CurrentReceiver {
		
		get { return currentReceiver; }
		
		set { this.currentReceiver = value; }
		
	}
}
