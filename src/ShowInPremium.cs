/*
 * Deactivates its own GameObject as soon as it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowInPremium : MonoBehaviour 
{	
	public MenuElement menuElement;
	public Button focusButton;
	
	void OnEnable ()
	{
		this.gameObject.SetActive(false);
	}
}
