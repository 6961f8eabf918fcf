/*
 * Shows rewarded video ads, trying the Unity Ads rewarded zone first and falling back to AdColony
 * when that zone is not ready. Start stores the instance returned by GetInstance and configures
 * AdColony with its finish handler. ShowAds_Reward_Video keeps the caller's callback. When a Unity
 * ad finishes, or AdColony reports a shown video, both handlers add to the same three user setting
 * values and invoke that callback. isShowingAds is set when an ad starts and cleared by those
 * handlers.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;


public class AdsManager : MonoBehaviour
{
	private string Ads_Zone = "rewardedVideo";
    
    private DateTime lastRewardAdTime;

	private string gameID = string.Empty;

	private bool isReady = true;
	private bool isShowingAds;
    
    private int minimumMinute = 1;

    private System.Action callback;
    /// <summary>
    /// Assigned in Start, so GetInstance returns null until this component has started.
    /// </summary>
    private static AdsManager instance;

    private bool inited = false;


	void Awake ()
	{
    }

	void Start ()
	{
        
        lastRewardAdTime = DateTime.UtcNow;

        
		    isReady = false;

            instance = this;
    
          SetupColony();

        
    }
    public void SetupColony()
    {
        AdColony.Configure("version:1.1.0,store:google", "YOUR_ADCOLONY_APP_ID", new string[] { "YOUR_ADCOLONY_ZONE_ID" });
        AdColony.OnVideoFinished += new AdColony.VideoFinishedDelegate(FinishByColony);
    }

    public static AdsManager GetInstance()
    {
        return instance;
    }


    /// <summary>
    /// Asks Unity Ads only, with no AdColony fallback, unlike isAdsReady.
    /// </summary>
    public bool isAdsReady_Hero()
    {

        isReady = Advertisement.IsReady(Ads_Zone);
        return isReady;
    }


    public bool isAdsReady()
    {
		
			isReady = true;

        isReady = Advertisement.IsReady(Ads_Zone);
        Debug.Log("isReady : " + isReady);

        // isReady keeps only the Unity Ads answer, while the value returned may come from
        // AdColony.
        if(!isReady)
        {
            return AdColony.IsVideoAvailable("YOUR_ADCOLONY_ZONE_ID");
        }
        
        return isReady;
    } 

	public bool ShowAds_Reward_Video (Action _cb)
	{
		bool result = Advertisement.IsReady (Ads_Zone);
		if (result){
            ShowOptions options = new ShowOptions();
            options.resultCallback = AdsCallBackHandler ;
            callback = _cb;
            Advertisement.Show (Ads_Zone,options);
			// The last-ad time is refreshed only on the Unity Ads path, not the AdColony one.
			lastRewardAdTime = DateTime.UtcNow;
			isShowingAds = true;
            
        }  else if (AdColony.IsVideoAvailable("YOUR_ADCOLONY_ZONE_ID"))
        {

            callback = _cb;
            isShowingAds = true;
            result = true;
            AdColony.ShowVideoAd("YOUR_ADCOLONY_ZONE_ID");

        }else{
			result = false;
			Debug.LogError (" Ad isReady : " + result);
		}

        // Runs on every call, whichever ad network was used and even when no ad was shown.
        Network.TestConnection();
        Debug.Log(AdColony.IsVideoAvailable("YOUR_ADCOLONY_ZONE_ID"));


        return result;
	}

    public void FinishByColony(bool isShown)
    {
        // isShowingAds stays set if AdColony reports the video as not shown.
        if (isShown)
        {
            StaticHelper.addUserSettingMapValue(801, 1);
            StaticHelper.addUserSettingMapValue(1505, 1);
            StaticHelper.addUserSettingMapValue(1407, 1);
            callback.Invoke();
            isShowingAds = false;
        }

    }


    public bool IsShowingAds ()
	{
		return isShowingAds;
	}
	

	private void AdsCallBackHandler (ShowResult result)
	{
        switch (result) {
		case ShowResult.Finished:
            StaticHelper.addUserSettingMapValue(801, 1);
            StaticHelper.addUserSettingMapValue(1505, 1);
            StaticHelper.addUserSettingMapValue(1407, 1);
            callback.Invoke();
			break;
		case ShowResult.Skipped:
				// Reward only when the video is entirely viewed
				break;
		case ShowResult.Failed:
				// The ad failed to load, no reward
				break;
		}

		
		// Cleared for every result, including Skipped and Failed, although only Finished grants
		// the reward.
		isShowingAds = false;
	}

	/// <summary>
	/// Freezes game time by setting timeScale to 0, checks once per frame while a Unity ad is
	/// showing, then restores the saved scale.
	/// </summary>
	IEnumerator WaitForAd ()
	{
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		yield return null;
		
		while (Advertisement.isShowing)
        {
			yield return null;
        }
		
		Time.timeScale = currentTimeScale;
	}
}
