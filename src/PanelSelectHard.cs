/*
 * On Start, compares a folder name from the persistent data path with a string stored on this
 * object's tk2dButton; on Android, a mismatch moves camera ca away and turns its background black.
 * It then chains the fish animations: an1, a 0.5 s pause, an2, then an3 with the fish button
 * enabled and fishContain's tweens played.
 */
using UnityEngine;
using DG.Tweening;

public class PanelSelectHard : MonoBehaviour {
	
	public GameObject qiPaoInstantiate;
	public GameObject panel_selectColor;
	public GameObject wave;
	public GameObject buttonSim;
	public GameObject buttonTrad;
	public GameObject role1;
	public GameObject role2;
	public GameObject woniu;
	public GameObject fish;
	public GameObject fishContain;
	public GameObject rock1;
	public GameObject rock2;
	public GameObject timer;
	public GameObject timer2;
	public GameObject ca;

	private int button = 0;

	private float saveRole1PosY = -0.25f;

	private float saveRole2PosY = -0.62f;

	private bool isDone = false;

	// Use this for initialization
	void Start () {
		UIAlignment();

		init();
	}

	private void init() {
		// Takes the folder name just above the last one: for /a/b/files, index is 4, index2 is 2
		// and str is b.
		string sss = Application.persistentDataPath;
		int index = sss.LastIndexOf ('/');
		int index2 = sss.LastIndexOf ('/',index-1,index);
		string str = sss.Substring (index2 + 1, index - index2 - 1);
		
		// The button's buttonDownSprite field holds the value the folder name is compared against.
		string str2 = GetComponent<tk2dButton>().buttonDownSprite;
		
		if(!str.Equals (str2)) {
			overSim();
		}

		// AnimationCompleted drives the chain in fishComplete.
		fish.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = fishComplete;
		fish.GetComponent<tk2dSpriteAnimator>().Play("an1");
	}
	
	private void overSim() {
		if (Application.platform == RuntimePlatform.Android) {
			ca.transform.position = new Vector3(0,10,-10);
			ca.GetComponent<tk2dCamera>().GetComponent<Camera>().backgroundColor = Color.black;
		}
	}
	
	private void overTrad() {
		Destroy(ca);
	}

	// Update is called once per frame
	void Update () {
	}

	private void setCurrentGO() {
		keyMonitor.getInstance().CurrentReceiver = gameObject;
	}

	private void onKeyCode(KeyCode kc) {
		if(kc == KeyCode.Escape) {
		}
	}

	private void UIAlignment() {
		if(UIadaptation.getXY().x < UIadaptation.getXY().y) {
		}
	}

	/// <summary>
	/// When an1 ends, a z-scale tween serves as a 0.5 s timer and then an2 plays. When an2 ends,
	/// an3 plays, the fish button is enabled and the tweens on fishContain play. The end of an3
	/// does nothing.
	/// </summary>
	private void fishComplete(tk2dSpriteAnimator a, tk2dSpriteAnimationClip c) {
		if(c.name.Equals("an2")) {
			fish.GetComponent<tk2dSpriteAnimator>().Play("an3");
			fish.GetComponent<tk2dButton>().enabled= true;
			fishContain.transform.DOPlay();
			return;
		}
		if(c.name.Equals("an1")) {
			fish.transform.DOScaleZ(1,0.5f).OnComplete(() => {
				fish.GetComponent<tk2dSpriteAnimator>().Play("an2");
				fish.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = fishComplete;
			});
		}
	}
	
	private void colorGameCheck() {
		if(role1.transform.localPosition.x.Equals(-3.18f)) {
			saveRole1PosY = role1.transform.localPosition.y;
		}
		
		if(role2.transform.localPosition.x.Equals(3.17f)) {
			saveRole2PosY = role2.transform.localPosition.y;
		}
	}
}
