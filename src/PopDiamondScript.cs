/*
 * Wraps the diamond popup. Setup fills the list through PopDiamondController, fades the black
 * backdrop to 0.7 alpha and slides the panel to the origin. Exit reverses both and removes the
 * popup when the slide ends.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using AssemblyCSharp;

public class PopDiamondScript : MonoBehaviour {

  public PopDiamondController popDiamondController;
  public GameObject movingPanel;
  public GameObject blackScreen;

  public void Setup(int Amount)
  {
    popDiamondController.Setup (Amount);
    LeanTween.alpha (blackScreen.GetComponent<RectTransform> (), 0.7f, 0.5f).setFrom (0f);
    LeanTween.move (movingPanel.GetComponent<RectTransform> (), new Vector3 (0f, 0f, 0f), 0.4f).setEase (LeanTweenType.easeOutQuad);
  }

  public void Exit()
  {
    LeanTween.alpha (blackScreen.GetComponent<RectTransform> (), 0f, 0.5f);
    // The panel slides up to y 1000 over 0.5 s, and the removal call waits until the slide is
    // done.
    LeanTween.move (movingPanel.GetComponent<RectTransform> (), new Vector3 (0f, 1000f, 0f), 0.5f)
      .setEase (LeanTweenType.easeOutQuad)
      .setOnComplete (() => {
        PopUpBoardScript.KillPopDiamondBox();
      });

    SoundFXManager.GetInstance().PlayCancelButton();
  }
}
