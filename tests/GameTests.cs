/*
 * Drives the whole game by text commands and checks the state it leaves behind. start resets
 * stored preferences, platform and language, calls Program.Start with a screen size and empties
 * the message log, and run hands each line to Program.Run in order. Results are read back from
 * PlayerPrefs, Application fields, objects found by name and the AudioManager's sources, while
 * heard records the colour messages sent over Messenger.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the example joins it: its scene builder and its commands. The engine is static, so these run
/// one at a time, each from a fresh start at the menu.
/// </summary>
public class GameTests {
	/// <summary>
	/// Each broadcast in arrival order: a "color" message as the colour's ToString text, a
	/// "normalColor" one as that word. Its listeners are added once, in the static constructor
	/// below.
	/// </summary>
	private static List<string> heard = new List<string>();

	static GameTests() {
		Messenger.AddListener<Color>("color", (c) => heard.Add(c.ToString()));
		Messenger.AddListener("normalColor", () => heard.Add("normalColor"));
	}

	/// <summary>
	/// Clears all stored preferences, so an earlier test's toggles and saved scroll cannot leak in,
	/// and empties heard only after Program.Start, so messages sent while the menu loads are not
	/// counted.
	/// </summary>
	private static void start(int width = 960, int height = 640) {
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.systemLanguage = SystemLanguage.English;
		Program.Start(width, height);
		heard.Clear();
	}

	private static void run(params string[] lines) {
		foreach (string line in lines) {
			Program.Run(line);
		}
	}

	private static T get<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	// music, menu loop, map loop, short effects
	private static AudioSource[] sounds() {
		return GameObject.Find("AudioManager").GetComponents<AudioSource>();
	}

	[Fact]
	public void MenuTogglesFlipPrefSpriteAndSound() {
		start();
		// -1 as the default tells a missing key apart from both stored states, so these lines show
		// that the menu wrote 1 for each toggle.
		Assert.Equal(1, PlayerPrefs.GetInt("bgSound", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("effectSound", -1));
		Assert.True(sounds()[0].isPlaying && sounds()[1].isPlaying);
		run("tap bgSound", "tap effectSound");
		Assert.Equal(0, PlayerPrefs.GetInt("bgSound", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("effectSound", -1));
		Assert.Equal("ck_button_music_mute", get<tk2dSprite>("bgSound").spriteName);
		Assert.Equal("ck_button_effect_mute", get<tk2dSprite>("effectSound").spriteName);
		Assert.False(sounds()[0].isPlaying || sounds()[1].isPlaying);
		run("tap bgSound", "tap effectSound");
		Assert.Equal(1, PlayerPrefs.GetInt("bgSound", -1));
		Assert.Equal("ck_button_effect", get<tk2dSprite>("effectSound").spriteName);
		Assert.True(sounds()[0].isPlaying && sounds()[1].isPlaying);
	}

	[Fact]
	public void MenuKeepsStoredTogglesAndStartLoadsMap() {
		start();
		run("tap effectSound");
		// Reloading the menu checks that the stored 0 is read back into Exchange.effectSound; the
		// menu loop and later the map loop then stay silent.
		Application.LoadLevel("menu");
		run("wait 0.3");
		Assert.Equal(0, Exchange.effectSound);
		Assert.False(sounds()[1].isPlaying);
		run("tap start");
		Assert.Equal("home", Application.loadedLevelName);
		Assert.False(sounds()[2].isPlaying);
	}

	[Fact]
	public void ExitDialogClosesOrQuits() {
		start();
		run("key Escape");
		// Escape opens the exit dialog (tuichu, not xiuxi) and clears IsCanShowRest; a tap on
		// start behind it leaves the level at menu.
		Assert.True(GameObject.Find("tuichu") != null && GameObject.Find("xiuxi") == null);
		Assert.False(ADControl.getInstance().IsCanShowRest);
		run("tap start");
		Assert.Equal("menu", Application.loadedLevelName);
		run("tap close");
		Assert.Null(GameObject.Find("panel_exit"));
		Assert.True(ADControl.getInstance().IsCanShowRest);
		run("key Escape", "tap quit");
		Assert.True(Application.quitting);
	}

	[Fact]
	public void RestDialogStaysOnCloseAndGoesOnQuit() {
		start();
		run("rest");
		Assert.NotNull(GameObject.Find("xiuxi"));
		// A second rest and a close still leave panel_exit in the scene with IsShow false; only
		// quit removes it and restores IsCanShowRest.
		run("rest", "tap close");
		Assert.NotNull(GameObject.Find("panel_exit"));
		Assert.False(ADControl.getInstance().IsShow);
		run("tap quit");
		Assert.Null(GameObject.Find("panel_exit"));
		Assert.True(ADControl.getInstance().IsCanShowRest);
	}

	[Fact]
	public void StartScreenCheckDarkensOnlyAnotherPackageOnAndroid() {
		start();
		Application.persistentDataPath = "/data/data/other/files";
		Application.LoadLevel("menu");
		run("wait 0.3");
		Assert.Equal(new Vector3(0, 0, -10), GameObject.Find("Main Camera").transform.position);
		// Only on Android does the other package's path move the camera to y 10 on black.
		// Program.Start, called directly rather than through start, keeps that platform and path,
		// yet the camera is back at y 0.
		Application.platform = RuntimePlatform.Android;
		Application.LoadLevel("menu");
		run("wait 0.3");
		Assert.Equal(new Vector3(0, 10, -10), GameObject.Find("Main Camera").transform.position);
		Assert.Equal(Color.black, get<Camera>("Main Camera").backgroundColor);
		Program.Start(960, 640);
		Assert.Equal(new Vector3(0, 0, -10), GameObject.Find("Main Camera").transform.position);
	}

	[Fact]
	public void FishChainEndsOnAn3WithButtonEnabled() {
		start();
		Assert.False(get<tk2dButton>("fish").enabled);
		// After three seconds of waiting, the animator rests on an3 and the fish button is
		// enabled.
		run("wait 3");
		Assert.Equal("an3", get<tk2dSpriteAnimator>("fish").CurrentClip.name);
		Assert.True(get<tk2dButton>("fish").enabled);
	}

	[Fact]
	public void MapPushesOnceRestoresScrollAndPulsesLastPicture() {
		start();
		run("tap start");
		Assert.True(GameObject.Find("panel_push").transform.Find("Canvas22").gameObject.activeSelf);
		// After the close, a 300-pixel drag to the left, a tap on Canvas3 and the map command,
		// panel_push does not come back, the content sits at -3, and only Canvas3 is scaled up.
		run("tap close", "drag panel_home -300", "tap Canvas3", "map");
		Assert.Equal("home", Application.loadedLevelName);
		Assert.Null(GameObject.Find("panel_push"));
		Assert.Equal(-3, GameObject.Find("content").transform.localPosition.x, 3);
		Assert.True(GameObject.Find("Canvas3").transform.localScale.x > 1.05f);
		Assert.Equal(1, GameObject.Find("Canvas4").transform.localScale.x);
		// The scrollable area moves its content in proportion to the drag, so +100 pixels move it
		// by +1 to -2, the value expected in ck_scroll once Escape returns to the menu.
		run("drag panel_home 100", "key Escape");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(-2, PlayerPrefs.GetFloat("ck_scroll", 0), 3);
	}

	[Theory]
	[InlineData(SystemLanguage.English, "voiceEN3")]
	[InlineData(SystemLanguage.ChineseTraditional, "voice3")]
	public void PictureOpensThroughItsVoicePack(SystemLanguage language, string clip) {
		start();
		run("tap start", "tap close");
		// Set after home is reached and before the tap, so the language read at the tap picks the
		// voice clip.
		Application.systemLanguage = language;
		run("tap Canvas3");
		Assert.Equal("colorGame3", Application.loadedLevelName);
		Assert.Equal(clip, AudioManagerScript.getInstance().effectCanvas[0].name);
		Assert.Equal("canvasButton3", sounds()[3].clip.name);
	}

	[Fact]
	public void PictureFrom13OpensAtOnceWithoutPack() {
		start();
		// With the asset path pointing nowhere, Canvas15 still loads and no voice clips are set.
		Application.streamingAssetsPath = "/nonexistent";
		run("tap start", "tap close", "drag panel_home -500", "tap Canvas15");
		Assert.Equal("colorGame15", Application.loadedLevelName);
		Assert.Null(AudioManagerScript.getInstance().effectCanvas);
	}

	[Fact]
	public void MissingVoicePackOpensThePictureWithoutVoice() {
		start();
		// In the stubs a missing file gives WWW empty bytes; a second later the picture must be
		// loaded, the lock released and no voice set.
		Application.streamingAssetsPath = "/nonexistent";
		run("tap start", "tap close", "tap Canvas3", "wait 1");
		Assert.Equal("colorGame3", Application.loadedLevelName);
		Assert.False(LockScreen.getInstance().isLocking());
		Assert.Null(AudioManagerScript.getInstance().effectCanvas);
	}

	[Fact]
	public void EscapeAndAReachTheCurrentScreenOnlyWhenUnlocked() {
		start();
		run("tap start", "key A");
		Assert.Equal("menu", Application.loadedLevelName);
		// While everything is locked, Escape opens nothing; once unlocked, it opens the exit
		// dialog again.
		LockScreen.getInstance().lockAll();
		run("key Escape");
		Assert.Null(GameObject.Find("panel_exit"));
		LockScreen.getInstance().unlockAll();
		run("key Escape");
		Assert.NotNull(GameObject.Find("tuichu"));
	}

	private static PanelColorDown penPanel() {
		start();
		run("tap start", "tap close", "tap Canvas15");
		return get<PanelColorDown>("panel_downPen");
	}

	[Fact]
	public void PenPanelRaisesWithItemColoursAndSendsPenColours() {
		PanelColorDown panel = penPanel();
		float low = panel.transform.localPosition.y;
		// item1 lifts the panel by two units and picks a pen, raised to y 0.38, whose colour is
		// the first message heard.
		run("item item1");
		Assert.Equal(low + 2, panel.transform.localPosition.y, 3);
		Assert.Equal(new Color(0, 1, 0, 1), get<tk2dSprite>("pen2").color);
		Assert.Equal(Color.white, get<tk2dSprite>("pen4").color);
		Assert.Equal(panel.currentButton.GetComponent<tk2dSprite>().color.ToString(), heard[0]);
		Assert.Equal(0.38f, panel.currentButton.transform.localPosition.y, 3);
		// A pen other than the current one is tapped so that its colour is sent; then buttonColor
		// sends normalColor and becomes current.
		run(panel.currentButton.name == "pen1" ? "tap pen2" : "tap pen1", "tap buttonColor");
		Assert.Equal(new List<string> { heard[1], "normalColor" }, heard.GetRange(1, 2));
		Assert.Contains(heard[1], new[] { new Color(1, 0, 0, 1).ToString(), new Color(0, 1, 0, 1).ToString() });
		Assert.Equal("buttonColor", panel.currentButton.name);
		// Once back has lowered the panel, tapping pen3 changes neither the current button nor the
		// message count.
		run("back", "wait 0.5", "tap pen3");
		Assert.Equal(low, panel.transform.localPosition.y, 3);
		Assert.Equal("buttonColor", panel.currentButton.name);
		Assert.Equal(3, heard.Count);
	}

	[Fact]
	public void EraserAndNormalPutThePenDownAndBackUp() {
		PanelColorDown panel = penPanel();
		run("item item2");
		GameObject pen = panel.currentButton;
		// Eraser on drops the picked pen to y -0.026 and hides the hand; off returns the same pen
		// and the hand.
		run("eraser on");
		Assert.Null(panel.currentButton);
		Assert.False(panel.hand.activeSelf);
		Assert.Equal(-0.026f, pen.transform.localPosition.y, 3);
		run("eraser off");
		Assert.Same(pen, panel.currentButton);
		Assert.True(panel.hand.activeSelf);
		// Normal on also clears the pick, raises pen4 to 0.38 with its face on tj and keeps pen5
		// at -0.34; off shows the star and moves pen5 to -0.026.
		run("normal on");
		Assert.Null(panel.currentButton);
		Assert.Equal(0.38f, get<Transform>("pen4").localPosition.y, 3);
		Assert.Equal("tj", get<Transform>("pen4").Find("face").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.Equal(-0.34f, get<Transform>("pen5").localPosition.y, 3);
		run("normal off");
		Assert.Same(pen, panel.currentButton);
		Assert.True(panel.star.activeSelf);
		Assert.Equal(-0.026f, get<Transform>("pen5").localPosition.y, 3);
	}

	[Theory]
	[InlineData(1280, 720)]
	[InlineData(1024, 768)]
	public void ScreensTakeTheirWideOrNarrowBranch(int width, int height) {
		// Wide means an aspect of at least 960:640, tested by cross-multiplying integers: 1280
		// times 640 is 819200, at least 720 times 960 (691200), so it is wide; 1024 times 640 is
		// 655360, below 768 times 960 (737280), so it is narrow.
		bool wide = width * 640 >= height * 960;
		start(width, height);
		Assert.Equal(wide ? 0.844f : 1, GameObject.Find("role1").transform.localScale.x, 3);
		Assert.Equal(wide ? -150 : -133.333f, get<tk2dCameraAnchor>("role2").AnchorOffsetPixels.x, 3);
		run("tap start");
		Assert.Equal(wide ? 9.6f : 10.165f, get<tk2dUIScrollableArea>("panel_home").VisibleAreaLength, 3);
		run("tap close", "tap Canvas15");
		Assert.Equal(wide ? 10.414f : 9.067f, get<tk2dUIScrollableArea>("panel_downPen").VisibleAreaLength, 3);
		Assert.Equal(wide ? -0.844f : -1, get<ItemMove>("item1").height.x, 3);
		Assert.Equal(wide ? 0.922f : 0.944f, get<ItemMove>("item2").height.y, 3);
	}
}
