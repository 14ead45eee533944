/*
 * Subscribes to the social manager's share and invite events, then initializes the manager. Share
 * and invite failures show a localized error alert. Successes on Facebook raise analytics
 * counters, and a successful invite can pay bits. The static socialInitialized flag makes every
 * later Start, on this instance or any other, return early, so the handlers are added only once.
 */
using Ixmefen.Utils;
using UnityEngine;

public class InitalizeSocial : MonoBehaviour
{
    public static bool shareAvailable = false;
    public const int shareBitsGain = 300;
    public const int inviteBitsGain = 300;

     public static bool socialInitialized = false;
	void Start()
	{
        if (socialInitialized)
            return;

	    Singleton<SocialManager>.Instance.OnShareSuccess += onSocialActionFinished;
		Singleton<SocialManager>.Instance.OnShareError += onSocialActionFailed;

        Singleton<SocialManager>.Instance.OnInviteSuccess += onSocialInviteFinished;
        Singleton<SocialManager>.Instance.OnInviteError += onSocialInviteFailed;

        Singleton<SocialManager>.Instance.Initialize();
        // Both flags are set only after Initialize returns. If it throws, they stay false and the
        // next Start subscribes the handlers again.
        socialInitialized = true;
        shareAvailable = true;
	}

    void onSocialInviteFailed(SocialManager.SocialNetwork network, string message)
    {
        SharedData.tabMenu.ShowAlert(AlertType.Error, I2.Loc.LocalizationManager.GetTermTranslation("dynamic/Shared Error login"));
    }

    void onSocialInviteFinished(SocialManager.SocialNetwork network, string message)
    {
        // The reward check uses the count from before this invite is counted. For example, a first
        // Facebook invite reads 0, pays inviteBitsGain if the social_rewards pref is true, and
        // then raises the count to 1, so later invites pay nothing.
        long inviteSocialCount = SharedData.analytics[AnalyticsData.InviteFriends];

        if(inviteSocialCount == 0 && CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("social_rewards")) //reward
        {
            SharedData.tabMenu.AddBits(inviteBitsGain);
            SharedData.tabMenu.ShowRecivedBits(inviteBitsGain);
        }

        // Only Facebook invites raise the count. Invites on other networks leave it unchanged, so
        // the zero check above keeps passing for them.
        if (network == SocialManager.SocialNetwork.FACEBOOK)
        {
            SharedData.analytics[AnalyticsData.InviteFriends]++;
        }
    }

	void onSocialActionFinished(SocialManager.SocialNetwork network, string message)
	{
        if (network == SocialManager.SocialNetwork.FACEBOOK)
        {
            SharedData.analytics[AnalyticsData.ShareFacebook]++;
        }
	}

	void onSocialActionFailed(SocialManager.SocialNetwork network, string message)
	{
        SharedData.tabMenu.ShowAlert(AlertType.Error, I2.Loc.LocalizationManager.GetTermTranslation("dynamic/Shared Error login"));
	}
}
