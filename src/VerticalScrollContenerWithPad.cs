/*
 * Each frame, while SharedData.usePad or idControl is set, eases a vertical Scrollbar toward item
 * num out of amount. A cancel from the shared tab menu stops these updates until the object is
 * enabled again, which also resets num to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class VerticalScrollContenerWithPad : MonoBehaviour
{
	public Scrollbar scrollBar;


	public int amount = 20;
	public int num;
	public float time;
	public bool idControl = false;
	public bool disabled = false;

	private float speed = 5.0f;

	public delegate void OnChange(int id);
	public OnChange onChange;


	private void OnEnable ()
	{
		num = 0;
		disabled = false;
		if (SharedData.tabMenu) {
			SharedData.tabMenu.onCancel += OnCancel;
		}
	}

	private void OnDisable ()
	{
		if (SharedData.tabMenu) {
			SharedData.tabMenu.onCancel -= OnCancel;
		}
	}

	private void OnCancel ()
	{
		disabled = true;
	}

	// Update is called once per frame
	void Update()
	{
		if (disabled) { return; }
		if (SharedData.usePad || idControl) {
			ScrollValue();
		}
	}
	
	public void ScrollValue (bool forceScroll = false)
	{
		float inter = num;
		float max = amount;

		float correction = 1f / max;

		// Target is 1 - (num/amount - 1/amount). With amount 20, num 1 gives 1.0 and num 10 gives
		// 0.55. num 0 gives 1.05.
		float val = 1f - (inter / max - correction);

		if (forceScroll) {
			scrollBar.value = val;
		} else {
			// Each frame covers deltaTime times 5 of the remaining gap, about a sixth at 30 fps.
			float realVal = Mathf.Lerp(scrollBar.value, val, Time.deltaTime * speed);
			scrollBar.value = realVal;
		}
	}

	public void SetNumber (int _num)
	{
		num = _num;
		ScrollValue(false);
	}
}
