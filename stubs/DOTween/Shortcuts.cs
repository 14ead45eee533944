// Stand-in for DOTween: the DO* shortcut extensions the game calls on Transform, Camera, RectTransform and UI types.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static readonly System.Random shakeRandom = new System.Random(7);

		static Vector3 Add(Vector3 a, Vector3 b) { return a + b; }

		static Vector3 Snap(Vector3 v, bool snapping)
		{
			return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return TweenManager.Make<Vector3>(target, () => target.position, x => target.position = Snap(x, snapping), endValue, duration, Vector3.LerpUnclamped, Add);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return TweenManager.Make<Vector3>(target, () => target.localPosition, x => target.localPosition = Snap(x, snapping), endValue, duration, Vector3.LerpUnclamped, Add);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return TweenManager.Make<float>(target, () => target.localPosition.x, x =>
			{
				var p = target.localPosition;
				p.x = snapping ? (float)Math.Round(x) : x;
				target.localPosition = p;
			}, endValue, duration, TweenManager.Lerp, (a, b) => a + b);
		}

		// Moves by an offset, adding only the change of each step so it blends with other moves of the same transform.
		public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
		{
			Vector3 last = Vector3.zero;
			return TweenManager.Make<Vector3>(target, () => { last = Vector3.zero; return Vector3.zero; }, x =>
			{
				Vector3 diff = x - last;
				last = x;
				target.position = Snap(target.position + diff, snapping);
			}, byValue, duration, Vector3.LerpUnclamped);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, endValue, duration, false);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, endValue, duration, true);
		}

		static float Shortest(float delta)
		{
			delta %= 360f;
			if (delta > 180f) delta -= 360f;
			else if (delta < -180f) delta += 360f;
			return delta;
		}

		// Turns through the shortest angles from the current euler angles to endValue.
		static Tweener Rotate(Transform target, Vector3 endValue, float duration, bool local)
		{
			Vector3 from = Vector3.zero, change = Vector3.zero;
			return TweenManager.Ratio(target, duration, () =>
			{
				from = local ? target.localEulerAngles : target.eulerAngles;
				change = new Vector3(Shortest(endValue.x - from.x), Shortest(endValue.y - from.y), Shortest(endValue.z - from.z));
			}, r =>
			{
				Quaternion q = Quaternion.Euler(r == 1f ? endValue : from + change * r);
				if (local) target.localRotation = q;
				else target.rotation = q;
			});
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return TweenManager.Make<Vector3>(target, () => target.localScale, x => target.localScale = x, endValue, duration, Vector3.LerpUnclamped, Add);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			return TweenManager.Make<float>(target, () => target.localScale.x, x =>
			{
				var s = target.localScale;
				s.x = x;
				target.localScale = s;
			}, endValue, duration, TweenManager.Lerp, (a, b) => a + b);
		}

		public static Tweener DOScaleZ(this Transform target, float endValue, float duration)
		{
			return TweenManager.Make<float>(target, () => target.localScale.z, x =>
			{
				var s = target.localScale;
				s.z = x;
				target.localScale = s;
			}, endValue, duration, TweenManager.Lerp, (a, b) => a + b);
		}

		// Follows straight segments from the current position through the waypoints at constant speed.
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			// pathType, pathMode, resolution and gizmoColor are ignored, so a CatmullRom path
			// still runs on straight segments here, while real DOTween curves it.
			var points = new List<Vector3>();
			var lengths = new List<float>();
			return TweenManager.Ratio(target, duration, () =>
			{
				points.Clear();
				lengths.Clear();
				points.Add(target.position);
				if (path != null) points.AddRange(path);
				float total = 0f;
				lengths.Add(0f);
				for (int i = 1; i < points.Count; i++)
				{
					Vector3 d = points[i] - points[i - 1];
					total += (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
					lengths.Add(total);
				}
			}, r => target.position = PointOnPath(points, lengths, r));
		}

		static Vector3 PointOnPath(List<Vector3> points, List<float> lengths, float r)
		{
			float total = lengths[lengths.Count - 1];
			if (r >= 1f || total <= 0f) return points[points.Count - 1];
			if (r <= 0f) return points[0];
			float d = r * total;
			int i = 1;
			while (i < points.Count - 1 && lengths[i] < d) i++;
			float seg = lengths[i] - lengths[i - 1];
			return seg > 0f ? Vector3.LerpUnclamped(points[i - 1], points[i], (d - lengths[i - 1]) / seg) : points[i];
		}

		public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			return Shake(target, target, duration, strength, vibrato, snapping, fadeOut);
		}

		public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			return Shake(target, target.transform, duration, strength, vibrato, false, fadeOut);
		}

		// Oscillates the local position along a random direction and ends back on the start position.
		static Tweener Shake(object target, Transform tr, float duration, float strength, int vibrato, bool snapping, bool fadeOut)
		{
			// Unlike real DOTween, which uses randomness to pick a new direction for each
			// vibration, the whole shake here runs along one direction from a fixed-seed
			// generator, so each run of the program shakes alike.
			var dir = new Vector3((float)shakeRandom.NextDouble() - 0.5f, (float)shakeRandom.NextDouble() - 0.5f, (float)shakeRandom.NextDouble() - 0.5f);
			float len = (float)Math.Sqrt(dir.x * dir.x + dir.y * dir.y + dir.z * dir.z);
			dir = len > 0f ? dir / len : new Vector3(1f, 0f, 0f);
			Vector3 start = Vector3.zero;
			return TweenManager.Ratio(target, duration, () => start = tr.localPosition, r =>
			{
				if (r <= 0f || r >= 1f) { tr.localPosition = start; return; }
				float amp = strength * (fadeOut ? 1f - r : 1f) * (float)Math.Sin(r * Math.Max(1, vibrato) * Math.PI);
				tr.localPosition = Snap(start + dir * amp, snapping);
			}).SetEase(Ease.Linear);
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}
	}

	public static class DOTweenModuleUI
	{
		static Vector2 Add(Vector2 a, Vector2 b) { return a + b; }

		static Vector2 Snap(Vector2 v, bool snapping)
		{
			return snapping ? new Vector2((float)Math.Round(v.x), (float)Math.Round(v.y)) : v;
		}

		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return TweenManager.Make<Vector2>(target, () => target.sizeDelta, x => target.sizeDelta = Snap(x, snapping), endValue, duration, Vector2.LerpUnclamped, Add);
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return TweenManager.Make<Vector2>(target, () => target.anchoredPosition, x => target.anchoredPosition = Snap(x, snapping), endValue, duration, Vector2.LerpUnclamped, Add);
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return TweenManager.Make<float>(target, () => target.alpha, x => target.alpha = x, endValue, duration, TweenManager.Lerp);
		}

		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return TweenManager.Make<float>(target, () => target.color.a, x =>
			{
				Color c = target.color;
				c.a = x;
				target.color = c;
			}, endValue, duration, TweenManager.Lerp);
		}

		public static Tweener DOColor(this Image target, Color endValue, float duration)
		{
			return TweenManager.Make<Color>(target, () => target.color, x => target.color = x, endValue, duration, Color.LerpUnclamped);
		}

		public static Tweener DOFillAmount(this Image target, float endValue, float duration)
		{
			endValue = Math.Clamp(endValue, 0f, 1f);
			return TweenManager.Make<float>(target, () => target.fillAmount, x => target.fillAmount = x, endValue, duration, TweenManager.Lerp);
		}

		public static Tweener DOColor(this Text target, Color endValue, float duration)
		{
			return TweenManager.Make<Color>(target, () => target.color, x => target.color = x, endValue, duration, Color.LerpUnclamped);
		}
	}
}
