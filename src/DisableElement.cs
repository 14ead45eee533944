/*
 * On enable, deactivates its own GameObject when autoDisable is set: at once when the delay is
 * zero, or after the delay through Tools.Delay when it is positive.
 */
using UnityEngine;
using Ixmefen.Utils;

public class DisableElement : MonoBehaviour{
    public bool autoDisable = false;
    public float autodisableAfter = 0;
    
    void Disable(){
    	gameObject.SetActive(false);
    }
    
    public void OnEnable() {
		if (autoDisable && autodisableAfter == 0) {
			Disable();
		}

		if (autoDisable && autodisableAfter > 0) {
           Tools.Delay(autodisableAfter, () => { 
				Disable();
			});
		}

	}
}
