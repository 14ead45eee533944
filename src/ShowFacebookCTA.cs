/*
 * Turns its own GameObject off through Tools.Enabled each time it is enabled.
 */
using UnityEngine;

public class ShowFacebookCTA : MonoBehaviour 
{	
	void OnEnable()
	{
		Ixmefen.Utils.Tools.Enabled (this.gameObject, false);
	}
}
