/*
 * On Start, fills a help panel about earning bits. elements[1] is shown only when the
 * social_rewards pref is on, no friend invites have been counted and the device is not a TV. The
 * three bitPrices texts get localized lines.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Ixmefen.Utils;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class HowToGetMoreBits : MonoBehaviour
{
	public GameObject[] elements;

	public Text[] bitPrices;

	private void Start()
	{
		long shareSocialCount = SharedData.analytics[AnalyticsData.ShareFacebook];
		long inviteSocialCount = SharedData.analytics[AnalyticsData.InviteFriends];
		if (ObscuredPrefs.GetBool("social_rewards"))
		{
			Tools.Enabled(elements[1], inviteSocialCount == 0L && !Tools.IsTVDevice);
		}
		else
		{
			Tools.Enabled(elements[1], false);
		}
		// Each number is formatted into the translated term's {0} item; the second line takes its
		// amount from InitalizeSocial.inviteBitsGain.
		bitPrices[0].text = string.Format(LocalizationManager.GetTermTranslation("dynamic/Get X bits per level"), 45);
		bitPrices[1].text = string.Format(LocalizationManager.GetTermTranslation("dynamic/Get X bits"), InitalizeSocial.inviteBitsGain);
		bitPrices[2].text = string.Format(LocalizationManager.GetTermTranslation("dynamic/Up to X bits"), 16500);
	}
}
