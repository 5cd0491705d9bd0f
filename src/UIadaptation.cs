using UnityEngine;

/// <summary>
/// Screen factors against the design size 960x640: x and y are each divided by the larger, so one of
/// them is 1, and x >= y means a screen at least as wide as the design.
/// </summary>
public class UIadaptation {

	public static Vector2 getXY() {
		float x = Screen.width / 960f;
		float y = Screen.height / 640f;
		float max = Mathf.Max(x, y);
		return new Vector2(x / max, y / max);
	}

	/// <summary>
	/// The smaller of the two factors.
	/// </summary>
	public static float getOnly() {
		Vector2 xy = getXY();
		return Mathf.Min(xy.x, xy.y);
	}
}
