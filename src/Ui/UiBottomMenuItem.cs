/*
 * One bottom-menu button that sets its Animator's "select" and "hover" bools and reports clicks to
 * the UiBottomMene singleton.
 */
using UnityEngine;

public class UiBottomMenuItem : MonoBehaviour {

    public Animator anim;
    public State mainMenuType;
    
    void Awake() {
        // Uses the Animator on the same object when none is assigned.
        if (anim == null) {
            anim = GetComponent<Animator>();
        }
    }

    public void Selected() {
        anim.SetBool( "select", true);
    }

    public void UnSelect() {
        anim.SetBool( "select", false);
    }

    void OnPress(bool isOver) {
        if (isOver) {
            anim.SetBool( "hover", true);
        } else {
            anim.SetBool( "hover", false);
        }
    }

    void OnClick() {
        // A click on the item that is already selected does nothing.
        if ( UiBottomMene.ins.selectedItem != this) {
            UiBottomMene.ins.SelectItem( this);
        }
    }
}
