// The host's scene builder: the objects kept across scenes, and each scene with just the objects, names, tags
// and fields that the game's scripts look up. The art is blank placeholders.
using System.Collections.Generic;
using UnityEngine;

public static partial class Program {

	private static GameObject obj(string name, GameObject parent, float x, float y, float z) {
		GameObject g = new GameObject(name);
		if (parent != null) {
			g.transform.parent = parent.transform;
		}
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	private static GameObject sprite(GameObject g) {
		g.AddComponent<tk2dSprite>();
		return g;
	}

	private static BoxCollider box(GameObject g, float w, float h) {
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = new Vector3(w, h, 1);
		return b;
	}

	private static GameObject button(string name, GameObject parent, float x, float y, float z, float w, float h, GameObject target, string method) {
		GameObject g = obj(name, parent, x, y, z);
		box(g, w, h);
		tk2dUIItem item = g.AddComponent<tk2dUIItem>();
		item.sendMessageTarget = target;
		item.SendMessageOnClickMethodName = method;
		return g;
	}

	private static tk2dSpriteAnimator anim(GameObject g, bool loop, params string[] clips) {
		tk2dSpriteAnimator a = g.AddComponent<tk2dSpriteAnimator>();
		a.Library = System.Array.ConvertAll(clips, n => new tk2dSpriteAnimationClip { name = n, frameCount = 24, fps = 24, loop = loop });
		return a;
	}

	// Inactive templates, as prefabs are.
	private static GameObject prefab(GameObject g) {
		g.SetActive(false);
		return g;
	}

	private static void buildKept() {
		locker = obj("locker", null, 0, 0, -100);
		locker.tag = "locker";
		box(locker, 1000, 1000).enabled = false;
		locker.AddComponent<Itself>();
		GameObject android = obj("Android", null, 0, 0, 0);
		android.tag = "Android";
		android.AddComponent<UnityToAndroid>();
		android.AddComponent<Itself>();
		obj("keyMonitor", null, 0, 0, 0).AddComponent<ItselfKeyMonitor>();
		GameObject audio = obj("AudioManager", null, 0, 0, 0);
		AudioManagerScript am = audio.AddComponent<AudioManagerScript>();
		audio.AddComponent<Itself>();
		am.bg = new AudioClip("bg");
		am.button = new AudioClip("button");
		am.penSmile = new AudioClip("penSmile");
		am.haha = new AudioClip("haha");
		am.effectCommon = new AudioClip[] { new AudioClip("menuLoop"), new AudioClip("mapLoop") };
		am.canvasButton = new AudioClip[Exchange.maxCanvasMap];
		for (int i = 1; i <= am.canvasButton.Length; i++) {
			am.canvasButton[i - 1] = new AudioClip("canvasButton" + i);
		}
	}

	private static GameObject exitPrefab() {
		GameObject exit = obj("panel_exit", null, 0, 0, -5);
		exit.AddComponent<PanelExit>();
		box(exit, 100, 100);
		obj("tuichu", exit, 0, 0, 0).SetActive(false);
		obj("xiuxi", exit, 0, 0, 0).SetActive(false);
		button("close", exit, -1, -1, -1, 1, 0.6f, exit, "onClose");
		button("quit", exit, 1, -1, -1, 1, 0.6f, exit, "onQuit");
		return prefab(exit);
	}

	private static GameObject pen(string name, GameObject content, float x) {
		GameObject p = obj(name, content, x, 0, -2);
		p.tag = "colorButton";
		box(p, 0.8f, 1.2f);
		sprite(p);
		foreach (string child in new string[] { "face", "mouse" }) {
			anim(sprite(obj(child, p, 0, 0, 0)), true, "pt1", "pt2", "pt3", "xz", "tj");
		}
		sprite(obj("mask", p, 0, 0, 0));
		sprite(obj("s", p, 0, 0, 0)).AddComponent<MeshRenderer>();
		return p;
	}

	private static void build(string level) {
		GameObject cam = obj("Main Camera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 3.2f;
		cam.AddComponent<tk2dCamera>();
		if (level == "menu") {
			GameObject menu = obj("panel_menu", null, 0, 0, 0);
			PanelMenu pm = menu.AddComponent<PanelMenu>();
			pm.bg = sprite(obj("bg", menu, 0, 0, 5));
			pm.role1 = sprite(obj("role1", menu, -3, -1, 0));
			pm.role2 = sprite(obj("role2", menu, 3, -1, 0));
			pm.role2.AddComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(-150, 120);
			pm.bgSound = sprite(button("bgSound", menu, -4, 2.6f, -1, 0.8f, 0.8f, menu, "onButtonBg"));
			pm.effectSound = sprite(button("effectSound", menu, -3, 2.6f, -1, 0.8f, 0.8f, menu, "onButtonEffect"));
			pm.start = button("start", menu, 0, -1.5f, -1, 2, 1, menu, "onStart");
			pm.panelExitInstantiate = exitPrefab();
			GameObject select = obj("panel_selectHard", null, 0, 0, 0);
			select.AddComponent<tk2dButton>().buttonDownSprite = PackageFolder;
			PanelSelectHard ps = select.AddComponent<PanelSelectHard>();
			ps.ca = cam;
			ps.fishContain = obj("fishContain", select, 2, 1, 0);
			ps.fish = sprite(obj("fish", ps.fishContain, 0, 0, 0));
			anim(ps.fish, false, "an1", "an2", "an3");
			ps.fish.AddComponent<tk2dButton>().enabled = false;
		} else if (level == "home") {
			GameObject home = obj("panel_home", null, 0, 0, 0);
			box(home, 9.6f, 4);
			GameObject content = obj("content", home, 0, 0, 0);
			tk2dUIScrollableArea area = home.AddComponent<tk2dUIScrollableArea>();
			area.contentContainer = content;
			area.VisibleAreaLength = 9.6f;
			area.ContentLength = 1.5f * Exchange.maxCanvasMap + 1;
			PanelHome ph = home.AddComponent<PanelHome>();
			ph.bg = sprite(obj("bg", home, 0, 0, 5));
			ph.buttons = new GameObject[Exchange.maxCanvasMap];
			for (int i = 1; i <= ph.buttons.Length; i++) {
				ph.buttons[i - 1] = button("Canvas" + i, content, -4 + 1.5f * (i - 1), 0, -1, 1.2f, 1.2f, null, "");
				anim(ph.buttons[i - 1], true, "idle");
			}
			GameObject loading = obj("panel_loading", null, 0, 0, -5);
			loading.AddComponent<PanelLoading>();
			ph.panelLoadingInstantiate = prefab(loading);
			ph.panelExitInstantiate = exitPrefab();
			GameObject push = obj("panel_push", null, 0, 2, -5);
			push.AddComponent<PanelPush>();
			obj("Canvas21", push, -1, 0, 0).SetActive(false);
			obj("Canvas22", push, 1, 0, 0).SetActive(false);
			button("close", push, 3.5f, 0, -1, 0.6f, 0.6f, push, "onClose");
			ph.pushInstantiate = prefab(push);
		} else if (level.StartsWith("colorGame")) {
			GameObject draw = obj("panel_draw", null, 0, 0, 0);
			GameObject panel = obj("panel_downPen", draw, -4.5f, -2.5f, -2);
			panel.AddComponent<tk2dCameraAnchor>();
			box(panel, 20, 1.6f).center = new Vector3(0.5f, 0, -5);
			GameObject content = obj("content", panel, 0, 0, 0);
			tk2dUIScrollableArea area = panel.AddComponent<tk2dUIScrollableArea>();
			area.contentContainer = content;
			area.VisibleAreaLength = 9.6f;
			area.ContentLength = 8;
			PanelColorDown pcd = panel.AddComponent<PanelColorDown>();
			pcd.panel_draw = draw;
			pcd.buttons = new GameObject[6];
			for (int i = 1; i <= pcd.buttons.Length; i++) {
				pcd.buttons[i - 1] = pen("pen" + i, content, 0);
			}
			pcd.currentButton = pen("buttonColor", content, 0.5f + 0.93f * pcd.buttons.Length);
			pcd.hand = obj("hand", content, 0, 0, 0);
			pcd.hand.AddComponent<MeshRenderer>();
			pcd.star = obj("star", content, 0, 0, 0);
			pcd.touchTX = prefab(obj("touch", null, 0, 0, 0));
			GameObject item1 = obj("item1", null, -2, 1, 0);
			item1.AddComponent<ItemColor>().colors = new Color[] { new Color(1, 0, 0, 0.5f), new Color(0, 1, 0, 0.5f), new Color(0, 0, 1, 0.5f) };
			ItemMove move1 = item1.AddComponent<ItemMove>();
			move1.height = new Vector2(-1, 1);
			GameObject item2 = obj("item2", null, 2, 1, 0);
			item2.AddComponent<ItemColor>().colors = new Color[] { new Color(1, 1, 0, 0.2f), new Color(0, 1, 1, 0.2f), new Color(1, 0, 1, 0.2f), new Color(0.5f, 0.5f, 0.5f, 0.2f) };
			ItemMove move2 = item2.AddComponent<ItemMove>();
			move2.height = new Vector2(-1, 1);
			move2.isHalf = true;
		}
	}
}
