// Stand-in for UnityEngine: Transform and RectTransform, a parent/child tree with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTf;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 lp = Vector3.zero, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		public Transform parent { get { return parentTf; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.parentTf != null) t = t.parentTf; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (!p) p = null;
			for (Transform t = p; t != null; t = t.parentTf) if (t == this) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (parentTf != null) parentTf.children.Remove(this);
			parentTf = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				rotation = wr;
				position = wp;
				localScale = p != null ? Divide(ws, p.lossyScale) : ws;
			}
			Engine.Refresh(go);
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform ch in t.children) if (ch.name == part) { next = ch; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public void SetAsLastSibling()
		{
			// A root transform is left as it is here, while Unity moves a root object to the end
			// of its scene's list of root objects.
			if (parentTf == null) return;
			parentTf.children.Remove(this);
			parentTf.children.Add(this);
		}

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return parentTf != null ? parentTf.TransformPoint(lp) : lp; }
			set { lp = parentTf != null ? parentTf.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation
		{
			get { return parentTf != null ? parentTf.rotation * lr : lr; }
			set { lr = parentTf != null ? Quaternion.Inverse(parentTf.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale => parentTf != null ? Vector3.Scale(parentTf.lossyScale, ls) : ls;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lp + lr * Vector3.Scale(ls, p);
			return parentTf != null ? parentTf.TransformPoint(v) : v;
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = parentTf != null ? parentTf.InverseTransformPoint(p) : p;
			return Divide(Quaternion.Inverse(lr) * (v - lp), ls);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) => lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle);
		public void Rotate(Vector3 axis, float angle) => lr = lr * Quaternion.AngleAxis(angle, axis);
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(dir, worldUp);
		}

		internal virtual void CopyPoseFrom(Transform o) { lp = o.lp; lr = o.lr; ls = o.ls; }
		static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x != 0f ? a.x / b.x : 0f, b.y != 0f ? a.y / b.y : 0f, b.z != 0f ? a.z / b.z : 0f);
	}

	/// <summary>
	/// anchoredPosition here is just the x and y of localPosition, with no anchors or pivot; in
	/// Unity it is measured from the anchor reference point, so the two agree only when that point
	/// sits at the parent's pivot.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 anchoredPosition { get { return new Vector2(lp.x, lp.y); } set { lp = new Vector3(value.x, value.y, lp.z); } }

		// The pivot is the centre.
		public void GetLocalCorners(Vector3[] corners)
		{
			float x0 = -0.5f * sizeDelta.x, y0 = -0.5f * sizeDelta.y, x1 = x0 + sizeDelta.x, y1 = y0 + sizeDelta.y;
			corners[0] = new Vector3(x0, y0, 0f);
			corners[1] = new Vector3(x0, y1, 0f);
			corners[2] = new Vector3(x1, y1, 0f);
			corners[3] = new Vector3(x1, y0, 0f);
		}
		public void GetWorldCorners(Vector3[] corners)
		{
			GetLocalCorners(corners);
			for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
		}

		internal override void CopyPoseFrom(Transform o)
		{
			base.CopyPoseFrom(o);
			if (o is RectTransform r) { sizeDelta = r.sizeDelta; }
		}
	}
}
