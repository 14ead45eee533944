/*
 * On enable, flattens the object vertically, then after 0.8 s springs it back elastically.
 */
using UnityEngine;
using DG.Tweening;
using Ixmefen.Utils;

public class BlopAnim : MonoBehaviour {
	void OnEnable(){
		this.transform.localScale = new Vector3(1f, 0f, 1f);
		Tools.Delay (0.8f, () => {
			this.transform.DOScale(Vector3.one, 1.5f).SetEase(Ease.OutElastic);
		});
	}
}
