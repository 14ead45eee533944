/*
 * Turns pointer presses on a UI element into two events. onPressDown fires on press, and onPressUp
 * fires on release or when the pointer leaves while still pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class LongPressEventTrigger : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {
    private bool isPointerDown;
    private float timePressStarted;

    public UnityEvent onPressDown = new UnityEvent();
    public UnityEvent onPressUp = new UnityEvent();

    public void OnPointerDown(PointerEventData eventData) {
        isPointerDown = true;
        onPressDown.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData) {
        isPointerDown = false;
        onPressUp.Invoke();
    }

    public void OnPointerExit(PointerEventData eventData) {
        // The flag check stops an exit with no held press from firing onPressUp.
        if (isPointerDown) {
            isPointerDown = false;
            onPressUp.Invoke();
        }
    }
        
}
