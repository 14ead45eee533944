// Stand-in for DOTween: enums, callbacks, the DOTween/DOVirtual statics and the per-frame tween manager (virtual time).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
	public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, OutExpo, InBack, OutBack, OutElastic }
	public enum LoopType { Restart, Yoyo }
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Ignore, Full3D }
	public enum RotateMode { Fast }
	public enum LogBehaviour { Default, Verbose, ErrorsOnly }

	public delegate void TweenCallback();
	public delegate void TweenCallback<in T>(T value);

	public interface IDOTweenInit
	{
		IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
	}

	public static class DOTween
	{
		sealed class InitResult : IDOTweenInit
		{
			public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity) { return this; }
		}

		/// <summary>
		/// The arguments are ignored here and SetCapacity does nothing, while real DOTween applies
		/// them as its recycling, safe-mode and logging settings.
		/// </summary>
		public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
		{
			TweenManager.Hook();
			return new InitResult();
		}

		public static Sequence Sequence()
		{
			var s = new Sequence();
			TweenManager.Add(s);
			return s;
		}

		public static int Kill(object targetOrId, bool complete = false)
		{
			int n = 0;
			foreach (var t in TweenManager.Matching(targetOrId)) { TweenManager.Kill(t, complete); n++; }
			return n;
		}

		public static int Complete(object targetOrId, bool withCallbacks = false)
		{
			int n = 0;
			foreach (var t in TweenManager.Matching(targetOrId)) if (TweenManager.Complete(t, withCallbacks)) n++;
			return n;
		}

		public static int CompleteAll(bool withCallbacks = false)
		{
			int n = 0;
			foreach (var t in TweenManager.Matching(TweenManager.All)) if (TweenManager.Complete(t, withCallbacks)) n++;
			return n;
		}

		public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
		{
			// alsoCheckIfIsPlaying is ignored in this stub, while real DOTween, when it is true,
			// counts only tweens that are playing.
			return TweenManager.Matching(targetOrId).Count > 0;
		}

		public static void Clear(bool destroy = false)
		{
			// destroy is ignored in this stub, while real DOTween, when it is true, also destroys
			// its own engine component.
			TweenManager.Clear();
		}

		public static int Validate()
		{
			int n = 0;
			foreach (var t in TweenManager.Matching(TweenManager.All))
				if (TweenManager.IsDestroyed(t.target)) { TweenManager.Despawn(t); n++; }
			return n;
		}
	}

	public static class DOVirtual
	{
		public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
		{
			float value = from;
			return TweenManager.Make<float>(null, () => value, x =>
			{
				value = x;
				TweenManager.SafeCall(onVirtualUpdate, x);
			}, to, duration, TweenManager.Lerp);
		}

		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			// ignoreTimeScale is ignored: the call advances by the scaled Time.deltaTime like
			// every tween here, while real DOTween runs it on unscaled time when the flag is true.
			return DOTween.Sequence().AppendInterval(delay).OnStepComplete(callback);
		}
	}
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	// Owns the top-level tweens and advances them once per engine frame (after LateUpdate).
	internal static class TweenManager
	{
		static readonly List<Tween> tweens = new List<Tween>();

		internal static void Hook()
		{
			UnityEngine.Engine.TweenPhase -= Update;
			UnityEngine.Engine.TweenPhase += Update;
		}

		internal static void Add(Tween t)
		{
			Hook();
			tweens.Add(t);
		}

		internal static Tweener Make<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add = null)
		{
			var t = new ValueTween<T>(getter, setter, endValue, lerp, add) { target = target, duration = Math.Max(0f, duration) };
			Add(t);
			return t;
		}

		// A 0..1 tween: begin() runs at startup (capturing start values), apply(r) renders ratio r.
		internal static Tweener Ratio(object target, float duration, Action begin, Action<float> apply)
		{
			return Make<float>(target, () => { begin(); return 0f; }, r => apply(r), 1f, duration, Lerp);
		}

		internal static float Lerp(float a, float b, float e) { return a + (b - a) * e; }

		internal static bool IsDestroyed(object target)
		{
			return target is UnityEngine.Object o && o == null;
		}

		internal static readonly object All = new object();

		// Live top-level tweens whose id or target equals idOrTarget (All matches every one, null none).
		internal static List<Tween> Matching(object idOrTarget)
		{
			var list = new List<Tween>();
			if (idOrTarget == null) return list;
			foreach (var t in tweens.ToArray())
				if (t.active && t.parent == null && (idOrTarget == All || Equals(idOrTarget, t.id) || Equals(idOrTarget, t.target))) list.Add(t);
			return list;
		}

		internal static void Update()
		{
			// Every tween here steps by the scaled frame time after LateUpdate, while real DOTween
			// lets each tween choose its update type and by default steps in Update.
			float dt = UnityEngine.Time.deltaTime;
			foreach (var t in tweens.ToArray())
			{
				if (!t.active || t.parent != null) continue;
				if (IsDestroyed(t.target)) { Despawn(t); continue; }
				if (t is Sequence s) s.locked = true;
				try { t.SetTime(t.elapsed + dt, true); }
				catch (Exception e)
				{
					if (!IsDestroyed(t.target)) UnityEngine.Debug.LogException(e);
					Despawn(t);
					continue;
				}
				if (t.active && t.isComplete) Despawn(t);
			}
			tweens.RemoveAll(x => !x.active || x.parent != null);
		}

		internal static bool Complete(Tween t, bool withCallbacks)
		{
			if (!t.active || t.parent != null || t.loops < 0 || t.isComplete) return false;
			if (t is Sequence s) s.locked = true;
			try { t.SetTime(t.FullSpan, withCallbacks); }
			catch (Exception e) { if (!IsDestroyed(t.target)) UnityEngine.Debug.LogException(e); }
			if (t.active) Despawn(t);
			return true;
		}

		internal static void Kill(Tween t, bool complete)
		{
			if (t == null || !t.active || t.parent != null) return;
			if (complete) Complete(t, false);
			if (t.active) Despawn(t);
		}

		internal static void Despawn(Tween t)
		{
			t.active = false;
			if (t is Sequence s)
				foreach (var item in s.items) if (item.tween != null) Despawn(item.tween);
		}

		internal static void Clear()
		{
			foreach (var t in tweens.ToArray()) Despawn(t);
			tweens.Clear();
		}

		internal static void SafeCall(TweenCallback cb)
		{
			if (cb == null) return;
			try { cb(); } catch (Exception e) { UnityEngine.Debug.LogException(e); }
		}

		internal static void SafeCall<T>(TweenCallback<T> cb, T value)
		{
			if (cb == null) return;
			try { cb(value); } catch (Exception e) { UnityEngine.Debug.LogException(e); }
		}

		internal static float Evaluate(Ease ease, UnityEngine.AnimationCurve curve, float t)
		{
			if (curve != null) return curve.Evaluate(t);
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			const float c1 = 1.70158f, c3 = c1 + 1f;
			switch (ease)
			{
				case Ease.InQuad: return t * t;
				case Ease.OutQuad: return t * (2f - t);
				case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: { float u = t - 1f; return u * u * u + 1f; }
				case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 3) / 2f;
				case Ease.OutExpo: return 1f - (float)Math.Pow(2, -10f * t);
				case Ease.InBack: return c3 * t * t * t - c1 * t * t;
				case Ease.OutBack: { float u = t - 1f; return 1f + c3 * u * u * u + c1 * u * u; }
				case Ease.OutElastic: return (float)(Math.Pow(2, -10f * t) * Math.Sin((t * 10f - 0.75f) * (2 * Math.PI / 3))) + 1f;
				default: return t;
			}
		}
	}
}

namespace DG.Tweening.Plugins.Options
{
	// The game's scripts import this namespace, which needs a type to exist; the shortcuts here carry their options as plain parameters.
	public struct VectorOptions { }
}
