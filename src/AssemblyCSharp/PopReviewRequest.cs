/*
 * Review-request popup. Open scales it in, and ClickReview opens a page chosen by the running
 * platform. The first application focus callback grants REWARDAMOUNT gems, then calls Close, which
 * shrinks the popup and removes it.
 */
using System.Resources;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

using AssemblyCSharp;

namespace AssemblyCSharp 
{
  public class PopReviewRequest : MonoBehaviour {

    const uint REWARDAMOUNT = 10;
    /// <summary>
    /// Set to 0 until the reward is given and 1 afterwards, so each popup instance grants the
    /// reward once.
    /// </summary>
    ObscuredInt hackId = 0;

    public void Open()
    {
      LeanTween.scale (gameObject, Vector3.one, 0.7f);
      SoundFXManager.GetInstance().PlayPopBright();
    }

    public void ClickReview()
    {
      if (Application.platform == RuntimePlatform.Android)
        Application.OpenURL("market://details?id=com.example.towertycoon");
      else if (Application.platform == RuntimePlatform.IPhonePlayer)
        Application.OpenURL("itms-apps://itunes.apple.com/app/idAPP_STORE_ID");
      else
        Application.OpenURL("https://www.facebook.com/ExampleTowerPage");

      SoundFXManager.GetInstance().PlayPopUpCute();
    }

    public void Close()
    {
      // The kill call and Destroy run only after the 0.3 s shrink ends, so the popup stays visible
      // while it shrinks.
      LeanTween.scale (gameObject, Vector3.zero, 0.3f)
        .setOnComplete(()=>{
          PopUpBoxScript.KillReviewRequest();
          Destroy(gameObject);
        });
      SoundFXManager.GetInstance().PlayPopExit();
    }

    void OnApplicationFocus()
    {
      if (hackId != 0)
        return;

      if (hackId == 0) {
        hackId = 1;
      }

      // Adds 10 gems, plays the collect sound and closes the popup, so no second focus event can
      // reach this point on the same instance.
      StaticHelper.addUserProfileValue_Gem (REWARDAMOUNT);
      SoundFXManager.GetInstance().PlayCollectDiamond();
      Close ();
    }
  }
}
