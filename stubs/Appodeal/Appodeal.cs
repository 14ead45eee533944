// Stand-in for Appodeal ads: initialize and cache load ads; a shown rewarded video plays as watched to the end; interstitials show and close.
using System.Collections.Generic;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		public const int INTERSTITIAL = 1;
		public const int REWARDED_VIDEO = 128;

		internal static readonly List<string> Shown = new List<string>();
		static int loaded;
		static IRewardedVideoAdListener rewardedListener;

		public static void disableLocationPermissionCheck() { }

		public static void initialize(string appKey, int adTypes)
		{
			loaded |= adTypes;
		}

		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
		{
			rewardedListener = listener;
		}

		public static void cache(int adTypes)
		{
			loaded |= adTypes;
			if ((adTypes & REWARDED_VIDEO) != 0 && rewardedListener != null)
				rewardedListener.onRewardedVideoLoaded();
		}

		public static bool isLoaded(int adTypes)
		{
			return (loaded & adTypes) == adTypes;
		}

		public static bool show(int adTypes)
		{
			if ((adTypes & REWARDED_VIDEO) != 0 && isLoaded(REWARDED_VIDEO))
			{
				loaded &= ~REWARDED_VIDEO;
				Shown.Add("rewarded_video");
				// Unlike the real SDK, which calls these back later as the ad plays, this stub
				// fires shown, finished with a fixed reward of 1, and closed at once inside show.
				if (rewardedListener != null)
				{
					rewardedListener.onRewardedVideoShown();
					rewardedListener.onRewardedVideoFinished(1, "reward");
					rewardedListener.onRewardedVideoClosed();
				}
				return true;
			}
			if ((adTypes & INTERSTITIAL) != 0 && isLoaded(INTERSTITIAL))
			{
				loaded &= ~INTERSTITIAL;
				Shown.Add("interstitial");
				return true;
			}
			return false;
		}

		internal static void Reset()
		{
			loaded = 0;
			rewardedListener = null;
			Shown.Clear();
		}
	}
}
