/*
 * Groups expandable info elements under a parent InfoElementToggleEvent. Switch on an element that
 * is not current makes it current, and the group's change event shows that element and hides every
 * other listening one. Switch on the current element toggles it open or closed. Visibility is
 * driven by the Animator's "Active" bool.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class InfoElementUnityEvent : UnityEvent<InfoElementCtrl> {}
public class InfoElementCtrl : MonoBehaviour {
    [SerializeField]
    private Animator animator;
    public Animator Animator {
        get {
            // Falls back to the Animator on this object when none is assigned.
            if (animator == null) {
                animator = GetComponent<Animator>();
            }
            return animator;
        }
    }

    private bool isActive;
    InfoElementToggleEvent infoElementToggleEvent;
    private void Start() {
        // Requires a parent group; until Start runs, Switch has no group to use.
        infoElementToggleEvent = GetComponentInParent<InfoElementToggleEvent>();
        infoElementToggleEvent.CurrentElementChanged.AddListener(OnElementChangedEventHandler);
    }

    public void Switch() {
        if (infoElementToggleEvent.Current == this) {
            InnerSwitch();
        } else {
            infoElementToggleEvent.SetCurrent(this);
        }
    }

    public void InnerSwitch() {
        isActive = !isActive;
        Animator.SetBool("Active", isActive);
    }

    public void Show() {
        isActive = true;
        Animator.SetBool("Active", isActive);
    }

    public void Hide() {
        isActive = false;
        Animator.SetBool("Active", false);
    }

    private void OnElementChangedEventHandler(InfoElementCtrl element) {
        if (element == this) {
            Show();
        } else {
            Hide();
        }
    }
}
