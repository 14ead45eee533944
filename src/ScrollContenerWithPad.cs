/*
 * Moves a Scrollbar from gamepad axis input. An index, num, steps between 0 and amount, and the
 * bar eases toward num divided by amount on each frame. OnEnable resets this state and subscribes
 * to the menu's cancel event, which freezes input until the next enable. OnDisable unsubscribes.
 * Each accepted step reports the clamped index through onChange. Vertical mode writes the inverted
 * value to the bar.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class ScrollContenerWithPad : MonoBehaviour
{
    public Scrollbar scrollBar;
    public Scroll scroll;
    public int num;
    public float time;
    public bool usePad;
    public bool idControl;
    public bool disabled;
    public OnChange onChange;
    public int amount = 20;

    /// <summary>
    /// Receives the new clamped index after each pad step.
    /// </summary>
    public delegate void OnChange(int id);

    private void Start()
    {
    }

    private void OnEnable()
    {
        num = 0;
        disabled = false;
        usePad = false;
        if (SharedData.tabMenu)
        {
            SharedData.tabMenu.onCancel += OnCancel;
        }
        ScrollValue(0f);
    }

    public void SetNumber(int _num)
    {
        num = _num;
        // Each call covers only a fraction of the distance to the target, scaled by frame time.
        // Max(1, amount) avoids a division by zero when amount is 0.
        ScrollValue(Mathf.Lerp(scrollBar.value, (float)num / (float)Mathf.Max(1, amount), Time.deltaTime * 5f));
    }

    private void OnDisable()
    {
        usePad = false;
        if (SharedData.tabMenu)
        {
            SharedData.tabMenu.onCancel -= OnCancel;
        }
    }

    private void OnCancel()
    {
        disabled = true;
    }

    private void Update()
    {
        if (disabled)
        {
            return;
        }
        Vector2 axis;
        if (scroll == Scroll.Horizontal)
        {
            axis = new Vector2(SharedData.inputs.rewiredInput.GetAxis("Horizontal"), 0f);
        }
        else
        {
            // The vertical axis is also stored in x, so the sign test below works for both
            // orientations.
            axis = new Vector2(SharedData.inputs.rewiredInput.GetAxis("Vertical"), 0f);
        }
        time += Time.deltaTime;
        // A held stick advances at most one step per 0.2 seconds. A sqrMagnitude above 0.5 means
        // an axis magnitude above about 0.71.
        if (time > 0.2f && axis.sqrMagnitude > 0.5f)
        {
            usePad = true;
            if (axis.x > 0f)
            {
                num++;
            }
            else
            {
                num--;
            }
            // Example: with amount 3 and num 3, pushing right gives 4, which is clamped back to 3,
            // and onChange still fires with 3.
            num = Mathf.Clamp(num, 0, amount);
            if (onChange != null)
            {
                onChange(num);
            }
            time = 0f;
        }
        // Easing runs only after pad input or when idControl is set. Otherwise this component
        // leaves the bar value alone.
        if (usePad || idControl)
        {
            ScrollValue(Mathf.Lerp(scrollBar.value, (float)num / (float)Mathf.Max(1, amount), Time.deltaTime * 5f));
        }
    }

    public void ScrollValue(float val)
    {
        if (scroll == Scroll.Horizontal)
        {
            scrollBar.value = val;
        }
        else
        {
            scrollBar.value = 1f - val;
        }
    }
}
