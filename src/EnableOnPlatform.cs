/*
 * Each time this object is enabled, it shows one input hint for the current control scheme. All
 * five targets are hidden first. Without a pad, the touch hint is shown. Otherwise the remote
 * setting, the platform and the last active controller choose between the tvOS remote, the Android
 * TV remote and the pad hint.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Ixmefen.Utils;
using Ixmefen.Inputs;


public class EnableOnPlatform : MonoBehaviour {

	public InputsController inputs;
	public GameObject TargetTouch, TargetPad, TargetRemoteOsTV, TargetRemoteAndroidTV, TargetRemoteAmazonTV;

	private void OnEnable () {
		Tools.Enabled(TargetTouch, false);
		Tools.Enabled(TargetPad, false);
		Tools.Enabled(TargetRemoteOsTV, false);
		Tools.Enabled(TargetRemoteAndroidTV, false);
		Tools.Enabled(TargetRemoteAmazonTV, false);
		if(SharedData.usePad)
		{
			Tools.Enabled(TargetTouch, false);
			
			string lastInput = string.Empty;

			var lastController = inputs.rewiredInput.controllers.GetLastActiveController();
			if(lastController != null)
				lastInput = lastController.name.ToLower();

			if(SharedData.useRemote && (Tools.IsTvOS || Application.platform == RuntimePlatform.tvOS || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.IPhonePlayer))
			{
				Tools.Enabled(TargetRemoteOsTV, true);
			}
			else
			if(SharedData.useRemote)
			{
				Tools.Enabled(TargetRemoteAndroidTV, true);
			}
			else
			if(Tools.IsAndroidTV && (lastInput == "keyboard" || lastInput == string.Empty || lastInput == null)) 
			{
				Tools.Enabled(TargetRemoteAndroidTV,true);
			}
			else
			{
				Tools.Enabled(TargetPad, true);
			}
		}
		else
		{
			Tools.Enabled(TargetTouch, true);
		}

	}
	private void Update () {
	}
}
