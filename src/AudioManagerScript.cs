using UnityEngine;

/// <summary>
/// Music and sound effects, on the global object kept across scenes. Effects play only while
/// Exchange.effectSound is 1.
/// </summary>
public class AudioManagerScript : MonoBehaviour {

	public AudioClip bg;

	public AudioClip button;

	public AudioClip penSmile;

	public AudioClip haha;

	// 1 is the menu loop, 2 the map loop.
	public AudioClip[] effectCommon;

	// Picture N's button sound is at N-1.
	public AudioClip[] canvasButton;

	// The voice clips of the current picture.
	public Object[] effectCanvas;

	private AudioSource music;

	private AudioSource[] common;

	private AudioSource effect;

	private static AudioManagerScript instance;

	public static AudioManagerScript getInstance() {
		return instance;
	}

	void Awake () {
		instance = this;
		music = gameObject.AddComponent<AudioSource>();
		music.loop = true;
		common = new AudioSource[effectCommon.Length];
		for(int i = 1; i <= common.Length; i++) {
			common[i-1] = gameObject.AddComponent<AudioSource>();
			common[i-1].clip = effectCommon[i-1];
			common[i-1].loop = true;
		}
		effect = gameObject.AddComponent<AudioSource>();
	}

	public void playBG(bool isPlay) {
		if(isPlay) {
			music.clip = bg;
			music.Play();
		} else {
			music.Stop();
		}
	}

	public void playEffectCommon(int num) {
		if(Exchange.effectSound == 1 && !common[num-1].isPlaying) {
			common[num-1].Play();
		}
	}

	public void stopEffectCommon(int num) {
		common[num-1].Stop();
	}

	private void playEffect(AudioClip clip) {
		if(Exchange.effectSound == 1) {
			effect.clip = clip;
			effect.Play();
		}
	}

	public void playButton() {
		playEffect(button);
	}

	public void playPenSmile() {
		playEffect(penSmile);
	}

	public void playCanvasButton(string num) {
		playEffect(canvasButton[int.Parse(num) - 1]);
	}

	public void stopHaha() {
		if(effect.clip == haha) {
			effect.Stop();
		}
	}

	public void setEffectCanvas(Object[] clips) {
		effectCanvas = clips;
	}
}
