// Stand-in for DOTween (DG.Tweening): only what the game's scripts call. Tweens really run, frame by
// frame in the engine's loop, from the value that they find when they start.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public enum Ease { Linear, InOutSine }

	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public class Tweener {
		Action begin;
		Action<float> apply;
		float start, duration, delay;
		Ease ease = Ease.Linear;
		bool begun, killed;

		internal Tweener(Action begin, Action<float> apply, float duration){
			this.begin = begin;
			this.apply = apply;
			this.duration = duration;
			start = Time.time;
		}

		public Tweener SetDelay(float delay){ this.delay = delay; return this; }
		public Tweener SetEase(Ease ease){ this.ease = ease; return this; }
		public void Kill(){ killed = true; }

		/// <summary>
		/// Applies the value for the current time; true once the tween is over or killed.
		/// </summary>
		internal bool Step(){
			if(killed) return true;
			if(Time.time < start + delay) return false;
			if(!begun){
				begun = true;
				begin();
			}
			bool done = Time.time >= start + delay + duration;
			float k = done ? 1f : (Time.time - start - delay) / duration;
			apply(ease == Ease.InOutSine ? (1f - Mathf.Cos(Mathf.PI * k)) / 2f : k);
			return done;
		}
	}

	/// <summary>
	/// Runs the tweens in its Update, as DOTween's own component does.
	/// </summary>
	public class DOTweenComponent : MonoBehaviour {
		internal List<Tweener> tweens = new List<Tweener>();
		void Update(){
			tweens.RemoveAll(t => t.Step());
		}
	}

	public static class DOTween {
		static DOTweenComponent runner;

		internal static Tweener Add(Tweener tween){
			if(runner == null) runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
			runner.tweens.Add(tween);
			return tween;
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration){
			float from = 0f;
			return Add(new Tweener(() => from = getter(), k => setter(from + (endValue - from) * k), duration));
		}

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration){
			Vector3 from = Vector3.zero;
			return Add(new Tweener(() => from = getter(), k => setter(Vector3.Lerp(from, endValue, k)), duration));
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration){
			return DOTween.To(() => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
		}
	}
}
