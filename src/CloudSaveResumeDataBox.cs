/*
 * Fills a confirmation panel with a profile's name, gems, coins, office level and last
 * cloud-upload time, and keeps a callback. On OK it runs that callback before sliding the panel
 * away.
 */
using System;
using DataObject;
using UnityEngine;
using UnityEngine.UI;

public class CloudSaveResumeDataBox : MonoBehaviour
{
  public Text usernameText;
  public Text userGemsText;
  public Text userMoneyText;
  public Text userFloortext;
  public Text userLastUpdateText;
  public Image userHeadImg;
  private Action Action_OK;

  public void Setup(UserProfile _up, Action okAction)
  {
    usernameText.text = _up.getUserDisplayName();
    userGemsText.text = GameText.getInstance().langMap[100130] + " : " + _up.getUserDiamond();
    userMoneyText.text = GameText.getInstance().langMap[100131] + " : " + _up.getUserCoins();
    userFloortext.text = GameText.getInstance().langMap[100132] + " : " + _up.getUserOfficeLv();

    userLastUpdateText.text = StaticHelper.getTimeFromJavaLong(_up.getUserLastUpdateCloudTime()).ToString();
    Action_OK = okAction;
  }

  /// <summary>
  /// Setup must run first, since Action_OK is only assigned there.
  /// </summary>
  public void PressOK()
  {
    Action_OK.Invoke();
    ClosePage();
  }

  public void PressCancel()
  {
    ClosePage();
  }

  public void ClosePage()
  {
    // The panel is only moved 3000 units down over 0.6 seconds, not deactivated.
    LeanTween.moveLocalY(gameObject, -3000f, 0.6f).setEase(LeanTweenType.easeInQuad);
  }
}
