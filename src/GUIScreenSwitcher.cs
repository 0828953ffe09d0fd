/*
 * Shows or hides one UI screen by playing its ShowAnimation tween forward or backward. Hide
 * inverts the direction, so Hide(true) rewinds the same tween that Show(true) plays.
 */
using UnityEngine;

public class GUIScreenSwitcher : MonoBehaviour {
	
	public UIButton[] buttons;
	
	public UITweener ShowAnimation;
	
	public void Show(bool forward) {
        for (int i = 0; i < buttons.Length; i++) {
            if (buttons[i] != null && buttons[i].isEnabled == true && forward != true)
                buttons[i].isEnabled = true;
        }
        if (ShowAnimation != null) {
			ShowAnimation.Play(forward);
		}
	}

    public void Hide(bool forward) {
        for (int i = 0; i < buttons.Length; i++) {
            if (buttons[i] != null && buttons[i].isEnabled == true && forward != true)
                buttons[i].isEnabled = true;
        }
        if (ShowAnimation != null) {
            // Because the direction is negated, a missing ShowAnimation makes both Show and Hide
            // do nothing visible.
            ShowAnimation.Play(!forward);
        }
    }
}
