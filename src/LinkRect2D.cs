/*
 * Switches a button between an enabled and a disabled look: all texts and images are tinted grey
 * (0.45) or white, and the first button's interactable flag is toggled to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class LinkRect2D : MonoBehaviour {

	public RectTransform[] RectItem;
    public UnityEngine.UI.Text[] TextItem;
    public UnityEngine.UI.Image[] ImageItem;
    public UnityEngine.UI.Button[] ButtonItem;

	public void AllColor(){
		
	}

	public void DisableButton_WithColor(){

		// ButtonItem[0].interactable holds the current state, so repeated calls return early; with
		// no buttons, the colors are applied again on every call.
		if(ButtonItem.Length >= 1 && !ButtonItem[0].interactable)
			return;

		Color disable_color = new Color (0.45f, 0.45f, 0.45f, 1f);

        foreach (var t in TextItem){
			t.color = disable_color;
		}

        foreach (var i in ImageItem){
			i.color = disable_color;
		}

		if(ButtonItem.Length >= 1)
			ButtonItem[0].interactable = false;
	}

	public void EnableButton_WithColor(){

		if(ButtonItem.Length >= 1 && ButtonItem[0].interactable)
			return;

		Color disable_color = new Color (1f, 1f, 1f, 1f);

        foreach (var t in TextItem){
			t.color = disable_color;
		}

        foreach (var i in ImageItem){
			i.color = disable_color;
		}

		if(ButtonItem.Length >= 1)
			ButtonItem[0].interactable = true;
	}
}
