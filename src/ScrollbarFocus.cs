/*
 * Selects the Scrollbar on this object, if one exists, each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollbarFocus : MonoBehaviour
{
    private void OnEnable()
    {
        Scrollbar scrollbar = gameObject.GetComponent<Scrollbar>();
        if (scrollbar)
        {
            scrollbar.Select();
        }
    }
}
