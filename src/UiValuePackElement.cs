/*
 * A shop tile for a currency pack, built like the bundle tile. Content is enabled only while
 * IsVisibleFrom reports it visible to UiCamera, and the first visible frame fills the sprite,
 * today's-offer label, bits title and price once. BuyPack closes popups and starts the currency
 * purchase after 0.6 s.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixmefen.Utils;
using I2.Loc;

public class UiValuePackElement : MonoBehaviour
{
    public string _name;

    public StoreProduct data;

    public Camera UiCamera;
    public bool showBestValueStick = false;
    public GameObject bestValueStick;
    public Text bestValueText;

    public RectTransform rectTransform;
    bool objectLoaded = false;

    public GameObject element;
    public Image image;
    public Text title;
    public Text price;

    void Start()
    {
        this.rectTransform = this.GetComponent<RectTransform>();
    }

    void Update()
    {
        Tools.Enabled(element, Tools.IsVisibleFrom(this.transform.position, UiCamera, new Vector2(-0.5f, 1.5f)));
        if (element.activeSelf)
        {
            this.ShowElement();
        }
    }

    public void BuyPack()
    {
        SharedData.tabMenu.RemovePagesType(MenuType.Popup);
        SharedData.tabMenu.DelayCall("popupDealay", 0.6f, () =>
        {
            SharedData.tabMenu.BuyCurrencyPack(data);
        });
    }

    void ShowElement()
    {
        if (objectLoaded)
        {
            return;
        }
        Tools.Enabled(bestValueStick, showBestValueStick);
        bestValueText.text = LocalizationManager.GetTermTranslation("dynamic/Todays Offer");
        image.sprite = Resources.Load("ValuePack/" + data.ItemId, typeof(Sprite)) as Sprite;
        objectLoaded = true;
        // Tag must hold a PriceData, whose price is the number of bits shown in the title; any
        // other Tag leaves d null, and reading d.price then throws.
        PriceData d = data.Tag as PriceData;
        title.text = string.Format(LocalizationManager.GetTermTranslation("dynamic/bits"), d.price);
        price.text = data.GetPriceString();
    }
}
