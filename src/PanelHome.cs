/*
 * Drives the map scene where a picture is picked. Start registers the object for Escape, fits the
 * layout and switches common effect 1 off and 2 on. It also restores the saved scroll offset,
 * shows the push panel once per new push list, and turns on the banner and the rest-panel
 * callback. A picture button locks the screen, loads that picture's decrypted voice bundle into
 * AudioManagerScript, and opens a loading panel whose close reply loads the matching colorGame
 * scene. The lock is released only when the sound path finishes.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PanelHome : MonoBehaviour {

	public GameObject panelLoadingInstantiate;
	
	public GameObject panelExitInstantiate;

	public GameObject pushInstantiate;

	public GameObject bg;
	
	public GameObject[] buttons;

	/// <summary>
	/// The picture number taken from the clicked button's name; the loading callback reads it later
	/// to pick the scene.
	/// </summary>
	private string canvasNum = "1";
	
	/// <summary>
	/// Joined as Canvas21_Canvas22 and compared with the stored ck_pushCanvas, so the push panel
	/// appears again only when this list changes.
	/// </summary>
	private string[] pushArray = new string[]{"Canvas21", "Canvas22"};
	
	// Use this for initialization
	void Start () {
		// keyMonitor forwards Escape to this object by SendMessage, where it lands in onKeyCode.
		setCurrentGO();
		UIAlignment();

		AudioManagerScript.getInstance().stopHaha();
		AudioManagerScript.getInstance().playEffectCommon(2);
		AudioManagerScript.getInstance().stopEffectCommon(1);

		init();

		GameObject android = GameObject.FindGameObjectWithTag("Android");
		android.SendMessage("UTAshowTableScreen",TableScreenEnum.MAP);

		ADControl.getInstance ().IsCanShowRest = true;

		ADControl.getInstance ().showBanner (ADALIGN.TOP);

		// Removed again in onButton and onMenu before the scene changes.
		ADControl.getInstance ().PanelRestShowCallBack += onPanelRestShow;
	}

	/// <summary>
	/// Hides the banner, blocks further rest panels and opens the exit panel in its xiuxi mode.
	/// Only a quit reply restores the banner, allows rest panels again and destroys the panel.
	/// </summary>
	private void onPanelRestShow() {
		ADControl.getInstance ().hideBanner (true);
		
		ADControl.getInstance ().IsCanShowRest = false;

		ADControl.getInstance ().IsShow = true;

		GameObject panelExit = Instantiate(panelExitInstantiate) as GameObject;
		
		panelExit.GetComponent<PanelExit> ().initDelegate ("xiuxi", (paras) => {

			ADControl.getInstance ().IsShow = false;

			if(paras.Equals("quit")) {

				ADControl.getInstance ().showBanner (ADALIGN.TOP);

				ADControl.getInstance ().IsCanShowRest = true;
				
				Destroy (panelExit);

			}
			
		});
		
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Called by name through SendMessage, so its name and parameter must stay as they are.
	/// </summary>
	private void onKeyCode(KeyCode kc) {
		if(kc == KeyCode.Escape) {
			onMenu();
		}
	}

	private void setCurrentGO() {
		keyMonitor.getInstance ().CurrentReceiver = gameObject;
	}

	private void UIAlignment() {

		// The wide case stretches the background vertically by getOnly. Otherwise the scroll
		// area's visible length is divided by halfScale: getOnly 0.8 gives 0.9, and a length of 9
		// becomes 10.
		if (UIadaptation.getXY().x >= UIadaptation.getXY().y) {
			bg.transform.localScale = new Vector3(1,UIadaptation.getOnly(),1);
		} else {
			float halfScale = 1-(1 - UIadaptation.getOnly()) * 0.5f;
			gameObject.GetComponent<tk2dUIScrollableArea>().VisibleAreaLength /= halfScale;
		}
	}

	private	void init() {

		// Random.Range with ints excludes the upper bound, so one of ck_menu_bg1 to ck_menu_bg3 is
		// chosen.
		bg.GetComponent<tk2dSprite>().SetSprite("ck_menu_bg" + UnityEngine.Random.Range(1, 4));

		for (int i = 1; i <= buttons.Length; i++) {
			buttons[i - 1].GetComponent<BoxCollider>().enabled = true;

			buttons[i-1].GetComponent<tk2dSpriteAnimator>().Play();

			// The button whose name matches the last opened picture pulses to 1.2 and back without
			// end.
			if(Exchange.CanvasName.Equals(buttons[i-1].gameObject.name)) {
				buttons[i-1].transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.6f).SetLoops(-1, LoopType.Yoyo);
			}
		}
		
		Exchange.CanvasDone = "Canvas0";
		
		// -1 marks that no offset has been saved yet; otherwise the content returns to the x
		// position stored by onButton or onMenu.
		float scroll = PlayerPrefs.GetFloat ("ck_scroll", -1);
		
		if(scroll == -1) {
			gameObject.GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition = new Vector3(0,0,0);
		} else {
			gameObject.GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition = new Vector3(scroll,0,0);
		}
		
		string shownPush = PlayerPrefs.GetString("ck_pushCanvas", string.Empty);

		string curPush = string.Empty;

		for(int i = 1; i <= pushArray.Length; i++) {
			if(i == 1) {
				curPush += pushArray[i-1];
			} else {
				curPush += "_" + pushArray[i-1];
			}
		}

		// The same list was shown before, so the push panel is skipped; a new list is saved before
		// the panel is created.
		if(curPush.Equals(shownPush)) {
			return;
		}

		PlayerPrefs.SetString ("ck_pushCanvas", curPush);

		GameObject panelPush = Instantiate(pushInstantiate) as GameObject;
		
		panelPush.SendMessage ("init", pushArray);
		
	}

	/// <summary>
	/// Handlers are added here and removed in OnDisable, so an enable cycle never attaches onButton
	/// twice.
	/// </summary>
	private void OnEnable() {
		for (int i = 1; i <= buttons.Length; i++) {
			
			buttons[i-1].GetComponent<tk2dUIItem>().OnClickUIItem += onButton;
		}
	}

	private void OnDisable() {
		for (int i = 1; i <= buttons.Length; i++) {
			
			buttons[i-1].GetComponent<tk2dUIItem>().OnClickUIItem -= onButton;
		}
	}

	private void onButton(tk2dUIItem source) {
		PlayerPrefs.SetFloat ("ck_scroll", gameObject.GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition.x);

		// Stays locked until loadSound or LoadSoundAsset calls unlockAll; while it is locked,
		// ItselfKeyMonitor ignores Escape.
		LockScreen.getInstance().lockAll();
		
		// Strips the six-character prefix, so a button named Canvas12 gives 12; if the rest of the
		// name is not a number, int.Parse below throws.
		canvasNum = source.gameObject.name.Substring (6, source.gameObject.name.Length - 6);
		
		UnityControl.Statistics ("open_scene", "scene" + canvasNum);
		
		Exchange.CanvasName = "Canvas" + canvasNum;

		AudioManagerScript.getInstance().playCanvasButton(canvasNum);
		
		AudioManagerScript.getInstance().stopEffectCommon(2);
		
		loadSound (int.Parse(canvasNum));

		ADControl.getInstance ().hideBanner (true);

		// Unsubscribed before the scene is left.
		ADControl.getInstance ().PanelRestShowCallBack -= onPanelRestShow;

		ADControl.getInstance ().IsCanShowRest = false;

		GameObject panelLoading = Instantiate(panelLoadingInstantiate) as GameObject;

		// The scene loads only on a close reply; for example, canvasNum 12 loads colorGame12.
		panelLoading.GetComponent<PanelLoading>().initDelegate((paras) => {

			if(paras.Equals("close")) {
			
				Application.LoadLevel ("colorGame" + canvasNum);

			}

		});
	}
	
	/// <summary>
	/// Drops the rest-panel callback, saves the scroll offset for init to restore, and returns to
	/// the menu scene.
	/// </summary>
	private void onMenu() {

		ADControl.getInstance ().PanelRestShowCallBack -= onPanelRestShow;

		AudioManagerScript.getInstance().stopEffectCommon(2);
		
		AudioManagerScript.getInstance().playButton();
		
		PlayerPrefs.SetFloat ("ck_scroll", gameObject.GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition.x);
		
		Application.LoadLevel ("menu");
	}

	private void DebugHome() {
		for(int i = 0; i <= 12; i++) {
			PlayerPrefs.SetInt(Exchange.MapName + "Canvas" + i, 1);
		}
	}
	
	public void loadSound(int i) {
		
		if (i >= 13) {
			
			AudioManagerScript.getInstance().playButton();
			
			AudioManagerScript.getInstance().setEffectCanvas(null);
			
			Resources.UnloadUnusedAssets();
			
			LockScreen.getInstance().unlockAll();
		} else {
			string path = string.Empty;

			if (Application.systemLanguage.Equals (SystemLanguage.Chinese) || Application.systemLanguage.Equals (SystemLanguage.ChineseSimplified) || Application.systemLanguage.Equals (SystemLanguage.ChineseTraditional)) {

				if (Application.platform == RuntimePlatform.Android) {
					path = Application.streamingAssetsPath + "/sytatraFiles/soundCanvas" + i.ToString () + "B.sytatra";
				} else { 
					path = "file://" + Application.streamingAssetsPath + "/sytatraFiles/soundCanvas" + i.ToString () + "B.sytatra";
				}
			} else {

				if (Application.platform == RuntimePlatform.Android) {
					path = Application.streamingAssetsPath + "/sytatraFiles/soundCanvasEN" + i.ToString () + "B.sytatra";
				} else {
					path = "file://" + Application.streamingAssetsPath + "/sytatraFiles/soundCanvasEN" + i.ToString () + "B.sytatra";
				}
			}
			
			StartCoroutine(LoadSoundBytes (path));
		}
		
	}
	
	/// <summary>
	/// Reads the whole file through WWW, then passes the XOR-restored bytes to LoadSoundAsset in a
	/// second coroutine.
	/// </summary>
	private IEnumerator LoadSoundBytes(string path) {
		
		WWW bundle = new WWW(path);
		// A missing file leaves empty bytes, so the bundle load below gets no bundle.
		while (!bundle.isDone) {
			yield return bundle;
		}
		
		byte[] data = bundle.bytes;
		
		bundle.Dispose();
		
		byte[] decryptedData = Decryption(data);
		
		data = null;
		
		StartCoroutine(LoadSoundAsset(decryptedData));
	}
	
	private IEnumerator LoadSoundAsset(byte[] decryptedData) {

		// The bundle is built in memory from the restored bytes.
		AssetBundleCreateRequest acr = AssetBundle.LoadFromMemoryAsync (decryptedData);
		
		yield return acr;

		AssetBundle bundle = acr.assetBundle;
		
		// Without a bundle the picture opens without its voice clips, as pictures 13 and up do.
		if (bundle == null) {
			AudioManagerScript.getInstance().setEffectCanvas(null);
			LockScreen.getInstance().unlockAll();
			yield break;
		}
		
		// All assets go to AudioManagerScript; Unload(false) then frees the bundle but keeps the
		// objects already loaded from it.
		Object[] obs = bundle.LoadAllAssets ();
		
		AudioManagerScript.getInstance().setEffectCanvas(obs);
		
		bundle.Unload (false);
		
		Resources.UnloadUnusedAssets();

		// Tweening the z scale to 1 over 0.1 s serves as a short delay before the screen is
		// unlocked.
		transform.DOScaleZ (1, 0.1f).OnComplete (() => {
			LockScreen.getInstance().unlockAll();
		});
	}
	
	/// <summary>
	/// Works on a copy, so the caller's array stays unchanged.
	/// </summary>
	private byte[] Decryption(byte[] data) {
		
		byte[] d = new byte[data.Length];
		
		for(int i = 0; i < data.Length; i++) {
			d[i]=data[i];
			
		}
		
		packXor(d,d.Length,Exchange.all2ToB);
		
		return d;
	}
	
	/// <summary>
	/// XORs each byte with the key's characters in turn and wraps back to the first; with the
	/// eight-character Exchange.all2ToB, byte 9 uses character 1. Running it twice restores the
	/// input.
	/// </summary>
	void packXor(byte[] _data, int _len, string _pstr) {
		
		int j = 0;
		
		for (int k = 0; k < _len; k++) {
			
			if (j >= _pstr.Length) {
				
				j = 0;
				
			}
			
			_data [k] ^= (byte)_pstr [j++];
			
		}
		
	}
}
