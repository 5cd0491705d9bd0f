// Stand-ins for the ad service (ADControl), the Android side (UnityToAndroid) and analytics (UnityControl).
// They show and send nothing: each logs what it was asked to do.
using UnityEngine;

public enum ADALIGN { TOP }

public enum TableScreenEnum { HOME, MAP }

public class ADControl {
	private static ADControl instance = new ADControl();

	public bool IsCanShowRest;

	public bool IsShow;

	public event System.Action PanelRestShowCallBack;

	public static ADControl getInstance() {
		return instance;
	}

	public void initNative() {
	}

	public void showBanner(ADALIGN align) {
		Debug.Log("ad: banner shown at " + align);
	}

	public void hideBanner(bool hide) {
		Debug.Log("ad: banner hidden");
	}

	/// <summary>The host says that the rest time has come; the screens are told while IsCanShowRest holds.</summary>
	public void showRest() {
		if (!IsCanShowRest || PanelRestShowCallBack == null) {
			return;
		}
		foreach (System.Action a in PanelRestShowCallBack.GetInvocationList()) {
			// A screen already unloaded is not told.
			if (!(a.Target is Object) || (Object)a.Target) {
				a();
			}
		}
	}
}

/// <summary>On the object tagged "Android".</summary>
public class UnityToAndroid : MonoBehaviour {
	public void UTAshowTableScreen(TableScreenEnum screen) {
		Debug.Log("android: interstitial for " + screen);
	}
}

public class UnityControl {
	public static void Statistics(string name, string value) {
		Debug.Log("statistics: " + name + " = " + value);
	}
}
