/*
 * Builds and drives the skin shop. Init fits square cells into the scroll area's width, creates
 * one UiSkinElement cell per skin product, links the cells with explicit pad navigation, sizes the
 * grid content and previews the equipped skin. ViewSkin sets the title, shows either a buy or an
 * apply button, and loads a rotating 3D preview into selected. ClickSkin turns a second pad click
 * into a buy or apply through SharedData.tabMenu. OnEnable resets selection, rebuilds and
 * subscribes to events, and OnDisable undoes this.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Google2u;
using Ixmefen.Utils;
using I2.Loc;

public class ShopSkin : MonoBehaviour {

	public RectTransform parentContener;
	public RectTransform scrollContener;
	public GameObject contener;

	private RectTransform rectTransform;
	private GridLayoutGroup gridLayoutGroup;

	public float cellRatio = 0.8f;
	public float space = 10f;

	private SkinsDatas db;

	public GameObject cell;
	public Text title;
	public GameObject buyButton;
	public Text price;
	public GameObject applyButton;

	public SkinsDatasRow data;
		
	public List<UiSkinElement> goList = new List<UiSkinElement>();

	public VerticalScrollContenerWithPad ScollPad;

	public bool disabled;

	public GameObject selectedContener;

	public GameObject selected;
	public GameObject PreviousGo;
	public int PreviousId = -1;
		
	public int selectId = 0;
	public MenuElement menuElement;

	public float  cellHeight;
	public float  cellWidth;

	public float screenHeight;
	public float screenWidth;
		
	void Awake(){
		this.rectTransform = contener.GetComponent<RectTransform>();
		this.gridLayoutGroup = contener.GetComponent<GridLayoutGroup>();
	}

	int maxGo;

	public Button topBumber;
	public Button bottomBumber;

	/// <summary>
	/// Id of the skin being previewed. ViewSkin skips a repeated id, and OnDisable clears it so the
	/// first preview after re-enabling still runs.
	/// </summary>
	string currentItemId;
	StoreProduct selectedData;

	public void OnEnable(){
		disabled = false;
		this.selectId = 0;
		PreviousId = -1;
		PreviousGo = null;
		this.Init();
		if (ScollPad) {
			ScollPad.onChange += OnChange;
		}
		if (SharedData.tabMenu) {
			SharedData.tabMenu.onCancel += OnCancel;
		}
	}
		
	public void OnDisable(){
		Tools.RemoveChildren(selected);
		Tools.RemoveChildren(contener);
		currentItemId = string.Empty;
		if (ScollPad) {
			ScollPad.onChange -= OnChange;
		}
		SharedData.tabMenu.onCancel -= OnCancel;
	}

	void OnCancel(){
		disabled = true;
	}

	private void OnChange(int id){ 
		// With pad input, focus moves to apply for an unlocked skin and to buy for a locked one;
		// otherwise nothing changes.
		UiSkinElement e = goList[selectId];
		if (SharedData.savedSharedData.unlocked_skins.Contains(e.data.ItemId)) {
			if(SharedData.usePad) applyButton.GetComponent<Button>().Select();
		} else {
			if(SharedData.usePad) buyButton.GetComponent<Button>().Select();
		}
	}
		
	public void Update(){
		if (selectedContener != null) {
			// Spins the preview 20 degrees per second around its vertical axis, and hides its
			// container while the menu UI is not interactable.
			selected.transform.RotateAround (selected.transform.position, Vector3.up, 20 * Time.deltaTime);
		}
		if (!SharedData.tabMenu.gMenuUi.interactable) {
			Tools.Enabled (selectedContener, false);
			return;
		} else {
			Tools.Enabled (selectedContener, true);
		}
	}

	public void Init(){
		Vector3[] v = new Vector3[4];
		scrollContener.GetLocalCorners(v);

		this.cellHeight = 0.0f;
		this.cellWidth = 0.0f;

		this.screenHeight = Vector3.Distance (v[0], v[1]);
		this.screenWidth = Vector3.Distance (v[0], v[3]);

		// Columns share the width left after constraintCount + 1 gaps, one at each edge. For
		// example, width 800, spacing 10 and 4 columns give (800 - 50) / 4 = 187.5, which is also
		// used as the height so cells are square.
		this.cellWidth = (screenWidth - this.gridLayoutGroup.spacing.x * (this.gridLayoutGroup.constraintCount + 1)) / this.gridLayoutGroup.constraintCount;
		this.cellHeight = this.cellWidth;

		this.gridLayoutGroup.cellSize = new Vector2(cellWidth, cellHeight);

		Tools.Enabled(cell, false);
		Tools.RemoveChildren(contener);

		int id = 0;
		goList = new List<UiSkinElement>();
		List<Button> btn = new List<Button>();
		foreach(StoreProduct d in StoreManager.Instance.GetByType(IAPs.IAPType.Skin)){
			var go = this.AddCell(d, id);
			goList.Add( go.GetComponent<UiSkinElement>());
			btn.Add(go.GetComponent<Button>());
			id++;
		}
		// Navigation is a struct, so each button gets its own copy of the reused value. Up and
		// down step by 4, matching a four-column grid, and the edges lead to topBumber or
		// bottomBumber. With 10 buttons, index 5 goes up to 1 and down to 9, while index 6 goes
		// down to bottomBumber.
		var nav = new Navigation();
		nav.mode = Navigation.Mode.Explicit;
		for(int i = 0, iMax = btn.Count; i < iMax; i++){
			if(i >= 4){
				nav.selectOnUp = btn[i-4];
			}else{
				nav.selectOnUp = topBumber;
			}
			if(i < iMax-4){
				nav.selectOnDown = btn[i+4];
			}else{
				nav.selectOnDown = bottomBumber;
			}
			if(i < iMax-1){
				nav.selectOnRight = btn[i+1];
			}else{
				nav.selectOnRight = bottomBumber;
			}
			if(i > 0){
				nav.selectOnLeft = btn[i-1];
			}else{
				nav.selectOnLeft = topBumber;
			}
			btn[i].navigation = nav;
		}
		// Expects at least one skin product, since the first and last buttons are read here.
		menuElement.btnFocusTop = btn[0];
		menuElement.btnFocusBottom = btn[btn.Count-1];
		maxGo = goList.Count ;
		if(ScollPad!= null){
			// amount is the last row index: 10 skins in 4 columns give ceil(2.5) - 1 = 2.
			ScollPad.amount = (int)Mathf.Ceil ((float)maxGo / gridLayoutGroup.constraintCount) - 1;
		}

		PreviousId = -1;
		float hd = screenWidth;
		// id / constraintCount is integer division, so Ceil changes nothing. For example, 10 skins
		// in 4 columns give 2 + 1 = 3 rows of cellHeight plus spacing.
		float vd = (cellHeight + this.gridLayoutGroup.spacing.y) * (Mathf.Ceil(id / this.gridLayoutGroup.constraintCount) + 1);
		this.rectTransform.sizeDelta = new Vector2(hd, vd);
		this.ViewSkin(StoreManager.Instance.Get(SharedData.savedSharedData.currentSkin));
	}

	public void HighlightAndShowSkin(string _data)
	{
		var data = StoreManager.Instance.Get(_data);
		// Matches by StoreProduct reference. OnSelect previews the skin and scrolls to its row,
		// and half a second later the cell becomes the EventSystem selection unless it was
		// destroyed in the meantime.
		foreach(UiSkinElement item in goList)
		{
			if(item.data == data)
			{
				item.OnSelect(null);
				Tools.Delay(0.5f, ()=>
				{
					if(item != null)
					{
						EventSystem.current.SetSelectedGameObject(item.gameObject);
					}
				});
				break;
			}
		}
	}

	public void ViewSkin(StoreProduct _data){
		if (currentItemId == _data.ItemId) {
			return;
		}
		currentItemId = _data.ItemId;
		selectedData = _data;
		title.text = LocalizationManager.GetTermTranslation ("robots/"+_data.GetName());
		if (SharedData.savedSharedData.unlocked_skins.Contains (_data.ItemId)) {
			Tools.Enabled(buyButton, false);
			Tools.Enabled(applyButton, true);
			if(SharedData.usePad)applyButton.GetComponent<Button>().Select();
		} else {
			Tools.Enabled(buyButton, true);
			Text bt = buyButton.GetComponentInChildren<Text> ();
			// A non-null Tag marks a price in bits and must hold a boxed int; otherwise the
			// store's own price string is shown.
			if (_data.Tag != null) {
				int price = (int)_data.Tag;
				bt.text = string.Format(LocalizationManager.GetTermTranslation("dynamic/Get it for"), string.Format(LocalizationManager.GetTermTranslation("dynamic/bits"), price));
			}else{
				bt.text = string.Format(LocalizationManager.GetTermTranslation("dynamic/Get it for"),_data.GetPriceString());
			}
			if(SharedData.usePad)buyButton.GetComponent<Button>().Select();
			Tools.Enabled(applyButton, false);
		}

		Tools.RemoveChildren (selected);
		ResourceLoader.Instance.LoadAsync ("Skins/"+_data.ItemId, (go) => {
			// Children are cleared again in the callback, so only one preview remains when several
			// loads finish.
			Tools.RemoveChildren(selected);
			GameObject obj = new GameObject ();
			MainPlayer player = obj.AddComponent<MainPlayer>();
			obj.GetComponent<MainPlayer>().shownInUi = true;
			obj.tag = "Untagged";
			obj.transform.SetParent (selected.transform, false);
			player.Setup (UnityEngine.Object.Instantiate (go));
			player.gameObject.transform.rotation = Quaternion.AngleAxis (-120, Vector3.up);
			player.isMainPlayer = false;
			player.SetAnimTrigger ("Default");
		});
	}

	public void ClickSkin(StoreProduct _data){
		// A first click on a skin previews it; a pad click on the skin already previewed applies
		// or buys it.
		if (currentItemId != _data.ItemId) {
			ViewSkin(_data);
		} else {
			if (SharedData.savedSharedData.unlocked_skins.Contains (_data.ItemId)) {
				if(SharedData.usePad)ApplySkin();
			} else {
				if (SharedData.usePad)GetSkin ();
			}
		}
	}

	public void GetSkin(){
		SharedData.tabMenu.BuySkin (selectedData);
	}

	public void ApplySkin(){
		SharedData.tabMenu.ApplySkin (selectedData);
		SharedData.tabMenu.RemoveAllPages ();
	}

	private GameObject AddCell(StoreProduct data, int id){
		GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.cell);
		Tools.Enabled (go, false);
		RectTransform trans = go.GetComponent<RectTransform>();
		go.transform.SetParent(this.contener.transform, false);
		UiSkinElement itemCell = go.GetComponent<UiSkinElement>();

		itemCell.data = data;
		itemCell._name = data.GetName();

		itemCell.lineId = (int)Mathf.Floor(id / this.gridLayoutGroup.constraintCount);
			
		itemCell.image.sprite = Resources.Load<Sprite>("SkinsAvatar/avatar_" + data.ItemId);

		Tools.Enabled(go, true);

		if (SharedData.savedSharedData.unlocked_skins.Contains (data.ItemId)) {
			itemCell.SetState(true);
		}else{
			itemCell.SetState(false);
		}
		// For the equipped skin, the scroll pad jumps to that cell's row.
		if (data.ItemId == SharedData.savedSharedData.currentSkin) {
			menuElement.btnFocusTop = go.GetComponent<Button>();
			if (ScollPad != null) {
				ScollPad.SetNumber(itemCell.lineId);
			}
		}
		return go;
	}
}
