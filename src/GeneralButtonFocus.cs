/*
 * Selects the assigned button for gamepad players, either on enable when onEnabled is set or
 * whenever Focus is called; without a pad both paths do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralButtonFocus : MonoBehaviour
{

    public Button btn;
    public bool onEnabled;

    public void DisableThisObject()
    {
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        if (!SharedData.usePad)
        {
            return;
        }

        if (!onEnabled)
        {
            return;
        }

        Focus();
    }

    public void Focus()
    {
        if (!SharedData.usePad)
        {
            return;
        }

        if (btn != null && btn)
        {
            btn.Select();
        }

    }
}
