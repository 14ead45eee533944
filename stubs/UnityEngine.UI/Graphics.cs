// Stand-in for UnityEngine.UI graphics (Graphic, Image, RawImage, Text): they keep colour, sprite, texture, fill and text values; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
		public RectTransform rectTransform => (transform as RectTransform) ?? GetComponent<RectTransform>();
	}

	public class Image : Graphic
	{
		float fill = 1f;
		public Sprite sprite { get; set; }
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
		public bool fillClockwise { get; set; } = true;
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}

	public class Text : Graphic
	{
		string value = "";
		public virtual string text { get => value; set => this.value = value ?? ""; }
	}
}
