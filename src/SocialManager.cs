/*
 * Singleton for sharing content. NativeShare saves a texture as a JPEG and opens an Android
 * chooser, and TwitterShare reuses it but limits the chooser to the Twitter app. Initialize must
 * run before the Facebook calls. FacebookShare starts a coroutine that logs in, waits up to 10
 * seconds, then posts a feed share. Share and invite results reach subscribers through the public
 * Action fields.
 */
using UnityEngine;
using System.Collections;
using Ixmefen.Utils;
using Facebook.Unity;
using System;
using System.Collections.Generic;
using System.IO;

//This manager holds methods to share content on known social networks
public class SocialManager : Singleton<SocialManager> {
#region VARIABLES
  public enum SocialNetwork {
    FACEBOOK
  };
  //subscibe to this class to get the shared callback
  public Action OnStoreInitialized;
  /// <summary>
  /// Each callback fires only if it has a subscriber. The string is the raw result on success and
  /// the error text, possibly null, on failure.
  /// </summary>
  public Action<SocialNetwork, string> OnShareSuccess;
  public Action<SocialNetwork, string> OnShareError;
  public Action<SocialNetwork, string> OnInviteSuccess;
  public Action<SocialNetwork, string> OnInviteError;

  bool FacebookLoggedIn = false;
#endregion VARIABLES

#region METHODS
  // Use this for initialization
  public void Initialize () {
    //init Facebook SDK processes
    if (!FB.IsInitialized) {
      // Calls InitCallback once the SDK is ready. OnHideUnity pauses the game while Facebook's UI
      // is in front.
      FB.Init (InitCallback, OnHideUnity);
    } else {
      FB.ActivateApp ();
    }
  }

  public void NativeShare(Texture2D tex, string subject, string message, string url, string appTarget = null){
    SharedData.analytics.LogEvent("Share", "Native");
    byte[] ss = tex.EncodeToJPG(75);

    // Uses a fixed file name, so each share overwrites the previous image.
    string filePath = Path.Combine(Application.persistentDataPath, "AfterLoop.jpg");
    File.WriteAllBytes(filePath, ss);

    AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
    AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
    intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
    AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
    AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "file://" + filePath);
    // With appTarget null any app can receive the share; a package name limits it to that app.
    if (appTarget != null) intentObject.Call<AndroidJavaObject> ("setPackage", appTarget);
    intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
    intentObject.Call<AndroidJavaObject> ("setType", "image/jpeg");
    intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);

    AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");

    // The subject becomes the chooser's title.
    AndroidJavaObject jChooser  = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, subject);
    currentActivity.Call ("startActivity", jChooser);
  }
#endregion METHODS

#region FACEBOOK
  //Facebook SDK init callback
  private void InitCallback () {
    if (FB.IsInitialized) {
      FB.ActivateApp ();
    } else {
      Debug.Log("Failed to Initialize the Facebook SDK");
    }
  }
  private void OnHideUnity (bool isGameShown) {
    if (!isGameShown) {
      // Time.timeScale 0 freezes game time while the game is hidden and 1 restores it.
      Time.timeScale = 0;
    } else {
      Time.timeScale = 1;
    }
  }
  private void FB_Login(){
    if (!FB.IsLoggedIn) {
      FB.LogInWithPublishPermissions (null, FB_LoginCallback);
    } 
  }
  private void FB_LoginCallback (ILoginResult result) {
    if (result.Error == null)
      FacebookLoggedIn = true;
  }

  public void FacebookShare (Texture2D tex, string title, string url, string caption, string message, string pict)
  {
    SharedData.analytics.LogEvent("Share", "Facebook");
    StartCoroutine(FB_Share(title, url, caption, message, pict));
  }

  private IEnumerator FB_Share(string title, string url, string caption, string desc, string pict)
  {
    float timer = 0;
    FB_Login();
    // Polls once per frame for up to 10 seconds of scaled time. While timeScale is 0 the timer
    // does not advance. If login never succeeds, nothing is posted and no share callback fires.
    while (!FB.IsLoggedIn && timer < 10)
    {
      timer += Time.deltaTime;
      yield return null;
    }

    if (FB.IsLoggedIn)
    {
      // new Uri throws if url or pict is not an absolute URI.
      Uri uri = new Uri(url);

      FB.FeedShare(string.Empty, uri, title, caption, desc, new Uri(pict), string.Empty, FB_ShareFeedCallback);
    }
  }

  public void FBAppInvite(string uri){
    FB.Mobile.AppInvite(new System.Uri(uri), null, FB_InviteCallback);
  }
  private void FB_InviteCallback(IAppInviteResult result) {
    // A null result, an error, a cancel or an empty raw result all report an invite error. Only a
    // non-empty raw result counts as success.
    if(result == null){
      if (OnInviteError != null) OnInviteError(SocialNetwork.FACEBOOK, null);
    }else{
      if (!string.IsNullOrEmpty (result.Error)) {
        if (OnInviteError != null) OnInviteError(SocialNetwork.FACEBOOK, result.Error);
      } else if (result.Cancelled) {
        if (OnInviteError != null) OnInviteError(SocialNetwork.FACEBOOK, result.Error);
      } else if (!string.IsNullOrEmpty (result.RawResult)) {
        if (OnInviteSuccess != null) OnInviteSuccess(SocialNetwork.FACEBOOK, result.RawResult);
      } else {
        if (OnInviteError != null) OnInviteError(SocialNetwork.FACEBOOK, result.Error);
      }
    }
  }
  private void FB_ShareFeedCallback (IShareResult result) {
    // An error or a cancel reports an error. Success also needs a non-empty PostId; otherwise it
    // is reported as an error.
    if (result.Error != null || result.Cancelled){
      if (OnShareError != null) OnShareError(SocialNetwork.FACEBOOK, result.Error);
    }else if (!string.IsNullOrEmpty (result.PostId)) {
      if (OnShareSuccess != null) OnShareSuccess(SocialNetwork.FACEBOOK, result.RawResult);
    } else {
      if (OnShareError != null) OnShareError(SocialNetwork.FACEBOOK, result.Error);
    }
  }
#endregion FACEBOOK

#region TWITTER
  public void TwitterShare (Texture2D tex, string message, string url) {
    SharedData.analytics.LogEvent("Share", "Twitter");
    // Passes an empty subject, so the chooser has no title.
    NativeShare(tex, string.Empty, message, url, "com.twitter.android");
  }
#endregion TWITTER
}
