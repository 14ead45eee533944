/*
 * Drives an exit door through the animator's "open" bool and its particle object. Start applies
 * the inspector isOpen value.
 */
using Ixmefen.Utils;
using UnityEngine;

public class ExitDoor : MonoBehaviour
{
	public bool isOpen;

	public Animator anim;

	public GameObject particles;

	private void Start()
	{
		if (!isOpen)
		{
			Closed();
		}
		else
		{
			ForceOpen();
		}
	}

	public void Closed()
	{
		isOpen = false;
		Tools.Enabled(particles, false);
		anim.SetBool("open", false);
	}

	public void Open()
	{
		isOpen = true;
		Tools.Enabled(particles, true);
		anim.SetBool("open", true);
	}

	/// <summary>
	/// Unlike Open, this leaves the particles untouched, so a door that starts open shows no
	/// particles.
	/// </summary>
	public void ForceOpen()
	{
		isOpen = true;
		anim.SetBool("open", true);
	}
}
