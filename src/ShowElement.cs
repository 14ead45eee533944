/*
 * On Start, sets its own active state to !state with chance 1/ratio and to state otherwise; ratio
 * 5 inverts it one time in five.
 */
using UnityEngine;

public class ShowElement : MonoBehaviour {
	public int ratio = 5;

	public bool state = true;

	void Start()
	{
		
		if (Random.Range (0, ratio) == 0) 
		{
			this.gameObject.SetActive(!state);
		} 
		else 
		{
			this.gameObject.SetActive(state);
		}
	}
}
