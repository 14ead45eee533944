/*
 * Each time it is enabled, shows its object only when SharedData.usePad is false.
 */
using UnityEngine;



public class hideIfUsePad : MonoBehaviour {

	void OnEnable () {
		Ixmefen.Utils.Tools.Enabled(gameObject, !SharedData.usePad);
	}

}
