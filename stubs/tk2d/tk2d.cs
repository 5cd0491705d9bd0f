// Stand-in for 2D Toolkit (tk2d): sprites, buttons, camera anchors, sprite animation, UI items and the
// scrollable area, written from the game's calls. Nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	/// <summary>The name given to the last SetSprite.</summary>
	public string spriteName;

	public Vector3 scale = new Vector3(1, 1, 1);

	public Color color = Color.white;

	public void SetSprite(string name) {
		spriteName = name;
	}
}

public class tk2dButton : MonoBehaviour {
	public string buttonDownSprite;
}

public class tk2dCamera : MonoBehaviour {
}

public class tk2dCameraAnchor : MonoBehaviour {
	public Vector2 AnchorOffsetPixels;
}

public class tk2dSpriteAnimationClip {
	public string name;

	public int frameCount = 1;

	public float fps = 15;

	/// <summary>A clip that plays once raises AnimationCompleted at its end.</summary>
	public bool loop = true;

	public override string ToString() {
		return name;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour {
	/// <summary>The clips; the first is the default clip.</summary>
	public tk2dSpriteAnimationClip[] Library = new tk2dSpriteAnimationClip[0];

	public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	private tk2dSpriteAnimationClip clip;

	private float frame;

	private bool playing;

	private bool paused;

	public tk2dSpriteAnimationClip CurrentClip {
		get { return clip; }
	}

	public void Play() {
		PlayFromFrame(0);
	}

	public void Play(string name) {
		PlayFromFrame(name, 0);
	}

	public void PlayFromFrame(int frame) {
		PlayFromFrame((clip ?? Library[0]).name, frame);
	}

	public void PlayFromFrame(string name, int frame) {
		clip = System.Array.Find(Library, c => c.name == name);
		if (clip == null) {
			Debug.LogError("tk2dSpriteAnimator: no clip " + name + " on " + gameObject.name);
		}
		playing = clip != null;
		SetFrame(frame);
	}

	public void Pause() {
		paused = true;
	}

	public void Resume() {
		paused = false;
	}

	public void SetFrame(int frame) {
		this.frame = clip == null ? 0 : clip.loop ? frame % clip.frameCount : System.Math.Min(frame, clip.frameCount - 1);
	}

	void Update() {
		if (!playing || paused) {
			return;
		}
		frame += Time.deltaTime * clip.fps;
		if (clip.loop) {
			frame %= clip.frameCount;
		} else if (frame >= clip.frameCount) {
			frame = clip.frameCount - 1;
			playing = false;
			if (AnimationCompleted != null) {
				AnimationCompleted(this, clip);
			}
		}
	}
}

/// <summary>Clicked when the pointer is pressed and released on it, the nearest hit under the pointer being its own collider.</summary>
public class tk2dUIItem : MonoBehaviour {
	public event System.Action<tk2dUIItem> OnClickUIItem;

	public GameObject sendMessageTarget;

	public string SendMessageOnClickMethodName = "";

	private bool pressed;

	private Vector3 pressedAt;

	private bool isUnderPointer() {
		RaycastHit hit;
		return Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.transform == transform;
	}

	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			pressed = isUnderPointer();
			pressedAt = Input.mousePosition;
		} else if (Input.GetMouseButtonUp(0) && pressed) {
			pressed = false;
			// A drag is no click.
			if (isUnderPointer() && Vector3.Distance(pressedAt, Input.mousePosition) <= 10) {
				if (OnClickUIItem != null) {
					OnClickUIItem(this);
				}
				if (sendMessageTarget != null && SendMessageOnClickMethodName != "") {
					sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
				}
			}
		}
	}
}

/// <summary>Scrolls its content along x, between -(ContentLength - VisibleAreaLength) and 0, in the content's units.</summary>
public class tk2dUIScrollableArea : MonoBehaviour {
	public GameObject contentContainer;

	public float VisibleAreaLength;

	public float ContentLength;

	private bool dragging;

	private Vector3 last;

	public void SetScrollPercentWithoutEvent(float percent) {
		scrollTo(-percent * (ContentLength - VisibleAreaLength));
	}

	private void scrollTo(float x) {
		Vector3 p = contentContainer.transform.localPosition;
		contentContainer.transform.localPosition = new Vector3(Mathf.Clamp(x, -Mathf.Max(0, ContentLength - VisibleAreaLength), 0), p.y, p.z);
	}

	void Update() {
		Camera c = Camera.main;
		if (c == null) {
			return;
		}
		Vector3 p = Input.mousePosition;
		if (Input.GetMouseButtonDown(0)) {
			dragging = System.Array.Exists(Physics.RaycastAll(c.ScreenPointToRay(p)), h => h.transform == transform);
		} else if (dragging) {
			float units = (p.x - last.x) * c.orthographicSize * 2 / Screen.height / contentContainer.transform.parent.lossyScale.x;
			scrollTo(contentContainer.transform.localPosition.x + units);
			dragging = !Input.GetMouseButtonUp(0);
		}
		last = p;
	}
}
