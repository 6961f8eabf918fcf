/*
 * Plays the game's sound effects and background music from one scene object that other code
 * reaches through a static instance set in Awake. Start loads the effect and voice switches from
 * PlayerPrefs, where 0, the value GetInt returns for a key never saved, means on; the music
 * methods read their own key, where 1 means off. Most effect methods pass their clip to
 * PlaySoundIfAvailable, which takes the first idle source from a shared pool and drops the clip if
 * none is free. Coin pickups use their own pool. A few effects own a dedicated source and are
 * skipped while that source is busy.
 */
using UnityEngine;
using System;

public class SoundFXManager : MonoBehaviour
{
	/// <summary>
	/// Music key: 1 pauses the track, and any other value, including the 0 returned when it was
	/// never saved, plays it.
	/// </summary>
	public const string MUSIC_SWITCH_KEY = "MUSIC_SWITCH_KEY";
	
	/// <summary>
	/// Effect switch key: 0 means on, which is also what a never-saved key reads as.
	/// </summary>
	public const string SOUND_SWITCH_KEY 		= "SOUND_SWITCH_KEY";
	/// <summary>
	/// Voice switch key, same convention; SwitchOnOffVoice writes it as well as reading it.
	/// </summary>
	public const string VOICE_SWITCH_KEY       = "VOICE_SWITCH_KEY";
	public const string HIGH_QUAILTY_SWITCH_KEY = "HIGH_QUAILTY_SWITCH_KEY";

	/// <summary>
	/// Background track, played, paused or stopped by the music methods below.
	/// </summary>
	public AudioSource 	bgm_src;
	/// <summary>
	/// Shared pool: each pooled call takes the first source not playing, so the number of sources
	/// caps how many of these effects can overlap.
	/// </summary>
	public AudioSource[] audioSrc;
	/// <summary>
	/// Separate pool for coin pickups so they don't take sources from the shared pool.
	/// </summary>
	public AudioSource[] coinSrcs;
    /// <summary>
    /// Dedicated sources: each method that uses one returns early while that source is playing, so
    /// its effect never stacks.
    /// </summary>
    public AudioSource uniquePickCoinSrc;
    public AudioSource uniqueDoorSrc;
    public AudioSource uniqueDiamondPickupSrc;
    public AudioSource uniqueFriendSrc;
    public AudioSource uniqueCountCash;
    /// <summary>
    /// Indexed by star number minus one, so star 1 uses element 0.
    /// </summary>
    public AudioClip[] starAchievements;
    /// <summary>
    /// Holds its clip through the clip property rather than one-shots, so a new countdown replaces
    /// the current one.
    /// </summary>
    public AudioSource loopSoundSource;
    #region 引用的音频文件
    public AudioClip coinPick;
    public AudioClip menuClick;
    public AudioClip confirmClick;
    public AudioClip cancelClick;
    public AudioClip menuExitLoad;
	public AudioClip countingSound;
    public AudioClip collectDiamond;
    public AudioClip cashoutSound;
    public AudioClip pickItemResource;
    public AudioClip switchSideMenu;
    public AudioClip starCollect;
    public AudioClip carHorn;
    public AudioClip carComingSound;
    public AudioClip chipSound;
    public AudioClip popUpBright;
    public AudioClip popupExit;
    public AudioClip biz_Start;
    public AudioClip playerLevelUp;
    public AudioClip floorDoorBell;
    public AudioClip coinMachineStart;
    public AudioClip collectLiteCoin;
    public AudioClip finishFloor;
    public AudioClip startBuilding;
    public AudioClip buildingLevelUp;
    public AudioClip speechDialog;
    public AudioClip finishBuilding;
    public AudioClip completeAchievement;
    public AudioClip finishMileStone;
    public AudioClip fireworkFinsih;
    public AudioClip spendDiamondToPurchase;
    public AudioClip spendCoinToPurchase;
    public AudioClip pickUpCoinLite;
    public AudioClip pickFriendPts;
    public AudioClip countCashSound;
    public AudioClip playPopUpCute;
    public AudioClip drawCard_result_ding;
    public AudioClip boxPumpup;
    public AudioClip keyboardSound;
    public AudioClip noticeLitSound;
    public AudioClip businessNoticeSound;
    public AudioClip digitLongCounting;
    public AudioClip readyDing;
    public AudioClip drawCard_Bonus;
    public AudioClip drawCard_roll;
    public AudioClip successNotice;
    public AudioClip badNewsSuddenNotice;
    public AudioClip failInEventNotice;
    public AudioClip roomLevelupSound;
    public AudioClip cardFlipSound;
    public AudioClip smallClickSound;
    public AudioClip boomPutSound;

    public AudioClip eventQuestionCountDown;
    public AudioClip popStarEffect;
    #endregion

    /// <summary>
    /// Set by Awake; GetInstance returns null until an instance has woken, and the most recent
    /// Awake replaces it.
    /// </summary>
    static SoundFXManager sharedManager;

	/// <summary>
	/// Checked by every effect method; loaded in Start and updated by SwitchOnOffSound.
	/// </summary>
	public bool haveSound = true;
  
	public bool haveVoice = true;

	public int isHighQuality = 3;
       

    public static SoundFXManager GetInstance()
    {
        return sharedManager;
    }

    void Awake()
    {
        sharedManager = this;
    }

	void Start()
	{
        // A missing key reads as 0, so sound starts on when the switch was never saved.
        if ( PlayerPrefs.GetInt(SoundFXManager.SOUND_SWITCH_KEY) == 0 )
        {
            haveSound = true;
        }else
            haveSound = false;

		if ( PlayerPrefs.GetInt(SoundFXManager.VOICE_SWITCH_KEY) == 0 )
			haveVoice = true;
		else
			haveVoice = false;
	}

    /// <summary>
    /// A saved 1 pauses the track, and anything else plays it; PlayBGMMusicIfNeed applies the same
    /// rule.
    /// </summary>
    public void InitMusic()
    {
        if (PlayerPrefs.GetInt(SoundFXManager.MUSIC_SWITCH_KEY) == 1)
        {   
            bgm_src.Pause();
        }else
            bgm_src.Play();
    }

    #region 设置背景音乐的接口
    public void PlayCurrentBackground(int floorNum)
    {
    }
    #endregion

    #region 顾客触发
    public void PlayCollectLiteCoin()
    {
        // While the dedicated source is busy, further pickups are dropped rather than queued.
        if ( !haveSound || uniquePickCoinSrc.isPlaying)
        {
            return;
        }
        try
        {
            if (!uniquePickCoinSrc.isPlaying)
            {
                uniquePickCoinSrc.PlayOneShot(collectLiteCoin);
            }
        }catch(System.Exception ex)
        {
            // Playback errors are logged and not rethrown, so the caller carries on.
            Debug.LogError(ex.ToString());
            return;
        }
    }

    #endregion

    #region 电梯触发
    public void StopQuestionCounting()
    {
        // Stops the shared loop source without checking haveSound, so it also silences a countdown
        // started before sound was turned off.
        loopSoundSource.Stop();
    }

    /// <summary>
    /// Reuses the shared loop source, so this replaces whatever clip it held. The 2-second delay
    /// runs before playback. Nothing plays while sound effects are off.
    /// </summary>
    public void PlayQuestionCountDown()
    {
        if (!haveSound) return;
        loopSoundSource.clip = eventQuestionCountDown;
        loopSoundSource.PlayDelayed(2f);
    }
    #endregion

    #region 事件触发

    public void PlayFlipCard()
    {
        PlaySoundIfAvailable(cardFlipSound);
    }

    public void PlaySmallClick()
    {
        PlaySoundIfAvailable(smallClickSound);
    }

    public void PlayDrawCardRoll()
    {
        PlaySoundIfAvailable(drawCard_roll);
    }
    public void PlayDrawCardBonusSound()
    {
        PlaySoundIfAvailable(drawCard_Bonus);
    }

    public void PlayRoomLevelUp()
    {
        PlaySoundIfAvailable(roomLevelupSound);
    }

    public void PlayBoomPutSound()
    {
        PlaySoundIfAvailable(boomPutSound);
    }

    public void PlaySuccessEvent()
    {
        PlaySoundIfAvailable(successNotice);
    }
    public void PlayFailedEvent()
    {
        PlaySoundIfAvailable(failInEventNotice);
    }

    public void PlayBadNewsNotice()
    {
        PlaySoundIfAvailable(badNewsSuddenNotice);
    }

    public void PlayDigitLongCounting()
    {
        PlaySoundIfAvailable(digitLongCounting);
    }

    public void PlayPopStarEffect()
    {
        PlaySoundIfAvailable(popStarEffect);
    }

    public void PlayPopUpCute()
    {
        PlaySoundIfAvailable(playPopUpCute);
    }
    public void PlayDrawCardResultDing()
    {
        PlaySoundIfAvailable(drawCard_result_ding);
    }
    public void PlayChipSound()
    {
        PlaySoundIfAvailable(chipSound);
    }

    public void PlayBoxBumpUp()
    {
        PlaySoundIfAvailable(boxPumpup);
    }

    public void PlayNoticeLitSound()
    {
        PlaySoundIfAvailable(noticeLitSound);
    }

    public void PlayBusinessSound()
    {
        PlaySoundIfAvailable(businessNoticeSound);
    }

    /// <summary>
    /// Both clips ask the shared pool for a source; if only one is idle, the horn takes it and the
    /// second call finds none free.
    /// </summary>
    public void PlayCarHornAndCome()
    {
        PlaySoundIfAvailable(carHorn);
        PlaySoundIfAvailable(carComingSound);
    }

    public void PlayFireWorkFinish()
    {
        PlaySoundIfAvailable(fireworkFinsih);
    }

    public void PlayKeyboardSound()
    {
        PlaySoundIfAvailable(keyboardSound);
    }
    public void PlayerLevelUp()
    {
        PlaySoundIfAvailable(playerLevelUp);
    }

    public void CompleteAchievement()
    {
        PlaySoundIfAvailable(completeAchievement);
    }
    public void FinishMileStone()
    {
        PlaySoundIfAvailable(playerLevelUp);
    }
    public void FinishBuilding()
    {
        PlaySoundIfAvailable(playerLevelUp);
    }

    public void PlaySpendCoinToPurchase()
    {
        PlaySoundIfAvailable(spendCoinToPurchase);
    }
    public void PlaySpendDiamondToPurchase()
    {
        PlaySoundIfAvailable(spendDiamondToPurchase);
    }
    #endregion
    #region 计时相关
    public void PickUpCoinLite()
    {
        PlaySoundIfAvailable(pickUpCoinLite);
    }
    
    public void PlayReadyDing()
    {
        PlaySoundIfAvailable(readyDing);
    }
    #endregion
    #region 升级相关
    public void PlaySpeechDialog()
    {
        PlaySoundIfAvailable(speechDialog);
    }
    public void BuildingLevelUp()
    {
        PlaySoundIfAvailable(buildingLevelUp);
    }
    public void PlayStartConstruction()
    {
        PlaySoundIfAvailable(startBuilding);
    }
    #endregion

    #region 添加楼层相关
    public void PlayPopBright()
    {
        PlaySoundIfAvailable(popUpBright);
    }
    #endregion

    #region 楼层解锁相关
    public void PlayFinishFloor()
    {
        PlaySoundIfAvailable(finishFloor);
    }

    public void PlayPopExit()
    {
        PlaySoundIfAvailable(popupExit);
    }

    public void PlayCoinMachineStart()
    {
        PlaySoundIfAvailable(coinMachineStart);
    }

    public void PlayFloorDoorBell()
    {
		if(!haveSound || uniqueDoorSrc.isPlaying )
		{
			return;
		}
        // Random.Range(0, 100) gives 0–99, so at 55 the bell rings on 56–99, 44 times in 100.
        // After a ring the threshold is 65, leaving 34 in 100, so back-to-back rings are rarer.
        int pro = 55;
        if (hasPlayedDoorBefore)
        {
            pro = pro + 10;
        }
        
        if (UnityEngine.Random.Range(0, 100) > pro)
        {
            // Set before playing so the next call rolls against the higher threshold; a failed
            // roll clears it.
            hasPlayedDoorBefore = true;
            try
            {
                if (!uniqueDoorSrc.isPlaying)
                {
                    uniqueDoorSrc.PlayOneShot(floorDoorBell);
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex.ToString());
                return;
            }
        }else
        {
            hasPlayedDoorBefore = false;
        }
    }

    /// <summary>
    /// Whether the last roll rang the bell; only PlayFloorDoorBell reads or writes it.
    /// </summary>
    private bool hasPlayedDoorBefore = false;
    
    public void PlayBizStart()
    {
        PlaySoundIfAvailable(biz_Start);
    }

    public void PlayLevelUp()
    {
        PlaySoundIfAvailable(playerLevelUp);
    }

    public void PlayCollectStar()
    {
        PlaySoundIfAvailable(starCollect);
    }

    public void PlaySwitchSideMenu()
    {
        PlaySoundIfAvailable(switchSideMenu);
    }
    #endregion

    /// <summary>
    /// Plays only when asked to and the track is idle; in every other case, including isNeed false,
    /// it calls Stop.
    /// </summary>
    public void SwitchOnOffMusic(bool isNeed)
    {
        if (isNeed && !bgm_src.isPlaying)
        {
            bgm_src.Play();
        }else
        {
            bgm_src.Stop();
        }
    }
    #region 成就相关
    public void PlayStarAchievemnt(int starNo)
    {
        // starNo is 1-based; 0 or a number past the array length throws here, before the try
        // inside PlaySoundIfAvailable.
        PlaySoundIfAvailable(starAchievements[starNo - 1]);
    }
    #endregion

    #region 菜单类型

    public void PlaySwitchMenu()
    {
        // Uses menuClick, while PlayMenuClick below uses confirmClick.
        PlaySoundIfAvailable(this.menuClick);
    }

    public void PlayMenuClick()
    {
        PlaySoundIfAvailable(this.confirmClick);
    }

    public void PlayMenuExitLoad()
    {
        PlaySoundIfAvailable(this.menuExitLoad);
    }

    public void PlayCancelButton()
    {
        PlaySoundIfAvailable(this.cancelClick);
    }
    
    public void PlayCoinPick()
	{
        // Goes to the coin pool instead of the shared one.
        PlaySoundForCoin(this.coinPick);
	}

    public void PlayCountingSound()
    {
        PlaySoundIfAvailable(this.countingSound);
    }

    public void PlayCollectDiamond()
    {
		if(!haveSound || uniqueDiamondPickupSrc.isPlaying )
		{
			return;
		}
		try
		{
			if(!uniqueDiamondPickupSrc.isPlaying)
			{
				// Sets the clip and delays it instead of using PlayOneShot, so the pickup sound
				// starts half a second after the call.
				uniqueDiamondPickupSrc.clip = collectDiamond;
				uniqueDiamondPickupSrc.PlayDelayed(0.5f);
			}
		}catch(System.Exception ex)
		{
			Debug.LogError(ex.ToString());
			return;
		}
    }

    public void PlayCountCashSound()
    {
        if (!haveSound || uniqueCountCash.isPlaying)
        {
            return;
        }
        try
        {
            if (!uniqueCountCash.isPlaying)
            {
                uniqueCountCash.PlayOneShot(countCashSound);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.ToString());
            return;
        }
    }

    public void PlayPickUpFriendPts()
    {
        if (!haveSound || uniqueFriendSrc.isPlaying)
        {
            return;
        }
        try
        {
            if (!uniqueFriendSrc.isPlaying)
            {
                // The friend-points pickup plays chipSound on its own source, apart from the
                // shared pool.
                uniqueFriendSrc.PlayOneShot(chipSound);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.ToString());
            return;
        }
    }

    public void PlayCollectItemOrMenu()
    {
        PlaySoundIfAvailable(this.pickItemResource);
    }
    public void PlayCashout()
    {
        PlaySoundIfAvailable(cashoutSound);
    }

	private void PlayVoiceIfAvailable(AudioClip clip)
	{
		if(haveVoice ) 
        {
            PlaySoundIfAvailable(clip, 1f);
        }
	}

    private void PlaySoundIfAvailable(AudioClip clip)
    {
        PlaySoundIfAvailable(clip, 1f);
    }

    /// <summary>
    /// Walks audioSrc in order and plays on the first idle source. With three sources and two busy,
    /// the third plays the clip; with all three busy, nothing plays.
    /// </summary>
    private void PlaySoundIfAvailable(AudioClip clip, float volume)
    {
        try
        {
            // An unassigned clip field makes its method silent instead of failing.
            if (clip == null || !haveSound)
            {
                return;
            }

            foreach (AudioSource src in audioSrc)
            {
                if (!src.isPlaying)
                {
                    // Set on every use, because a pooled source keeps whatever volume it was last
                    // given.
                    src.volume = volume;
                    src.PlayOneShot(clip);

                    // Stops after one source so each call plays the clip once.
                    break;
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }

    /// <summary>
    /// Same first-idle rule over coinSrcs, leaving each source's volume as it is.
    /// </summary>
    private void PlaySoundForCoin(AudioClip clip)
    {
        try
        {
            if (clip == null  || !haveSound)
            {
                return;
            }

            foreach (AudioSource src in coinSrcs)
            {

                if (!src.isPlaying)
                {
                    src.PlayOneShot(clip);
                    
                    break;
                }
            }
        }catch(System.Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }
	#endregion

	public void PlayBGMMusicIfNeed()
	{
		if(PlayerPrefs.GetInt(SoundFXManager.MUSIC_SWITCH_KEY) == 1)
		{
			bgm_src.Pause();
		}else
			bgm_src.Play();
	}
	

	public void PlayWelcomeMusic()
	{
        
	}

	/// <summary>
	/// Follows the switch the settings menu has just saved, read as Start reads it: 0 is on. The
	/// voice switch below flips its saved value and follows it the same way.
	/// </summary>
	public void SwitchOnOffSound()
	{
		if(PlayerPrefs.GetInt(SoundFXManager.SOUND_SWITCH_KEY) == 0 )
		{
			haveSound = true;
		}
		else
		{
			haveSound = false;
		}
	}

	/// <summary>
	/// Flips the saved value and haveVoice together: a saved 0 becomes 1 and voice goes off, and
	/// anything else becomes 0 and voice comes on. A missing key reads as 0, so the first call
	/// turns voice off.
	/// </summary>
	public void SwitchOnOffVoice()
	{
		if(PlayerPrefs.GetInt(SoundFXManager.VOICE_SWITCH_KEY) == 0 )
		{
			PlayerPrefs.SetInt(SoundFXManager.VOICE_SWITCH_KEY,1);
			haveVoice = false;
		}
		else
		{
			PlayerPrefs.SetInt(SoundFXManager.VOICE_SWITCH_KEY,0);
			haveVoice = true;
		}
	}

	public void SwitchOnOffHighQuality()
	{
	}

}
