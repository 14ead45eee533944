/*
 * Offers to refill undos for a price in bits when the object is enabled, and carries out the
 * purchase when UseBitsToRelaod is called. OnEnable first hides both screens. It then shows either
 * the before, after and cost breakdown or the not-enough-bits screen, depending on whether the
 * balance covers ReloadPrice, and logs an analytics event in either case. The purchase plays
 * sounds, spends the bits, increments an analytics counter, refills undos, refreshes the currency
 * display and closes popups. After a one second delay it opens the confirmation popup.
 */
using DarkTonic.MasterAudio;
using Ixmefen.Utils;
using UnityEngine;
using UnityEngine.UI;

public class RefillUndosHandler : MonoBehaviour
{
    public Text bitsQuantity;
    public Text bitsBefore;
    public Text bitsAfter;
    public Text bitsCost;
    public GameObject ScreenBits;
    public GameObject ScreenNotEnougtBits;
    public GameObject ScreenReloadedDone;
    public GameObject ScreenNoRefill;
    /// <summary>
    /// Cost in bits of one refill. The default of 50 can be overridden per instance in the
    /// inspector.
    /// </summary>
    public int ReloadPrice = 50;

    private void OnEnable()
    {
        bitsQuantity.text = "x" + SharedData.tabMenu.GetBits().ToString();
        // Both screens are hidden first, so only the one chosen below ends up visible.
        Tools.Enabled(ScreenBits, false);
        Tools.Enabled(ScreenNotEnougtBits, false);
        // Example: with 80 bits and a price of 50, the screen shows x80 before, x30 after and -50
        // cost. With 40 bits the shortage screen appears instead.
        if (SharedData.tabMenu.GetBits() >= ReloadPrice)
        {
            if (bitsBefore != null)
            {
                bitsBefore.text = "x" + SharedData.tabMenu.GetBits().ToString();
            }
            if (bitsAfter != null)
            {
                bitsAfter.text = "x" + (SharedData.tabMenu.GetBits() - ReloadPrice).ToString();
            }
            if (bitsCost != null)
            {
                bitsCost.text = "-" + ReloadPrice.ToString();
            }
            Tools.Enabled(ScreenBits, true);
            SharedData.analytics.LogEvent("Undo", "Ask.BitsReload", float.NaN);
        }
        else
        {
            Tools.Enabled(ScreenNotEnougtBits, true);
            SharedData.analytics.LogEvent("Undo", "NoBits", float.NaN);
        }
    }

    public void UseBitsToRelaod()
    {
        MasterAudio.PlaySoundAndForget("SuccessMedium", 0.5f, null, 0f, null);
        MasterAudio.PlaySoundAndForget("Bits_Paid", 1f, null, 0f, null);
        SharedData.tabMenu.RemoveBits(ReloadPrice);
        SharedData.analytics[AnalyticsData.UndoReloadByBits] = SharedData.analytics[AnalyticsData.UndoReloadByBits] + 1L;
        SharedData.tabMenu.RefillUndo();
        SharedData.tabMenu.RefreshCurrency();
        // Open popups are removed before the delayed confirmation is shown, so the new popup is
        // not cleared along with them.
        SharedData.tabMenu.RemovePagesType(MenuType.Popup, true);
        Tools.Delay(1f, () =>
        {
            SharedData.tabMenu.ShowPopup(PopupName.ReloadedUndos, string.Empty);
        });
    }
}
