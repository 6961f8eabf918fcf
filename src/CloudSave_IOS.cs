/*
 * Saves and loads the serialized profile in iCloud under one fixed key. init subscribes to the
 * iCloud init and data events before starting iCloud. The init result gates uploads, and loads
 * arrive asynchronously in OnCloudDataReceivedAction, which hands a decoded profile to
 * CloudSaveManager.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

using DataObject;


public class CloudSave_IOS : MonoBehaviour {

  bool initSuccess = false;
  Texture2D imageRef = null;
  float v = 1.1f;
  string saveKey = "MyUserProfile_MegaTower";

  public void init(Texture2D img)
  {
    imageRef = img;
    iCloudManager.OnCloudInitAction += OnCloundInitAction;
    iCloudManager.OnCloudDataReceivedAction += OnCloudDataReceivedAction;

    ISN_Singleton<iCloudManager>.instance.init();
  }

  public bool UploadSaveToCloud()
  {
    // Until the init callback reports success, uploads are refused with a native popup.
    if (!initSuccess) {
      IOSNativePopUpManager.showMessage("iCloud", "Login iCloud failed.");
      return false;
    }
    byte[] b = StaticHelper.UserProfileToByteArray();
    ISN_Singleton<iCloudManager>.instance.setData(saveKey, b);
    return true;
  }

  public void LoadSavedGames () {
    ISN_Singleton<iCloudManager>.instance.requestDataForKey(saveKey);
  }

  void OnCloundInitAction(ISN_Result result) {

    initSuccess = result.IsSucceeded;
    Debug.Log ("iCloud initSuccess = " + result.IsSucceeded);
  }

  void OnCloudDataReceivedAction(iCloudData data) {
    // An empty result is ignored. A profile that fails to decode shows a message; otherwise the
    // replace, save and quit action is passed on rather than run here.
    if(data.IsEmpty) {

    } else {
       
       UserProfile loadedProfile = StaticHelper.ByteArrayToUserProfile(data.bytesValue);
       if (loadedProfile == null) {
         IOSNativePopUpManager.showMessage("Load Save", "Load save file.");
       } else {
         string s = "Name : "+ loadedProfile.getUserDisplayName();
         CloudSaveManager.GetInstance().GameDataLoaded(loadedProfile, ()=>{
           StaticHelper.UpdateUserProfile(loadedProfile);
           SaveDataManager.SaveGame_Now();
           Application.Quit();
         });
       }
    }
  }

  void OnCloundDataChangedAction() {
    Debug.Log ("save change");
  }

  void OnDestroy() {
    iCloudManager.OnCloudInitAction -= OnCloundInitAction;
    iCloudManager.OnCloudDataReceivedAction -= OnCloudDataReceivedAction;
  }
}
