/*
 * Holds a group's current info element and broadcasts each change to the listening elements.
 */
using UnityEngine;
using UnityEngine.Events;

public class InfoElementToggleEvent : MonoBehaviour {
    public InfoElementUnityEvent CurrentElementChanged;
    public InfoElementCtrl Current;

    public void SetCurrent(InfoElementCtrl newCurrent) {
        Current = newCurrent;
        // Raised even when the same element is set again.
        CurrentElementChanged.Invoke(Current);
    }
}
