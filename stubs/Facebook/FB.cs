// Stand-in for the Facebook SDK: init and login succeed for a local player; share, invite and app events answer success and are recorded.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public static class FB
	{
		internal static readonly List<string> Calls = new List<string>();
		static int postCount;

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
		{
			Calls.Add("Init");
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp()
		{
			Calls.Add("ActivateApp");
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			Calls.Add("LogInWithPublishPermissions");
			IsLoggedIn = true;
			if (callback != null) callback(new LocalResult { AccessToken = new AccessToken("local-token", "local-player") });
		}

		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback = null)
		{
			Calls.Add("FeedShare " + link);
			if (callback != null) callback(new LocalResult { PostId = "local-post-" + (++postCount) });
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			Calls.Add("LogAppEvent " + logEvent + (valueToSum.HasValue ? " " + valueToSum.Value : ""));
		}

		internal static void Reset()
		{
			Calls.Clear();
			IsInitialized = false;
			IsLoggedIn = false;
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
			{
				Calls.Add("AppInvite " + appLinkUrl);
				if (callback != null) callback(new LocalResult());
			}
		}
	}

	public interface IAppInviteResult : IResult
	{
	}

	public class AccessToken
	{
		public string TokenString { get; private set; }
		public string UserId { get; private set; }

		internal AccessToken(string tokenString, string userId)
		{
			TokenString = tokenString;
			UserId = userId;
		}
	}

	internal interface IFacebookCallbackHandler
	{
	}

	// A successful answer: no error, not cancelled, raw result "{}".
	internal class LocalResult : ILoginResult, IShareResult, IAppInviteResult
	{
		public string Error { get { return null; } }
		public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
		public string RawResult { get { return "{}"; } }
		public bool Cancelled { get { return false; } }
		public AccessToken AccessToken { get; set; }
		public string PostId { get; set; }
	}
}
