/*
 * Shows an unlock popup for a shop item and tears it down on OK. ShowUnlock fills the icon, the
 * name and a dollar-prefixed price, then starts LeanTween scale, fade and rotate animations; the
 * exit button only appears once the name's scale-down from 2x has finished. OnClickOK fades the
 * background and the whole canvas group, and when that 0.4 s fade completes it tells
 * PopUpBoxScript to drop the popup and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class ZoomUIUnlock : MonoBehaviour {

	public Image coreIcore;

	public Text toolName;
	public Text salesLabel;

    public Image backGrow;
    public Image background;

    public CanvasGroup allCanvas;
    public Text title;

    public RectTransform buttonExit;

	public void ShowUnlock(Sprite icon,string name,double salesPrice){
		toolName.text = name;

		coreIcore.sprite = icon;
		salesLabel.text = "$" + AssemblyCSharp.FormatUtils.FormatDPS(salesPrice);

		LeanTween.scale (coreIcore.gameObject, Vector3.one, 0.8f).setEase (LeanTweenType.punch);
		LeanTween.scale (toolName.gameObject, Vector3.one, 0.8f).setFrom(new Vector3(2f,2f,2f)).setOnComplete (() => {
			buttonExit.gameObject.SetActive(true);
			LeanTween.scale(buttonExit, Vector3.one,0.40f).setEase (LeanTweenType.punch);
		});
        LeanTween.scale(title.rectTransform, Vector3.one, 0.5f).setFrom(new Vector3(0,1,1));
        LeanTween.alpha(background.rectTransform, 0.7f , 0.40f).setFrom(0f);
        
		LeanTween.rotate (backGrow.rectTransform, 360f, 1f).setLoopCount (0);

	
	}

	public void OnClickOK(){
		SoundFXManager.GetInstance().PlayMenuClick();

        LeanTween.alpha(background.rectTransform, 0f, 0.40f);

        // The kill and the Destroy wait for the canvas fade's completion callback, so the popup
        // stays visible until the fade ends.
        LeanTween.alphaCanvas(this.allCanvas, 0f, 0.4f).setOnComplete(()=> {
            PopUpBoxScript.KillShopItemUnlock();
            Destroy(this.gameObject);
        });
	}
}
