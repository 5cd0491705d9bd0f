/*
 * Sets the alpha of every colour in the inspector array to 1 on Start, and getColor hands back
 * that same array.
 */
using UnityEngine;

public class ItemColor : MonoBehaviour {
	public Color[] colors;

	// Use this for initialization
	void Start () {
		if(colors.Length > 0) {
			for(int i = 1; i <= colors.Length; i++) {
				colors[i-1].a = 1;
			}
		}
	}

	public Color[] getColor()	{
		return colors;
	}
}
