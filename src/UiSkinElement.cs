/*
 * A single cell of the skin shop grid, created by ShopSkin.AddCell. Selecting it previews its skin
 * and scrolls the pad to its row, a click is forwarded to ShopSkin.ClickSkin, and SetState tints
 * the avatar for unlocked or locked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Ixmefen.Utils;

public class UiSkinElement : MonoBehaviour, ISelectHandler {
	public string _name;

	public StoreProduct data;

	public Camera UiCamera;
	public ShopSkin shopSkin;

	public GameObject element;
	public RectTransform rectTransform;
	public Image image;

	public bool isVisible = false;
	public bool state = false;

	public Color enabledColor;
	public Color disabledColor;

	public VerticalScrollContenerWithPad ScollPad;
	public int lineId;

	GameObject tmpElem;

	void Start() {
		this.rectTransform = this.GetComponent<RectTransform>();
	}

	public void OnSelect(BaseEventData eventData) {
		shopSkin.ViewSkin (data);
		if (ScollPad != null) {
			ScollPad.SetNumber(lineId);
		}
	}
		
	public void OnClick(){
		shopSkin.ClickSkin (data);
	}

	void Update(){
		if (data == null || string.IsNullOrEmpty(data.ItemId)) {
			return;
		}
		Vector3[] v = new Vector3[4];
		element.GetComponent<RectTransform>().GetWorldCorners(v);
		float maxY = Mathf.Max(v[0].y, v[1].y, v[2].y, v[3].y);
		float minY = Mathf.Min(v[0].y, v[1].y, v[2].y, v[3].y);
		// World corners are compared with Screen.height, so world Y is treated as screen pixels.
		// Content is hidden only when the whole rect lies above or below the screen.
		if (maxY < 0f || minY > Screen.height) {
			Tools.Enabled (element, false);
			isVisible = false;
		} else {
			Tools.Enabled (element, true);
			isVisible = true;
		}
	}

	public void SetState(bool v) {
		state = v;
		if (state) {
			image.color = enabledColor;
		} else {
			image.color = disabledColor;
		}
	}
}
