/*
 * On Start rescales the height range. With isHalf, both ends shrink by half of getOnly's shortfall
 * from 1 (0.8 gives 0.9); otherwise only height.x is multiplied by getXY().y.
 */
using UnityEngine;

public class ItemMove : MonoBehaviour {
	public bool isCanMove;
	
	public Vector2 width;
	
	public Vector2 height;

	public bool isHalf = false;
	// Use this for initialization
	void Start () {
		if (isHalf) {
			float halfScale = 1 - (1 - UIadaptation.getOnly ()) * 0.5f;
			
			height.x *= halfScale;
			
			height.y *= halfScale;
		} else {
			height.x *= UIadaptation.getXY ().y;
		}
	}
}
