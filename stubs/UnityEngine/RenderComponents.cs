// Stand-in for UnityEngine rendering, particle, audio and canvas components: they keep the values set on them and draw or play nothing.

namespace UnityEngine
{
	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public LightShadows shadows = LightShadows.None;
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		/// <summary>
		/// The offset is not stored, whereas a Unity material keeps it.
		/// </summary>
		public void SetTextureOffset(string n, Vector2 o) { }
	}

	public class Renderer : Component
	{
		Material instance;
		public bool enabled { get; set; } = true;
		public Material material { get => instance ?? (instance = new Material()); set => instance = value; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public void Stop() { }
		public void Stop(bool withChildren) { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public void Stop() { }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
		public static float volume = 1f;
	}

	public static class RenderSettings
	{
		public static Color ambientSkyColor = new Color(0.212f, 0.227f, 0.259f, 1f);
		public static Color ambientEquatorColor = new Color(0.114f, 0.125f, 0.133f, 1f);
		public static Color ambientGroundColor = new Color(0.047f, 0.043f, 0.035f, 1f);
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
	}
}
