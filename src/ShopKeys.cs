/*
 * Builds the bits-pack shop row each time the object is enabled, with one cell per product, sized
 * from the scroll area's height. The content rect is widened to fit the cells and the pad
 * scroller's range is set to the last index. Products whose PriceData tag marks them as a
 * promotion are left out of the normal listing. At most one of them, picked by the day of the
 * year, is placed first with its best-value marker shown. A change of pad index selects the
 * matching cell's Button once loading is over, and disabling clears the generated cells.
 */
using System;
using System.Collections.Generic;
using Ixmefen.Utils;
using UnityEngine;
using UnityEngine.UI;

public class ShopKeys : MonoBehaviour
{
    public RectTransform parentContener;
    public RectTransform scrollContener;
    public GameObject contener;
    private RectTransform rectTransform;
    private HorizontalLayoutGroup horizontalLayoutGroup;
    private Google2u.BestValuePackDatas db;
    public GameObject cell;
    public ScrollContenerWithPad ScollPad;
    public MenuElement menuElement;
    public float cellHeight;
    public float cellWidth;
    public float screenHeight;
    public float screenWidth;
    public List<string> filterBy = new List<string>();
    public float cellRatio = 0.8f;
    public float space = 10f;
    public List<GameObject> cells = new List<GameObject>();
    /// <summary>
    /// Blocks selection in OnChange while Init is rebuilding the cells.
    /// </summary>
    private bool loading = true;

    private void Awake()
    {
        rectTransform = contener.GetComponent<RectTransform>();
        horizontalLayoutGroup = contener.GetComponent<HorizontalLayoutGroup>();
    }

    private void OnEnable()
    {
        Init();
        ScollPad.onChange += OnChange;
    }

    private void OnDisable()
    {
        Tools.RemoveChildren(contener);
        ScollPad.onChange -= OnChange;
    }

    private void OnChange(int id)
    {
        if (id >= 0 && id < cells.Count && !loading)
        {
            cells[id].GetComponent<Button>().Select();
        }
    }

    private void Init()
    {
        loading = true;
        Vector3[] corners = new Vector3[4];
        scrollContener.GetLocalCorners(corners);
        parentContener.localRotation = Quaternion.Euler(0f, 0f, 0f);
        cellHeight = 0f;
        cellWidth = 0f;
        // Height and width are the lengths of the scroll area's left and bottom edges, taken from
        // its local corners.
        screenHeight = Vector3.Distance(corners[0], corners[1]);
        screenWidth = Vector3.Distance(corners[0], corners[3]);
        // Example: a height of 500 with top and bottom padding of 25 each gives cellHeight 450
        // and, at ratio 0.8, cellWidth 360.
        cellHeight = screenHeight - horizontalLayoutGroup.padding.top - horizontalLayoutGroup.padding.bottom;
        cellWidth = cellHeight * cellRatio;
        Tools.Enabled(cell, false);
        Tools.RemoveChildren(contener);
        cells = new List<GameObject>();
        int count = 0;
        StoreProduct[] products = Singleton<StoreManager>.Instance.GetByType(IAPs.IAPType.BitsPack);
        List<StoreProduct> promotions = new List<StoreProduct>();
        foreach (StoreProduct product in products)
        {
            // Each product's Tag is read as PriceData, and its promotion flag decides which of the
            // two passes lists it.
            if ((product.Tag as PriceData).promotion)
            {
                promotions.Add(product);
            }
        }
        // Rotates through up to three promotions, one per day. Example: day 100 gives 100 % 3 = 1,
        // so the second promotion is shown. If only one promotion exists, no promotion cell
        // appears that day.
        int dailyIndex = DateTime.Now.DayOfYear % 3;
        if (dailyIndex < promotions.Count)
        {
            AddCell(promotions[dailyIndex], count, true);
            count++;
        }
        // The second pass keeps the store's order for ordinary packs, placed after the optional
        // promotion cell.
        foreach (StoreProduct product in products)
        {
            if (!(product.Tag as PriceData).promotion)
            {
                AddCell(product, count, false);
                count++;
            }
        }
        // Example: four cells of width 360, spacing 10 and left and right padding of 15 each give
        // 1440 + 30 + 30 = 1500.
        float width = cellWidth * count + horizontalLayoutGroup.spacing * (count - 1) + horizontalLayoutGroup.padding.left + horizontalLayoutGroup.padding.right;
        float height = screenHeight;
        rectTransform.sizeDelta = new Vector2(width, height);
        // Pad indices from 0 to count-1 line up with positions in cells, with the promotion first
        // when one is present.
        ScollPad.amount = count - 1;
        menuElement.Focus();
        loading = false;
    }

    private void AddCell(StoreProduct data, int id, bool useStick = false)
    {
        GameObject item = Instantiate(cell);
        Tools.Enabled(item, false);
        item.GetComponent<AspectRatioFitter>().enabled = false;
        item.transform.SetParent(contener.transform, false);
        UiValuePackElement element = item.GetComponent<UiValuePackElement>();
        element._name = data.GetName();
        element.data = data;
        // useStick is true only for the daily promotion cell.
        element.showBestValueStick = useStick;
        Tools.Enabled(item, true);
        cells.Add(item);
        if (id == 0)
        {
            // Whichever cell lands at index 0, promotion or not, becomes the menu's top focus
            // button. menuElement.Focus runs once all cells exist.
            menuElement.btnFocusTop = cells[0].GetComponent<Button>();
        }
    }
}
