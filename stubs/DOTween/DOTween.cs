// Stand-in for DOTween (DG.Tweening): the transform tweens that the game's scripts start, written from their
// calls. Tweens advance each frame from an object kept across scenes.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {

	public delegate void TweenCallback();

	public enum LoopType { Yoyo }

	public enum Ease { OutQuad, OutBack }

	public enum RotateMode { Fast }

	public class Tweener {
		internal Transform target;

		internal Vector3 from;

		internal Vector3 to;

		internal System.Action<Vector3> set;

		internal float duration;

		private float time;

		private int loops = 1;

		private bool yoyo;

		private Ease ease = Ease.OutQuad;

		private TweenCallback onComplete;

		/// <summary>-1 loops forever; a yoyo loop runs back to the start value.</summary>
		public Tweener SetLoops(int loops, LoopType loopType) {
			this.loops = loops;
			yoyo = loopType == LoopType.Yoyo;
			return this;
		}

		public Tweener SetEase(Ease ease) {
			this.ease = ease;
			return this;
		}

		public Tweener OnComplete(TweenCallback action) {
			onComplete = action;
			return this;
		}

		private float eased(float t) {
			if (ease == Ease.OutBack) {
				t -= 1;
				return t * t * (2.70158f * t + 1.70158f) + 1;
			}
			return 1 - (1 - t) * (1 - t);
		}

		/// <summary>Moves the tween on; true once it has ended, exactly on its end value.</summary>
		internal bool advance(float dt) {
			time += dt;
			int loop = duration > 0 ? (int)(time / duration) : int.MaxValue;
			bool end = loops >= 0 && loop >= loops;
			float t = end ? 1 : (time - loop * duration) / duration;
			if (yoyo && (end ? loops - 1 : loop) % 2 == 1) {
				t = 1 - t;
			}
			set(from + (to - from) * eased(t));
			if (end && onComplete != null) {
				onComplete();
			}
			return end;
		}
	}

	internal class TweenRunner : MonoBehaviour {
		internal static List<Tweener> tweens = new List<Tweener>();

		private static TweenRunner runner;

		internal static Tweener add(Transform target, Vector3 from, Vector3 to, float duration, System.Action<Vector3> set) {
			if (runner == null) {
				GameObject go = new GameObject("[DOTween]");
				runner = go.AddComponent<TweenRunner>();
				DontDestroyOnLoad(go);
			}
			Tweener t = new Tweener();
			t.target = target;
			t.from = from;
			t.to = to;
			t.duration = duration;
			t.set = set;
			tweens.Add(t);
			return t;
		}

		void Update() {
			foreach (Tweener t in tweens.ToArray()) {
				if (tweens.Contains(t) && (!t.target || t.advance(Time.deltaTime))) {
					tweens.Remove(t);
				}
			}
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
			return TweenRunner.add(target, target.localScale, endValue, duration, v => target.localScale = v);
		}

		public static Tweener DOScaleZ(this Transform target, float endValue, float duration) {
			Vector3 s = target.localScale;
			return TweenRunner.add(target, s, new Vector3(s.x, s.y, endValue), duration, v => target.localScale = new Vector3(target.localScale.x, target.localScale.y, v.z));
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping) {
			Vector3 p = target.localPosition;
			return TweenRunner.add(target, p, new Vector3(p.x, endValue, p.z), duration, v => target.localPosition = new Vector3(target.localPosition.x, v.y, target.localPosition.z));
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) {
			return TweenRunner.add(target, target.localEulerAngles, endValue, duration, v => target.localEulerAngles = v);
		}

		/// <summary>Removes the transform's tweens; with complete, each is first set to its end value.</summary>
		public static int DOKill(this Transform target, bool complete) {
			List<Tweener> mine = TweenRunner.tweens.FindAll(t => t.target == target);
			foreach (Tweener t in mine) {
				if (complete) {
					t.set(t.to);
				}
				TweenRunner.tweens.Remove(t);
			}
			return mine.Count;
		}

		/// <summary>Tweens here start playing when made and are never paused, so this only counts them.</summary>
		public static int DOPlay(this Transform target) {
			return TweenRunner.tweens.FindAll(t => t.target == target).Count;
		}
	}
}
