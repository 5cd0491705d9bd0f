/*
 * Runs a horizontally scrolling strip of pen buttons. The strip slides into view when an
 * "itemToScale" message delivers a list of colors and slides out again on "itemToNormal". While
 * the strip is shown, Update turns short taps into onPress. onPress raises the tapped pen, lowers
 * the others, moves the hand and star sprites onto it, and broadcasts its tint (or "normalColor"
 * for the button named buttonColor) through Messenger. onEraser and onNormal lower the selected
 * pen and keep it in saveButton so that a later false call can raise it again. savePosY is
 * captured once at startup, and onUp and onDown tween the panel between that height and 2 units
 * below it.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Panel color down-功能描述. : 
/// 1、点击颜色按钮,在当前界面产生触划效果，使自身状态变大，并通过消息推送给"Panel_draw"界面改变画笔颜色
/// </summary>
public class PanelColorDown : MonoBehaviour
{		
		/// <summary>
		/// Screen position in pixels of the last press that landed on panel_downPen. It is compared
		/// with the release point to tell a tap from a drag.
		/// </summary>
		private Vector2 pressPosition;//触划时下滚动条

		public GameObject panel_draw;//父节点对象
		public GameObject currentButton;//当前按钮
		/// <summary>
		/// Pen that was selected when onEraser or onNormal was called with true. A later false call
		/// makes it current again, and onUp clears it.
		/// </summary>
		private GameObject saveButton;//储存按钮

		public GameObject[] buttons;//普通画笔数组
		/// <summary>
		/// One flag per entry in buttons, matched by index. onUp sets the first list.Count entries
		/// to true and the rest to false, and onNormal uses the flags to choose posY2 or posY3.
		/// </summary>
		private bool[] isNormalColor;//记录颜色按钮是否为普通颜色

		public GameObject hand;//使用画笔的手
		public GameObject star;//星星
		public GameObject touchTX;//粒子

		/// <summary>
		/// Shown height, captured in UIAlignment after scaling but before the panel is moved 2
		/// units down. onUp tweens back to it and onDown tweens to 2 units below it.
		/// </summary>
		private float savePosY;//保存界面的Y坐标
		private bool isScroll=true; //判断是否滚动
		//判断是否要界面向下隐藏处理
		private bool isLow=true;
		//panel_downPen界面各个Y
		private float posY1=-0.0260f;
		/// <summary>
		/// posY1 is the resting local Y of unselected pens, posY2 is the raised height of the
		/// selected pen, and posY3 is the lower height onNormal gives to pens whose isNormalColor
		/// flag is false.
		/// </summary>
		private float posY2=0.38f;
		private float posY3=-0.34f;

		/// <summary>
		/// The panel starts 2 units below savePosY with isLow true, so Update ignores input until
		/// an itemToScale message arrives and onUp runs.
		/// </summary>
		void Start ()
		{		
				//显示预览图
				Messenger.AddListener<List<Color>> ("itemToScale", onUp);
                //恢复色彩
                Messenger.AddListener("itemToNormal", onDown);
				//进入界面自动平衡操作
				UIAlignment();
				init ();
		}

		//进入界面自动平衡操作
		private void UIAlignment(){
			// Both orientations scale the panel by the same factor. They differ only in the scroll
			// area's visible length, which is divided by num when width is at least height and
			// multiplied by num otherwise.
			if(UIadaptation.getXY().x>=UIadaptation.getXY().y){
				// num lies halfway between getOnly() and 1. For example, getOnly() = 0.8 gives num
				// = 1 - 0.2/2 = 0.9, so a visible length of 9 becomes 10 in the wide case and 8.1
				// in the tall case.
				float num=1-(1-UIadaptation.getOnly())/2;
				//界面缩放
				gameObject.transform.localScale=new Vector3(num*gameObject.transform.localScale.x,num*gameObject.transform.localScale.y,1);
				//调整拖动区域大小
				transform.GetComponent<tk2dUIScrollableArea>().VisibleAreaLength=transform.GetComponent<tk2dUIScrollableArea>().VisibleAreaLength/num;
				//储存这个界面自动调整后的y轴
				savePosY=transform.localPosition.y;
				//当前界面下移2个单位
				transform.localPosition-=new Vector3(0,2,0);
				//判断是否重设
				transform.GetComponent<tk2dCameraAnchor>().enabled=false;
			}else{
				// Disabling the camera anchor keeps it from positioning the panel, so the manual
				// 2-unit offset and the later savePosY tweens stay in control of its height.
				float num=1-(1-UIadaptation.getOnly())/2;
				//界面缩放
				gameObject.transform.localScale=new Vector3(num*gameObject.transform.localScale.x,num*gameObject.transform.localScale.y,1);
				//调整拖动区域大小
				transform.GetComponent<tk2dUIScrollableArea>().VisibleAreaLength=transform.GetComponent<tk2dUIScrollableArea>().VisibleAreaLength*num;
				//储存这个界面自动调整后的y轴
				savePosY=transform.localPosition.y;
				//当前界面下移2个单位
				transform.localPosition-=new Vector3(0,2,0);
				//判断是否重设
				transform.GetComponent<tk2dCameraAnchor>().enabled=false;
			}

		}
		//调整后
		private void UIAlignmentAfter(){
			// Both branches are identical: the scroll content container eases back to local Y 0
			// over one second with an OutBack overshoot.
			if(UIadaptation.getXY().x>=UIadaptation.getXY().y){
				//下滑界面
				transform.GetComponent<tk2dUIScrollableArea>().contentContainer.transform.DOLocalMoveY(0,1,false).SetEase(Ease.OutBack);
			}else{
				//下滑界面
				transform.GetComponent<tk2dUIScrollableArea>().contentContainer.transform.DOLocalMoveY(0,1,false).SetEase(Ease.OutBack);
			}
		}

		//初始化
		private void init ()
		{		
				// Start-up state: the star and the hand's renderer are hidden, every pen gets a
				// random idle animation and a place in the row, and then the Inspector-assigned
				// currentButton is raised.
				star.SetActive (false);
				hand.GetComponent<MeshRenderer> ().enabled = false;
				//初始化其他普通颜色画笔
				isNormalColor = new bool[buttons.Length];
				string str="an";
				int num=0;
				for (int i = 0; i <= buttons.Length - 1; i++) {
						isNormalColor [i] = false;
						// num is 1 to 11 because integer Random.Range excludes its upper bound.
						// Values 5 to 11 (7 of 11) leave the face paused on a random frame; values
						// 1 to 4 leave it playing. In both branches str is rebuilt as one of the
						// clips pt1 to pt3.
						num=Random.Range (1, 12);
						str="pt"+num.ToString();
						if(num>=5){
							str="pt"+Random.Range(1,4).ToString();
							// PlayFromFrame, then Pause, then SetFrame leaves a still frame from 1
							// to 11 of the chosen clip on screen.
							buttons [i].transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().PlayFromFrame (str, Random.Range (1, 18));
							buttons [i].transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().Pause();
							buttons [i].transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().SetFrame (Random.Range (1, 12));
						}else{
							str="pt"+Random.Range(1,4).ToString();
							buttons [i].transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().PlayFromFrame (str, Random.Range (1, 25));
						}
						//缩放颜色按钮
						buttons [i].transform.localScale=new Vector3(1f,1f,1f);
						//画笔特效
						buttons[i].transform.Find("mouse").GetComponent<tk2dSpriteAnimator>().Play("pt"+Random.Range(1,4));
						buttons[i].transform.Find("mouse").GetComponent<tk2dSprite>().scale=new Vector3(1f,1f,1f);
						// Just below, pens are spaced 0.93 units apart starting at x 0.5, so index
						// 3 sits at 0.5 + 2.79 = 3.29, all at posY1 and z -2.
						buttons[i].transform.Find("mouse").transform.localPosition=new Vector3(0f,-0.091f,0f);
						//设置按钮初始坐标
						buttons [i].transform.localPosition=new Vector3(0.5f+0.93f*i,posY1,-2);
						//颜色按钮缩放
						buttons[i].GetComponent<tk2dSprite>().scale=new Vector3(1f,1f,1f);
						buttons [i].transform.Find ("mask").GetComponent<tk2dSprite> ().scale=new Vector3(1.05f,1.05f,1f);
						buttons [i].transform.Find ("mask").transform.localPosition=new Vector3(0.004f,0.359f,0);
						buttons [i].transform.Find ("s").gameObject.GetComponent<MeshRenderer> ().enabled=false;
						//笔上颜色缩放
						buttons [i].transform.Find ("face").GetComponent<tk2dSprite> ().scale=new Vector3(1.25f,1.25f,1f);
						buttons [i].transform.Find ("face").transform.localPosition=new Vector3(0,0.18f,0);

				}

				//初始化默认颜色按钮
				currentButton.transform.localPosition = new Vector3 (currentButton.transform.localPosition.x, posY2, -2);
				// The default pen is placed at posY2 without a tween. Its s child shows pen3_2,
				// the sprite this class gives the selected pen; lowered pens get pen3_1.
				currentButton.transform.Find("mouse").GetComponent<tk2dSpriteAnimator>().PlayFromFrame(Random.Range(1,31));
				currentButton.transform.Find ("s").GetComponent<tk2dSprite> ().SetSprite ("pen3_2");
				//使用画笔
				hand.transform.parent = currentButton.transform;
				hand.transform.localPosition = new Vector3 (0.161f, 0.02f, 0.000f);			
				// The hand rocks to 5 degrees and back indefinitely. onUp kills this tween and
				// restarts it from -5 degrees.
				hand.transform.DORotate (new Vector3 (0, 0, 5), 1f, RotateMode.Fast).SetLoops (-1, LoopType.Yoyo);// DOTween新型缓动方法
				//星体出现
				star.transform.parent = currentButton.transform.Find ("face");
				star.transform.localPosition = new Vector3 (0f, 0, 0);
				star.transform.localScale = new Vector3 (1f, 1f, 1f);
				star.SetActive (true);

		}

		/**
		 *	触划滑动
		 */
		void Update ()
		{		
				// Input is handled only while the panel is shown: onUp clears isLow and onDown
				// sets it again.
				if (!isLow) {
						if (Input.GetMouseButtonDown (0)) {
								//射线检测，如果点在panel_down上，则开启滑动
								Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
								//点击屏幕后所有在场的带有collider的物体都将被进行射线碰撞测试
								RaycastHit hit;
								if (Physics.Raycast (ray, out hit)) {
										// The press position is recorded only when the press lands
										// on the scroll panel. Otherwise pressPosition keeps the previous
										// press point.
										if (hit.transform.gameObject.name.Equals ("panel_downPen")) {
												isScroll = false;
												pressPosition = Input.mousePosition;
										}
								}
						}
						//false为弹起; true为按下
						else if (Input.GetMouseButtonUp (0)) {
								// A release within 10 pixels of the press counts as a tap. For
								// example, a press at (100,200) and a release at (106,208) give
								// distance 10 and select a pen, while (107,208) is treated as a
								// drag.
								Vector3 releasePosition = Input.mousePosition;
								//判断是否发生滑动
								if (Vector3.Distance (pressPosition, releasePosition) <= 10) {
										isScroll = false;
										//射线检测，判断是哪个点击了
										Ray ray = Camera.main.ScreenPointToRay (releasePosition);
										// RaycastAll finds a pen even when another collider, such
										// as the panel, is also hit. The first colorButton hit in
										// the returned array is used.
										RaycastHit[] hits = Physics.RaycastAll (ray);
										foreach (RaycastHit hit in hits) {
												//所选中物体的tag
												if (hit.transform.gameObject.tag.Equals ("colorButton")) {
														//传入当前button
														onPress (hit.transform.gameObject);
														break;
												}
										}
								} else {
										isScroll = true;
								}
						}

				}
		}

		//点击了其中一个按钮触发
		private void onPress (GameObject button)
		{		
				//恢复之前按钮
				if (currentButton != null) {
						// Tapping the pen that is already selected returns early, so no sound,
						// broadcast or effect repeats.
						if (currentButton.Equals (button)) {
								return;
						}
						// DOKill before each DOLocalMoveY stops a running tween on the same
						// transform so two moves do not compete for Y. This pattern recurs
						// throughout the class.
						currentButton.transform.DOKill (false);
						currentButton.transform.DOLocalMoveY (posY1, 0.2f, false);
						// For buttonColor only the s sprite is reset. Other pens also resume their
						// face and restart their idle pt clips.
						if (currentButton.name.Equals ("buttonColor")) {
								currentButton.transform.Find ("s").GetComponent<tk2dSprite> ().SetSprite ("pen3_1");
						} else {
								string str="pt"+Random.Range(1,4).ToString();
								currentButton.transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().Resume();
								currentButton.transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().PlayFromFrame (str, Random.Range (1, 25));
								currentButton.transform.Find("mouse").GetComponent<tk2dSpriteAnimator>().Play("pt"+Random.Range(1,4));
								currentButton.transform.Find ("s").GetComponent<tk2dSprite> ().SetSprite ("pen3_1");
						}
				}
				AudioManagerScript.getInstance ().playPenSmile ();
				//将选中颜色发给draw
				if (button.name.Equals ("buttonColor")) {
						//发送消息
						Messenger.Broadcast ("normalColor");
						// buttonColor sends the parameterless normalColor message instead of a
						// Color, and this branch leaves the star where it is.
						button.transform.DOKill (false);
						button.transform.DOLocalMoveY (posY2, 0.2f, false).SetEase (Ease.OutBack);
						currentButton = button;
						currentButton.transform.Find ("s").GetComponent<tk2dSprite> ().SetSprite ("pen3_2");
						//使用画笔
						hand.transform.parent = currentButton.transform;
						hand.transform.localPosition = new Vector3 (0.161f, 0.02f, 0.000f);
						// A touchTX copy is spawned one unit above the pen and destroyed after one
						// second.
						GameObject obj = (GameObject)GameObject.Instantiate (touchTX, button.transform.position + new Vector3 (0, 1, 0), button.transform.localRotation);
						GameObject.Destroy (obj, 1f);
				} else {
						// The broadcast color is the pen sprite's tint, which onUp set from the
						// incoming list.
						Color tempColor = button.GetComponent<tk2dSprite> ().color;
						Messenger.Broadcast<Color> ("color", tempColor);
						button.transform.DOKill (false);
						button.transform.DOLocalMoveY (posY2, 0.2f, false).SetEase (Ease.OutBack);
						currentButton = button;
						currentButton.transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().Resume();
						currentButton.transform.Find("mouse").GetComponent<tk2dSpriteAnimator>().Play("xz");
						currentButton.transform.Find ("face").GetComponent<tk2dSpriteAnimator>().Play ("xz");
						currentButton.transform.Find ("s").GetComponent<tk2dSprite> ().SetSprite ("pen3_2");
						//使用画笔
						hand.SetActive (true);
						hand.transform.parent = currentButton.transform;
						hand.transform.localPosition = new Vector3 (0.161f, 0.02f, 0.000f);
						//星体出现
						star.transform.parent = currentButton.transform.Find ("face");				
						star.transform.localPosition = new Vector3 (0f, 0, 0);
						star.transform.localScale = new Vector3 (1f, 1f, 1f);
						star.SetActive (true);
						GameObject obj = (GameObject)GameObject.Instantiate (touchTX, button.transform.position + new Vector3 (0, 1, 0), button.transform.localRotation);
						GameObject.Destroy (obj, 1f);
						//关闭eraser
						panel_draw.SendMessage ("eraserAndnormalOFF");
				}
				//恢复其它颜色按钮h坐标
				for (int i=1; i<=buttons.Length; i++) {
						// Both branches do the same thing. Every pen except the new current one
						// drops to posY1, and its pt clips restart only if its mouse clip is not
						// already a pt clip, for example after xz or tj.
						if (isNormalColor [i - 1]) {
								if (currentButton != buttons[i-1]) {
										buttons [i-1].transform.DOKill (false);
										buttons [i-1].transform.DOLocalMoveY (posY1, 0.2f, false);
								//判断是否在动画
								if (!buttons [i - 1].transform.Find ("mouse").GetComponent<tk2dSpriteAnimator> ().CurrentClip.name.StartsWith ("pt")) {
											buttons [i - 1].transform.Find("mouse").GetComponent<tk2dSpriteAnimator>().Play("pt"+Random.Range(1,4));
											string str="pt"+Random.Range(1,4).ToString();
											buttons [i - 1].transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().PlayFromFrame (str, Random.Range(1,12));
								}
								}
								
						} else {
								if (currentButton != buttons[i-1]) {
										buttons [i-1].transform.DOKill (false);
										buttons [i-1].transform.DOLocalMoveY (posY1, 0.2f, false);
								//判断是否在动画
								if (!buttons [i - 1].transform.Find ("mouse").GetComponent<tk2dSpriteAnimator> ().CurrentClip.name.StartsWith ("pt")) {
											buttons [i - 1].transform.Find("mouse").GetComponent<tk2dSpriteAnimator>().Play("pt"+Random.Range(1,4));
											string str="pt"+Random.Range(1,4).ToString();
											buttons [i - 1].transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().PlayFromFrame (str, Random.Range(1,12));
								}
								}
						}
				}
		}//onPress


		//切换为橡皮
		private void onEraser (bool isEraser)
		{
				// With true, the selected pen is lowered and set idle, the hand is hidden, and the
				// pen is kept in saveButton with currentButton set to null. With false, the kept
				// pen is raised again with the xz clips. The star is not touched in either branch.
				if (isEraser) {
						//颜色恢复
						if (currentButton != null) {
								currentButton.transform.DOKill (false);
								currentButton.transform.DOLocalMoveY (posY1, 0.2f, false);
								string str="pt"+Random.Range(1,4).ToString();
								currentButton.transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().Resume();
								currentButton.transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().PlayFromFrame (str, Random.Range (1, 25));
								currentButton.transform.Find("mouse").GetComponent<tk2dSpriteAnimator>().Play("pt"+Random.Range(1,4));
								currentButton.transform.Find ("s").GetComponent<tk2dSprite> ().SetSprite ("pen3_1");
								//取消画笔
								hand.SetActive (false);
								saveButton = currentButton;
								currentButton = null;
						}
				} else {
						//如果上个按钮为null
						if (saveButton != null) {
								//恢复上个按钮
								currentButton = saveButton;
								// saveButton is cleared here, so a second false call finds nothing
								// to restore.
								saveButton = null;
								currentButton.transform.DOKill (false);
								currentButton.transform.DOLocalMoveY (posY2, 0.2f, false).SetEase(Ease.OutBack);
								//当前颜色使用画笔
								currentButton.transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().Resume();
								currentButton.transform.Find("mouse").GetComponent<tk2dSpriteAnimator>().Play("xz");
								currentButton.transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().Play ("xz");
								currentButton.transform.Find ("s").GetComponent<tk2dSprite> ().SetSprite ("pen3_2");
								//使用画笔
								hand.SetActive (true);
						}
				}
		}//onEraser

		//切换为normal
		private void onNormal (bool isNormal)
		{		
				// With true, the selected pen is lowered and kept in saveButton, and the hand and
				// star are hidden. Then pens flagged in isNormalColor rise to posY2 playing tj,
				// while the others sink to posY3.
				if (isNormal) {
						//颜色按钮恢复
						if (currentButton != null) {
								currentButton.transform.DOKill (false);
								currentButton.transform.DOLocalMoveY (posY1, 0.2f, false);
								string str="pt"+Random.Range(1,4).ToString();
								currentButton.transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().PlayFromFrame (str, Random.Range (1, 25));
								currentButton.transform.Find("mouse").GetComponent<tk2dSpriteAnimator>().Play("pt"+Random.Range(1,4));
								currentButton.transform.Find ("s").GetComponent<tk2dSprite> ().SetSprite ("pen3_1");
								//取消画笔
								hand.SetActive (false);
								//关闭星星
								star.SetActive (false);
								saveButton = currentButton;
								currentButton = null;
						}
						//恢复其他所有坐标
						for (int j=1; j<=buttons.Length; j++) {
								if (isNormalColor [j - 1]) {
										buttons [j-1].transform.DOKill (false);
										buttons [j-1].transform.DOLocalMoveY (posY2, 0.2f, false);
										buttons [j-1].transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().Play ("tj");
										buttons [j-1].transform.Find("mouse").GetComponent<tk2dSpriteAnimator>().Play("tj");
								}else{
										buttons [j-1].transform.DOKill (false);
										buttons [j-1].transform.DOLocalMoveY (posY3, 0.2f, false);
								}
						}
				} else {
						//恢复按钮
						if (saveButton != null) {
								// With false, the kept pen is restored with its hand and star, and
								// then every other pen returns to posY1 the same way onPress
								// lowers them.
								currentButton = saveButton;
								saveButton = null;
								currentButton.transform.DOKill (false);
								currentButton.transform.DOLocalMoveY (posY2, 0.2f, false).SetEase(Ease.OutBack);
								//当前颜色使用画笔
								currentButton.transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().Resume();
								currentButton.transform.Find("mouse").GetComponent<tk2dSpriteAnimator>().Play("xz");
								currentButton.transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().Play ("xz");
								currentButton.transform.Find ("s").GetComponent<tk2dSprite> ().SetSprite ("pen3_2");
								//使用画笔
								hand.SetActive (true);
								//星星
								star.transform.parent = currentButton.transform.Find ("face");
								star.transform.localPosition = new Vector3 (0f, 0, 0);
								star.transform.localScale = new Vector3 (1f, 1f, 1f);
								star.SetActive (true);
								
						}
						//恢复其它颜色按钮
						for (int i=1; i<=buttons.Length; i++) {
								if (isNormalColor [i - 1]) {
										if (currentButton != buttons[i-1]) {
												buttons [i-1].transform.DOKill (false);
												buttons [i-1].transform.DOLocalMoveY (posY1, 0.2f, false);
												//判断是否在动画
												if (!buttons [i - 1].transform.Find ("mouse").GetComponent<tk2dSpriteAnimator> ().CurrentClip.name.StartsWith ("pt")) {
														buttons [i - 1].transform.Find("mouse").GetComponent<tk2dSpriteAnimator>().Play("pt"+Random.Range(1,4));
														string str="pt"+Random.Range(1,4).ToString();
														buttons [i - 1].transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().PlayFromFrame (str, Random.Range(1,12));
												}
										}	
								} else {
										if (currentButton != buttons[i-1]) {
												buttons [i-1].transform.DOKill (false);
												buttons [i-1].transform.DOLocalMoveY (posY1, 0.2f, false);
												//判断是否在动画
												if (!buttons [i - 1].transform.Find ("mouse").GetComponent<tk2dSpriteAnimator> ().CurrentClip.name.StartsWith ("pt")) {
														buttons [i - 1].transform.Find("mouse").GetComponent<tk2dSpriteAnimator>().Play("pt"+Random.Range(1,4));
														string str="pt"+Random.Range(1,4).ToString();
														buttons [i - 1].transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().PlayFromFrame (str, Random.Range(1,12));
												}
										}
								}
						}
				}
		}//onNormal
		//显示界面
		private void onUp (List<Color> list)
		{	
				//下滑界面至顶部
				transform.GetComponent<tk2dUIScrollableArea>().SetScrollPercentWithoutEvent(0f);
				// Clearing isLow turns on Update's tap handling. The panel then eases from its
				// hidden height up to savePosY in half a second.
				isLow=false;
				transform.DOKill (false);
				transform.DOLocalMoveY (savePosY, 0.5f, false).SetEase (Ease.OutBack);
				// num is 1 to list.Count, so the new selection is a random pen among those that
				// receive a color below. With 3 colors, num is 1, 2 or 3 and one of buttons[0..2]
				// is chosen. buttons needs at least num entries.
				int num = Random.Range (1, list.Count + 1);
				//恢复之前笔的状态
				if (currentButton) {
						currentButton.transform.DOKill (false);
						// The previous pen drops in 0.01 s instead of the 0.2 s used elsewhere,
						// and it loses the hand and star before the new pen takes them.
						currentButton.transform.DOLocalMoveY (posY1, 0.01f, false);
						currentButton.transform.Find ("mouse").GetComponent<tk2dSpriteAnimator> ().Play ("pt" + Random.Range (1, 4));
						string str="pt"+Random.Range(1,4).ToString();
						currentButton.transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().PlayFromFrame (str, Random.Range (1, 25));
						currentButton.transform.Find ("s").GetComponent<tk2dSprite> ().SetSprite ("pen3_1");
						//取消画笔
						hand.SetActive (false);
						//星星
						star.SetActive (false);
						//清空储存按钮
						saveButton=null;
						currentButton=null;
				}
				// saveButton is cleared so a pen kept by an earlier onEraser or onNormal call
				// cannot be restored after this refresh.
				currentButton = buttons [num - 1];
				//清空储存按钮
				saveButton=null;
				currentButton.transform.DOKill (false);
				currentButton.transform.localPosition = new Vector3 (
						currentButton.transform.localPosition.x, 
						posY2, 
						-2);
				//当前颜色使用画笔
				currentButton.transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().Resume ();
				currentButton.transform.Find("mouse").GetComponent<tk2dSpriteAnimator>().Play("xz");
				currentButton.transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().Play ("xz");
				currentButton.transform.Find ("s").GetComponent<tk2dSprite> ().SetSprite ("pen3_2");
				//使用画笔
				hand.SetActive (true);
				hand.transform.DOKill (false);
				hand.transform.parent = currentButton.transform;
				hand.transform.localPosition = new Vector3 (0.161f, 0.02f, 0.000f); 
				// The hand's angle is reset to -5 before the yoyo restarts, so it swings between
				// -5 and 5 degrees.
				hand.transform.localEulerAngles=new Vector3(0,0,-5);
				hand.transform.DORotate (new Vector3 (0, 0, 5), 1f, RotateMode.Fast).SetLoops (-1, LoopType.Yoyo);// DOTween新型缓动方法
				//星体
				star.transform.parent = currentButton.transform.Find ("face");
				star.transform.localPosition = new Vector3 (0f, 0, 0);
				star.transform.localScale = new Vector3 (1f, 1f, 1f);
				star.SetActive (true);
				//恢复其它颜色按钮
				for (int i=1; i<=buttons.Length; i++) {
						// Pens beyond the list keep their previous tint and are flagged false. For
						// example, 3 colors on 5 pens tint buttons 0 to 2 and flag 3 and 4 false.
						if (i >list.Count) {
								isNormalColor [i - 1] = false;
						} else {
								isNormalColor [i - 1] = true;
								buttons [i - 1].GetComponent<tk2dSprite> ().color = list [i - 1];
								buttons [i - 1].transform.Find ("mask").GetComponent<tk2dSprite> ().color = list [i - 1];
						}
						
						if (currentButton != buttons [i - 1]) {
								buttons [i - 1].transform.localPosition = new Vector3 (
										buttons [i - 1].transform.localPosition.x, 
										posY1, 
										-2);
						}	
				}
		
				// The color is read after the loop, so it is the tint just applied to the chosen
				// pen.
				Color c = currentButton.GetComponent<tk2dSprite> ().color;
				//发送消息
				Messenger.Broadcast<Color> ("color", c);
		}//onUp
		//关闭界面
		private void onDown ()
		{
				// Re-randomizes every pen's face animation as init does, except that the playing
				// branch first calls Resume to undo an earlier Pause.
				int num = 0;
				for (int i=0; i<= buttons.Length-1; i++) {
						num=Random.Range (1, 12);
						string str="pt"+num.ToString();
						if(num>=5){
							str="pt"+Random.Range(1,4).ToString();
							buttons [i].transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().PlayFromFrame (str, Random.Range (1, 18));
							buttons [i].transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().Pause();
							buttons [i].transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().SetFrame (Random.Range (1, 12));
						}else{
							buttons [i].transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().Resume ();
							str="pt"+Random.Range(1,4).ToString();
							buttons [i].transform.Find ("face").GetComponent<tk2dSpriteAnimator> ().PlayFromFrame (str, Random.Range (1, 25));
						}
				}
				// isLow turns tap handling off, and the panel eases to savePosY - 2, its hidden
				// height. The selected pen, hand and star are left unchanged.
				isLow=true;
				transform.DOKill (false);
				transform.DOLocalMoveY (savePosY - 2, 0.5f, false);
		}//onDown
		

}
