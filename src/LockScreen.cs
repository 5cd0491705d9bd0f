/*
 * Singleton that uses the enabled state of the BoxCollider on the object tagged locker as a global
 * input lock; ItselfKeyMonitor ignores Escape while it is on.
 */
using UnityEngine;

public class LockScreen {
	
	private GameObject locker;
	
	private LockScreen() {
		// The locker is looked up once, when the class is first used; if none exists, or it has
		// been destroyed, the null checks turn every method into a no-op.
		locker = GameObject.FindGameObjectWithTag("locker");
	}
	
	private static LockScreen ls = new LockScreen();
	
	public static LockScreen getInstance() {
		return ls;
	}
	
	public void lockAll() {
		if(locker != null) {
			locker.GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	public void unlockAll() {
		if(locker != null) {
			locker.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	public bool isLocking() {
		if(locker != null && locker.GetComponent<BoxCollider>().enabled) {
			return true;
		}
		return false;
	}
}
