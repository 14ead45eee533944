// Stand-in for UnityEngine.Camera: keeps its settings and maps screen, viewport and world points with plain perspective math; renders nothing.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		float? fixedAspect;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public float fieldOfView = 60f;
		public RenderTexture targetTexture;

		// The first enabled camera tagged MainCamera on an active object, else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
				{
					if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					// Unity's Camera.main gives null when no enabled camera is tagged MainCamera;
					// this stub falls back to the first enabled camera instead.
					if (first == null) first = c;
				}
				return first;
			}
		}

		public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
		public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
		public float aspect
		{
			get => fixedAspect ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f);
			set => fixedAspect = value;
		}

		float HalfHeightAt(float z) => z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		// Viewport (0..1, 0..1, distance along the view axis) to world.
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float hh = HalfHeightAt(v.z), hw = hh * aspect;
			Vector3 local = new Vector3((v.x * 2f - 1f) * hw, (v.y * 2f - 1f) * hh, v.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hh = HalfHeightAt(local.z), hw = hh * aspect;
			if (hh == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3((local.x / hw + 1f) * 0.5f, (local.y / hh + 1f) * 0.5f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
		public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);

		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, 0.3f));
			return new Ray(near, near - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
	}
}
