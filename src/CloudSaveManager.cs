/*
 * Routes cloud save requests to the Android or iOS backend according to Application.platform, and
 * owns the loading text that both backends show and hide. The instance registers itself in Awake,
 * and the backends reach it through GetInstance, so it must exist before they run. Start
 * initializes only the backend for the current platform, and on other platforms no backend is
 * called.
 */
using System;
using DataObject;
using UnityEngine;
using UnityEngine.UI;

public class CloudSaveManager : MonoBehaviour
{
  public CloudSave_An save_AN;
  public CloudSave_IOS save_IOS;
  public CloudSaveResumeDataBox ResumeBox;
  public GameObject ChooseBox;
  public GameObject loadingText;
  public GameObject SperBack;
  private bool isOpened = false;

  public static CloudSaveManager instance = null;

  public static CloudSaveManager GetInstance()
  {
    return instance;
  }

  void Awake()
  {
    instance = this;
  }

  void Start()
  {
    if (Application.platform == RuntimePlatform.Android)
    {
      save_AN.init(null);
    }
    else if (Application.platform == RuntimePlatform.IPhonePlayer)
    {
      save_IOS.init(null);
    }
    loadingText.SetActive(false);
  }

  /// <summary>
  /// Toggles between ShowUp and FadeOutBoard using isOpened. On iOS, opening only sets the flag.
  /// </summary>
  public void CallSave()
  {
    if (isOpened == false)
    {
      ShowUp();
    }
    else
    {
      FadeOutBoard();
    }
  }

  private void ShowUp()
  {
    if (Application.platform == RuntimePlatform.Android)
    {
      save_AN.RequestConnect();
    }
    else if (Application.platform == RuntimePlatform.IPhonePlayer)
    {
    }

    isOpened = true;
  }

  public void UploadSaveToCloud()
  {
    // The last-upload time is stamped on the profile before either backend serializes it.
    StaticHelper.GetUserProfile().setUserLastUpdateCloudTime(StaticHelper.getTimeNowInJavaLong());
    
    if (Application.platform == RuntimePlatform.Android)
    {
      save_AN.UploadSaveToCloud();
    }
    else if (Application.platform == RuntimePlatform.IPhonePlayer)
    {
      // The iOS backend returns false when iCloud has not initialized, so the success popup
      // appears only after setData was issued.
      if(save_IOS.UploadSaveToCloud()==true){
        StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100133]);
      }
    }
  }

  public void LoadSaveFromCloud()
  {
    if (Application.platform == RuntimePlatform.Android)
    {
      save_AN.LoadSavedGames();
    }
    else if (Application.platform == RuntimePlatform.IPhonePlayer)
    {
      save_IOS.LoadSavedGames();

    }
  }

  public void GameDataLoaded(UserProfile up, System.Action ok_action)
  {
  }

  public void CloseLoading()
  {
    loadingText.gameObject.SetActive(false);
  }

  public void FadeOutBoard()
  {
    isOpened = false;
  }
}
