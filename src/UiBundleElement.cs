/*
 * A shop tile for a bundle product. Update enables its content only while Tools.IsVisibleFrom
 * reports it visible to UiCamera, and the first visible frame fills the sprite, best-value stick
 * and texts once, guarded by objectLoaded. Bundles with a positive balance are dimmed and made
 * non-interactive on enable. BuyPack closes popups and starts the bundle purchase 0.6 s later.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixmefen.Utils;
using I2.Loc;

public class UiBundleElement : MonoBehaviour
{
    public string _name;
    public StoreProduct data;

    public CanvasGroup canvasGroup;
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

    void OnEnable()
    {
        if (data.GetBalance() > 0)
        {
            canvasGroup.alpha = 0.25f;
            canvasGroup.interactable = false;
        }
    }

    public void BuyPack()
    {
        SharedData.tabMenu.RemovePagesType(MenuType.Popup);
        SharedData.tabMenu.DelayCall("popupDealay", 0.6f, () =>
        {
            SharedData.tabMenu.BuyBundle(data);
        });
    }

    void ShowElement()
    {
        if (objectLoaded)
        {
            return;
        }
        Tools.Enabled(bestValueStick, showBestValueStick);
        bestValueText.text = LocalizationManager.GetTermTranslation("dynamic/Best Offer");
        // Tag must hold a BundlePackage; as yields null for anything else, and reading bp.bits
        // would then throw.
        BundlePackage bp = data.Tag as BundlePackage;
        image.sprite = Resources.Load("ValuePack/" + data.ItemId, typeof(Sprite)) as Sprite;
        objectLoaded = true;

        string bits = string.Format(LocalizationManager.GetTermTranslation("dynamic/bits"), bp.bits);
        // promoText picks a localized term that takes the localized bits amount as its argument.
        title.text = string.Format(LocalizationManager.GetTermTranslation("dynamic/" + bp.promoText), bits);
        price.text = data.GetPriceString();
    }
}
