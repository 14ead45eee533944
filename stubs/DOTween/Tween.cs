// Stand-in for DOTween: Tween, Tweener and Sequence timelines, plus the settings and control extension methods.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal object id, target;
		internal float duration, delay, elapsed;
		internal int loops = 1, completedLoops, gen;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal UnityEngine.AnimationCurve curve;
		internal bool isRelative, isFrom, active = true, startupDone, playedOnce, isComplete;
		internal Sequence parent;
		internal TweenCallback onStart, onPlay, onUpdate, onComplete, onStepComplete;

		internal float FullSpan { get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; } }

		internal virtual void Startup() { }
		internal abstract void Render(float pos, bool backward, bool update);
		internal virtual void EndLoop(int loop, bool update) { }
		internal virtual void BeginLoop(int loop) { }

		internal float Eased(float pos, bool backward)
		{
			if (backward) pos = duration - pos;
			return TweenManager.Evaluate(ease, curve, duration > 0f ? pos / duration : 1f);
		}

		// Moves the tween to time t (delay included); update=true is a play step (fires OnStart/OnPlay and sequence callbacks).
		internal void SetTime(float t, bool update)
		{
			if (!active) return;
			if (t > FullSpan) t = FullSpan;
			if (t < 0f) t = 0f;
			if (startupDone && t == elapsed && (playedOnce || !update) && (isComplete || t < FullSpan)) return;
			int g = ++gen;
			elapsed = t;
			if (t < delay)
			{
				if (startupDone) { isComplete = false; completedLoops = 0; Render(0f, false, false); }
				return;
			}
			if (!startupDone) { startupDone = true; Startup(); if (!active || g != gen) return; }
			if (!playedOnce && update)
			{
				playedOnce = true;
				TweenManager.SafeCall(onStart);
				if (!active || g != gen) return;
				// Within SetTime, OnPlay fires together with OnStart, and only on the first play
				// step past the delay; DOTween also calls OnPlay each time a paused tween resumes
				// playing.
				TweenManager.SafeCall(onPlay);
				if (!active || g != gen) return;
			}
			float tt = t - delay;
			int newLoops;
			float pos;
			if (duration <= 0f) { newLoops = loops < 0 ? completedLoops + 1 : loops; pos = 0f; }
			else if (loops >= 0 && tt >= duration * loops) { newLoops = loops; pos = duration; }
			else { newLoops = (int)(tt / duration); pos = tt - newLoops * duration; }
			int prev = completedLoops;
			bool wasComplete = isComplete;
			for (int k = prev; k < newLoops; k++)
			{
				EndLoop(k, update);
				if (!active || g != gen) return;
				if (loops < 0 || k + 1 < loops) BeginLoop(k + 1);
			}
			completedLoops = newLoops;
			isComplete = loops >= 0 && newLoops >= loops;
			int loop = isComplete ? Math.Max(0, loops - 1) : newLoops;
			if (isComplete && duration > 0f) pos = duration;
			Render(pos, loopType == LoopType.Yoyo && loop % 2 == 1, update);
			if (!active || g != gen) return;
			TweenManager.SafeCall(onUpdate);
			for (int k = prev; k < newLoops; k++)
			{
				if (!active || g != gen) return;
				TweenManager.SafeCall(onStepComplete);
			}
			if (!active || g != gen) return;
			if (isComplete && !wasComplete) TweenManager.SafeCall(onComplete);
		}
	}

	public abstract class Tweener : Tween
	{
		internal abstract void Apply(float e);

		internal override void Render(float pos, bool backward, bool update) { Apply(Eased(pos, backward)); }
	}

	public sealed class Sequence : Tween
	{
		internal sealed class Item
		{
			public float at;
			public Tween tween;
			public TweenCallback callback;
			public bool fired;
		}

		internal readonly List<Item> items = new List<Item>();
		internal float lastInsert;
		internal bool locked;

		internal Sequence() { ease = Ease.Linear; }

		bool CanAdd(Tween t)
		{
			if (!active || locked) return false;
			return t == null || (t != this && t.active && t.parent == null && !t.playedOnce);
		}

		void Add(Item item)
		{
			int i = items.Count;
			while (i > 0 && items[i - 1].at > item.at) i--;
			items.Insert(i, item);
		}

		public Sequence Append(Tween t) { return Insert(duration, t); }

		public Sequence Join(Tween t) { return Insert(lastInsert, t); }

		public Sequence Insert(float atPosition, Tween t)
		{
			if (!CanAdd(t)) return this;
			if (t.loops < 0) t.loops = 1;
			t.parent = this;
			Add(new Item { at = atPosition, tween = t });
			lastInsert = atPosition;
			duration = Math.Max(duration, atPosition + t.FullSpan);
			return this;
		}

		public Sequence AppendInterval(float interval)
		{
			if (!CanAdd(null)) return this;
			lastInsert = duration;
			duration += Math.Max(0f, interval);
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback) { return InsertCallback(duration, callback); }

		public Sequence InsertCallback(float atPosition, TweenCallback callback)
		{
			if (!CanAdd(null) || callback == null) return this;
			Add(new Item { at = atPosition, callback = callback });
			lastInsert = atPosition;
			duration = Math.Max(duration, atPosition);
			return this;
		}

		internal override void Render(float pos, bool backward, bool update)
		{
			float p = backward ? duration - pos : pos;
			if (ease != Ease.Linear || curve != null) p = Math.Clamp(Eased(pos, backward) * duration, 0f, duration);
			RenderAt(p, backward, update);
		}

		void RenderAt(float p, bool backward, bool update)
		{
			int g = gen;
			var list = items.ToArray();
			if (backward) Array.Reverse(list);
			foreach (var item in list)
			{
				if (item.callback != null)
				{
					if (backward || item.fired || p < item.at) continue;
					item.fired = true;
					if (update) TweenManager.SafeCall(item.callback);
				}
				else
				{
					var c = item.tween;
					if (!c.active || (!c.startupDone && p < item.at)) continue;
					if (TweenManager.IsDestroyed(c.target)) { c.active = false; continue; }
					try { c.SetTime(Math.Clamp(p - item.at, 0f, c.FullSpan), update); }
					catch (Exception e)
					{
						if (!TweenManager.IsDestroyed(c.target)) UnityEngine.Debug.LogException(e);
						c.active = false;
					}
				}
				if (!active || g != gen) return;
			}
		}

		internal override void EndLoop(int loop, bool update)
		{
			bool backward = loopType == LoopType.Yoyo && loop % 2 == 1;
			RenderAt(backward ? 0f : duration, backward, update);
		}

		internal override void BeginLoop(int loop)
		{
			if (loopType == LoopType.Restart) RenderAt(0f, true, false);
			foreach (var item in items) item.fired = false;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetId<T>(this T t, object id) where T : Tween { if (t != null) t.id = id; return t; }
		public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null) t.target = target; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) { t.ease = ease; t.curve = null; } return t; }
		public static T SetEase<T>(this T t, UnityEngine.AnimationCurve animCurve) where T : Tween { if (t != null) t.curve = animCurve; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { return SetLoops(t, loops, t == null ? LoopType.Restart : t.loopType); }

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (t == null || t.parent != null || t.playedOnce) return t;
			t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { if (t != null && !t.startupDone) t.isRelative = isRelative; return t; }
		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStart = action; return t; }
		public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onPlay = action; return t; }
		public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStepComplete = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }

		public static T From<T>(this T t) where T : Tweener { return From(t, false); }

		// Swaps start and end: the target jumps to the given value now and tweens back to its current value.
		public static T From<T>(this T t, bool isRelative) where T : Tweener
		{
			if (t == null || t.startupDone) return t;
			t.isFrom = true;
			t.isRelative = isRelative;
			t.startupDone = true;
			t.Startup();
			t.Apply(0f);
			return t;
		}
	}

	public static class TweenExtensions
	{
		public static void Kill(this Tween t, bool complete = false) { TweenManager.Kill(t, complete); }
		public static bool IsActive(this Tween t) { return t != null && t.active; }
		public static void Complete(this Tween t, bool withCallbacks = false) { if (t != null) TweenManager.Complete(t, withCallbacks); }

		public static float Duration(this Tween t, bool includeLoops = true)
		{
			if (t == null) return 0f;
			if (!includeLoops) return t.duration;
			return t.loops < 0 ? float.PositiveInfinity : t.duration * t.loops;
		}
	}
}

namespace DG.Tweening.Core
{
	// A tweener between two values of one type, read with a getter at startup and written with a setter.
	internal sealed class ValueTween<T> : Tweener
	{
		readonly DOGetter<T> getter;
		readonly DOSetter<T> setter;
		readonly Func<T, T, float, T> lerp;
		readonly Func<T, T, T> add;
		readonly T endValue;
		T from, to;

		internal ValueTween(DOGetter<T> getter, DOSetter<T> setter, T endValue, Func<T, T, float, T> lerp, Func<T, T, T> add)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.lerp = lerp;
			this.add = add;
		}

		internal override void Startup()
		{
			T current = getter();
			T other = isRelative && add != null ? add(current, endValue) : endValue;
			if (isFrom) { from = other; to = current; }
			else { from = current; to = other; }
		}

		internal override void Apply(float e)
		{
			setter(e == 1f ? to : e == 0f ? from : lerp(from, to, e));
		}
	}
}
