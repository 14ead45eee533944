/*
 * At start, shows or hides its GameObject according to isActivated. When shown, it fills the Text
 * component with the build name, the bundle version and a distribution notice.
 */
using UnityEngine;
using Ixmefen.Utils;
using UnityEngine.UI;
public class ShowVersion : MonoBehaviour{

bool isActivated = false;
string buildName = "RC";

    void Start() {
         if(isActivated){
            Tools.Enabled(gameObject, true);
            GetComponent<Text>().text = "ixmeFen.com - Build "+buildName+" "+CurrentBundleVersion.version+" - Unauthorized copying,\nsharing or distribution of this build is strictly prohibited.";
         }else{
            Tools.Enabled(gameObject, false);
         }
    }
}
