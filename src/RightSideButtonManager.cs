/*
 * Keeps side buttons in a vertical stack: the button at index i slides to StartY - i * Next_Y, so
 * three buttons sit at -380, -495 and -610. OpenNewButton and CloseButton ignore repeats and
 * re-tween every slot. The guide mission button is only shown or hidden, outside the stack.
 */
using UnityEngine;
using System.Collections.Generic;

public class RightSideButtonManager : MonoBehaviour {
	public GameObject GuideMissionButton;
	private static RightSideButtonManager Instance;
	private List<GameObject> Buttons = new List<GameObject>();
	private float StartY = -380;
	private float Next_Y = 115;

	public static RightSideButtonManager GetInstance() {
		return Instance;
	}
	
	void Awake() {
		Instance = this;
	}

	public void OpenNewButton(GameObject Button) {
		if( Buttons.Contains(Button) ) {
			return;
		}

		Buttons.Add(Button);
		ReassignButtonPosition();
		// Issued after the slot tweens, a zero-length move places the new button at StartY -
		// (Count + 1) * Next_Y. With two buttons that is -725, while its slot is -495.
		LeanTween.moveLocalY(Button, StartY - (Buttons.Count + 1) * Next_Y, 0);
	}

	public void CloseButton(GameObject Button) {
		if( Buttons.Contains(Button) == false ) {
			return;
		}

		// The buttons after it move up one slot each.
		Buttons.Remove(Button);
		ReassignButtonPosition();
	}

	private void ReassignButtonPosition() {
		for( int i = 0; i < Buttons.Count; i ++ ) {
			LeanTween.moveLocalY(Buttons[i], StartY - i * Next_Y, 0.5f).setEase(LeanTweenType.linear);
		}
	}

	public void GuideMissionButton_Show() {
		GuideMissionButton.SetActive(true);
	}

	public void GuideMissionButton_Hide() {
		GuideMissionButton.SetActive(false);
	}
}
