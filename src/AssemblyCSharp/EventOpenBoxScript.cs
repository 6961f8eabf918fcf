/*
 * Runs a pick-one-of-three box mini-game, plus separate good-news and bad-news panels, and drives
 * every transition with LeanTween tweens and delayed calls. OnClickBox opens the panel, and
 * ShowAllCards then deals cards from cardPool behind three closed boxes. OnClickItemBox reveals
 * the chosen card and stores its luckyId, after which AcceptIt, or a paid retry with gems or a
 * reward video, applies or rerolls the outcome. The flags isOpenend, isAvailableForPick and
 * isAvailableForConfirm gate these steps. The round's amounts are computed when the cards are
 * dealt and zeroed again by RemoveFromScene, which tears the panel down after a short delay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
public class EventOpenBoxScript : MonoBehaviour  {

	public GameObject movable;
	public GameObject mainBG;
	public GameObject boxLayer;

	public GameObject movable2;
	public Text badNewExplain;
	public Image badNews_corePoster;
	public SpeechTyper badNews_Details;

	public RectTransform skipButtom;
	public RectTransform acceptBadButton;
	public RectTransform movieSkipButton;


	public GameObject movable3; 
	public Text goodNewExplain;
	public Image goodNews_corePoster;
	public SpeechTyper goodNews_Details;

	public RectTransform doubleButton;
	public RectTransform acceptGoodButton;
	public RectTransform doubleMovieButton;


	public Sprite closeBoxSprite;
	public Sprite openBoxSprite;
	public GameObject[] cardPool;
	public Image background;

	public GameObject getCardPE;

	public Image[] coreBox;
	public Image[] clickBoxArrow;
	public GameObject acceptItButton;
	public GameObject avoidByGemButton;
	public GameObject avoidByMovieButton;

	public Text cashAmountLabel;
	public Text chipToWinLabel;
	/// <summary>
	/// Set by OnClickBox and cleared by AcceptIt or the delayed teardown in RemoveFromScene. While
	/// it is true, further box taps are ignored and RemoveFromScene goes on to tear the panel down.
	/// </summary>
	private ObscuredBool isOpenend = false;


	public ParticleSystem openBoxParticle;

	private RectTransform card1;
	private RectTransform card2;
	private RectTransform card3;

	public SpeechTyper titleText;
	public Text resultText;

	public Text buttonText;
	public Text retryButtonText1;
	public Text retryButtonText2;


	public Text cashToLose;
	public Text chipToLost;
	 

	/// <summary>
	/// Holds 1 to 4 while a good-news panel is up and 0 once it has been applied. AcceptGoodNews
	/// and DoubleGoodNews treat 0 as already done.
	/// </summary>
	private  ObscuredInt goodCaseNumber = 0;
	/// <summary>
	/// Floor picked in ShowGoodNews, from 1 up to the office level, and used only by case 4.
	/// </summary>
	private ObscuredInt goodNews_RandomFloorNum = 0;

	/// <summary>
	/// luckyId of the revealed card, dispatched in AcceptIt as 1 to GainCash, 2 to GainFriendPts, 3
	/// to BadCash and 4 to BadFriendPts.
	/// </summary>
	private ObscuredInt pickedLuckyId = 0;

	/// <summary>
	/// Amounts are set in ShowAllCards. Each payout method zeroes the amount it uses, and
	/// RemoveFromScene zeroes all four.
	/// </summary>
	private ObscuredDouble cashToAdd = 0;
	private ObscuredDouble cashToLoseValue = 0;  
	private ObscuredDouble chipToLoseValue = 0;
	private ObscuredDouble chipToWinValue = 0; 



	private ObscuredInt currentBox = 0;

	/// <summary>
	/// Picking is open from ShowAllCards until a box is tapped. Confirming is open from that tap
	/// until AcceptIt runs or a retry starts.
	/// </summary>
	private ObscuredBool isAvailableForPick = false;
	private ObscuredBool isAvailableForConfirm = false;
	private static EventOpenBoxScript instance;

	public static EventOpenBoxScript GetInstance(){ return instance; }

	/// <summary>
	/// The small scale is for the cards that were not picked; the larger one is for the picked card
	/// and the good-news buttons.
	/// </summary>
	private Vector3 defaultScale_small= new Vector3(1.3f,1.3f,1.3f);
	private Vector3 defaultScale= new Vector3(1.6f,1.6f,1.6f);

	/// <summary>
	/// Layout heights: boxes rest at BoxPut_Y and cards start at Card_Start_Y. The picked card
	/// rises to PickCard_Y_1 and settles at PickCard_Y_2, while the other cards sit at Non_Pick_Y.
	/// </summary>
	private float BoxPut_Y = 190f;
	private float Card_Start_Y = 200f;
	private float PickCard_Y_1 = 200f;
	private float PickCard_Y_2 = -100f;

	private float Non_Pick_Y = 220f;
   

	void Awake()
	{
		// The last Awake wins, and GetInstance returns null until some instance has run Awake.
		instance = this;
	}

	/// <summary>
	/// Returns false and changes nothing if a round is already open, though the click sound plays
	/// either way. Otherwise the background fades to 0.6 alpha while mainBG slides up from y -2000.
	/// The cards are dealt only when that slide completes.
	/// </summary>
	public bool OnClickBox() { 
		SoundFXManager.GetInstance ().PlayPopUpCute ();
		if (isOpenend) { return false; }

		 
		isOpenend = true;

		movable.SetActive (true);
		background.color =new Color (0, 0, 0, 0);
		background.gameObject.SetActive (true);
		LeanTween.alpha (background.rectTransform, 0.6f, 0.6f);

		 
		LeanTween.move (mainBG.GetComponent<RectTransform> (), new Vector3 (-9, -300, 0f), 0.7f).setFrom (new Vector3 (0, -2000, 0)).setOnComplete (()=>{
			ShowAllCards(false);
		});
		 
		return true;
	}
	/// <summary>
	/// Deals a round: it hides all four pool cards at zero scale, closes and resets the three
	/// boxes, and picks the pool card behind each box. It then drops the boxes in from above and
	/// computes the round's amounts. RetryForReal calls it with true, which limits the deal to
	/// cardPool[0] and [1].
	/// </summary>
	private void ShowAllCards(bool isRetry){
		LeanTween.move (boxLayer.GetComponent<RectTransform> (), new Vector3 (0, 0, 0), 0.4f).setFrom (new Vector3 (0, 2000, 0));

		cardPool [0].transform.localScale = Vector3.zero;
		cardPool [1].transform.localScale = Vector3.zero;
		cardPool [2].transform.localScale = Vector3.zero;
		cardPool [3].transform.localScale = Vector3.zero;

		coreBox [0].sprite = closeBoxSprite;
		coreBox [1].sprite = closeBoxSprite;
		coreBox [2].sprite = closeBoxSprite;



		coreBox [0].transform.localScale = Vector3.one;
		coreBox [1].transform.localScale = Vector3.one;
		coreBox [2].transform.localScale = Vector3.one;

		// Random.Range with int arguments excludes the upper bound, so randomNumber runs from 0 to
		// 999.
		int randomNumber = UnityEngine.Random.Range(0,1000);

		int randommixer = 7;

		// For a retry, a multiple of 6 gives pool cards 0,1,0, an odd number gives 1,0,1, and any
		// other even number falls through to 1,0,0. For example, 12 gives 0,1,0, 7 gives 1,0,1 and
		// 8 gives 1,0,0. In these layouts one card object fills two slots.
		if (isRetry) {
			if (randomNumber % 6 == 0) {
				card1  = cardPool [0].GetComponent<RectTransform>();
				card2 = cardPool [1].GetComponent<RectTransform>();
				card3 = cardPool [0].GetComponent<RectTransform>();
			}

			else if (randomNumber % 2 == 1) {
				card1  = cardPool [1].GetComponent<RectTransform>();
				card2 = cardPool [0].GetComponent<RectTransform> ();
				card3 = cardPool [1].GetComponent<RectTransform> ();
			}
			else  if (randomNumber % 2 == 2) {
				card1  = cardPool [0].GetComponent<RectTransform>();
				card2 = cardPool [1].GetComponent<RectTransform> ();
				card3 = cardPool [1].GetComponent<RectTransform> ();
			}
			else if (randomNumber % 2 == 3) {
				card1  = cardPool [1].GetComponent<RectTransform>();
				card2 = cardPool [1].GetComponent<RectTransform>();
				card3 = cardPool [0].GetComponent<RectTransform>();
			}
			else if (randomNumber % 2 == 4) {
				card1  = cardPool [0].GetComponent<RectTransform>();
				card2 = cardPool [0].GetComponent<RectTransform> ();
				card3 = cardPool [1].GetComponent<RectTransform> ();
			}
			else {
				card1  = cardPool [1].GetComponent<RectTransform>();
				card2 = cardPool [0].GetComponent<RectTransform>();
				card3 = cardPool [0].GetComponent<RectTransform>();
			}
		
		} else{
			// The remainder mod 7 selects one of seven layouts, and the final else takes remainder
			// 6. Each layout uses three different pool cards; for example, 10 % 7 = 3 gives pool
			// cards 3,1,0.
			if (randomNumber % randommixer == 0) {
				card1  = cardPool [0].GetComponent<RectTransform>();
				card2 = cardPool [1].GetComponent<RectTransform>();
				card3 = cardPool [2].GetComponent<RectTransform>();
			}

			else if (randomNumber % randommixer == 1) {
				card1  = cardPool [1].GetComponent<RectTransform>();
				card2 = cardPool [0].GetComponent<RectTransform> ();
				card3 = cardPool [2].GetComponent<RectTransform> ();
			}
			else  if (randomNumber % randommixer == 2) {
				card1  = cardPool [1].GetComponent<RectTransform>();
				card2 = cardPool [2].GetComponent<RectTransform> ();
				card3 = cardPool [0].GetComponent<RectTransform> ();
			}
			else if (randomNumber % randommixer == 3) {
				card1  = cardPool [3].GetComponent<RectTransform>();
				card2 = cardPool [1].GetComponent<RectTransform>();
				card3 = cardPool [0].GetComponent<RectTransform>();
			}
			else if (randomNumber % randommixer == 4) {
				card1  = cardPool [2].GetComponent<RectTransform>();
				card2 = cardPool [1].GetComponent<RectTransform> ();
				card3 = cardPool [0].GetComponent<RectTransform> ();
			}
			else if (randomNumber % randommixer == 5) {
				card1  = cardPool [0].GetComponent<RectTransform>();
				card2 = cardPool [3].GetComponent<RectTransform>();
				card3 = cardPool [1].GetComponent<RectTransform>();
			}
			else {
				card1  = cardPool [0].GetComponent<RectTransform>();
				card2 = cardPool [1].GetComponent<RectTransform>();
				card3 = cardPool [3].GetComponent<RectTransform>();
			}
		}
	    

		// Boxes start 2000 units up and slide to x -555, 0 and 555, the same columns the cards use
		// in OnClickItemBox.
		coreBox [0].rectTransform.anchoredPosition3D = new Vector3 (-201.9f, 2000f, 0f);
		coreBox [1].rectTransform.anchoredPosition3D = new Vector3 (0f, 2000f, 0f);
		coreBox [2].rectTransform.anchoredPosition3D = new Vector3 (201.9f, 2000f, 0f);
		LeanTween.move (coreBox [0].rectTransform, new Vector3 (-555f, BoxPut_Y, 0f), 0.3f);
		LeanTween.move (coreBox [1].rectTransform, new Vector3 (0f, BoxPut_Y, 0f), 0.3f);
		LeanTween.move (coreBox [2].rectTransform, new Vector3 (555f, BoxPut_Y, 0f), 0.3f);

		SoundFXManager.GetInstance ().PlayBoxBumpUp ();


		titleText.TypeSpeech (GameText.getInstance().langMap [4007],0.5f,null);
		SoundFXManager.GetInstance ().PlaySpeechDialog ();

		clickBoxArrow [0].gameObject.SetActive(true);
		clickBoxArrow [1].gameObject.SetActive(true);
		clickBoxArrow [2].gameObject.SetActive(true);

		resultText.gameObject.SetActive(true);
		resultText.text =  GameText.getInstance().langMap [4100];

		isAvailableForPick = true;
          
		// Amounts scale with office level: at level 5, cash won is 5*28 = 140 and chips lost are
		// 5*10 = 50. Chips won are always 20, and cash lost is 20% of current coins, e.g. 200 of
		// 1000. These values only fill the labels here and are applied later by the accept or
		// retry methods.
		ObscuredInt officeLv= StaticHelper.GetUserProfile().getUserOfficeLv();
		cashToAdd = Mathf.RoundToInt( (int)officeLv*28 );
		chipToWinValue = 20;
		cashToLoseValue = StaticHelper.GetUserProfile().getUserCoins()*0.2;
		chipToLoseValue = ((int)officeLv * 10);

		cashAmountLabel.text = FormatUtils.FormatDPS (cashToAdd);
		chipToWinLabel.text = FormatUtils.FormatDPS (chipToWinValue);
		 
		cashToLose.text = "-"+FormatUtils.FormatDPS (cashToLoseValue);
		chipToLost.text = "-"+FormatUtils.FormatDPS (chipToLoseValue);
	}

	/// <summary>
	/// Locks picking, opens confirmation and animates the card behind the tapped box out. The
	/// outcome and the result buttons are set up in nested callbacks that finish about a second
	/// later.
	/// </summary>
	public void OnClickItemBox(int boxNumber) {
		if (!isAvailableForPick) {return;}

		isAvailableForPick = false;
		isAvailableForConfirm = true;

		currentBox = boxNumber;

		coreBox [boxNumber].sprite = openBoxSprite;

		this.openBoxParticle.transform.localPosition = coreBox [boxNumber].rectTransform.anchoredPosition3D;
		openBoxParticle.Play ();

		SoundFXManager.GetInstance ().PlayDrawCardResultDing ();

		// All three cards are placed in their columns but stay at the zero scale set by
		// ShowAllCards.
		card1.anchoredPosition3D = new Vector3 ( -555f, (float)Card_Start_Y, 1f);
		card2.anchoredPosition3D = new Vector3 ( 0f, (float)Card_Start_Y, 1f);
		card3.anchoredPosition3D = new Vector3 ( 555f, (float)Card_Start_Y, 1f);
		clickBoxArrow [0].gameObject.SetActive(false);
		clickBoxArrow [1].gameObject.SetActive(false);
		clickBoxArrow [2].gameObject.SetActive(false);

		RectTransform target = null;
		if (boxNumber == 0) {
			target = card1; 
		} else if (boxNumber == 1) {
			target = card2; 
		} else {
			target = card3; 
		}
		// Placing the target again covers retry layouts where one card object fills two slots.
		// Without it, the later slot assignment above would leave the picked card in the wrong
		// column.
		target.anchoredPosition3D = new Vector3 (boxNumber == 0 ? -555f : (boxNumber == 1 ? 0f : 555f), (float)Card_Start_Y, 1f);


		LeanTween.scale (target, Vector3.one, 0.5f);

		// The card grows from zero to full size while rising, then moves to the centre and grows
		// to defaultScale.
		LeanTween.move (target, new Vector3(target.anchoredPosition3D.x, (float)PickCard_Y_1 ,0f), 0.5f).setOnComplete (()=>{

			LeanTween.move (target, new Vector3(0f, (float)PickCard_Y_2 ,0f), 0.5f);
			LeanTween.scale (target, defaultScale, 0.5f);

			// Each other box is opened and dimmed to half alpha, and its card is shown small. The
			// card != target check skips a slot that holds the picked card's own object, so the
			// picked card is not pulled back to the top row.
			if (boxNumber != 0 && card1 != target) {
				coreBox [0].sprite = openBoxSprite;
				coreBox [0].color = new Color (1, 1, 1, 0.5f);
				LeanTween.move (card1, new Vector3(-555f, (float)Non_Pick_Y ,0f), 0.5f);
				LeanTween.scale (card1, defaultScale_small, 0.5f);
			}
			if (boxNumber != 1 && card2 != target) {
				coreBox [1].sprite = openBoxSprite;
				coreBox [1].color = new Color (1, 1, 1, 0.5f);
				LeanTween.move (card2, new Vector3(0f, (float)Non_Pick_Y ,0f), 0.5f);
				LeanTween.scale (card2, defaultScale_small, 0.5f);
			}
			if (boxNumber != 2 && card3 != target) {
				coreBox [2].sprite = openBoxSprite;
				coreBox [2].color = new Color (1, 1, 1, 0.5f);
				LeanTween.move (card3, new Vector3(555f, (float)Non_Pick_Y ,0f), 0.5f);
				LeanTween.scale (card3, defaultScale_small, 0.5f);
			}


			// Once the reveal has settled, the luckyId is read from the picked card and the accept
			// and retry buttons punch in.
			LeanTween.delayedCall(0.5f,()=>{
				ObscuredInt thisLuckyId = target.GetComponent<LuckyBoxResult> ().luckyId;

        pickedLuckyId = thisLuckyId;

        this.avoidByGemButton.gameObject.SetActive(true);
        this.avoidByMovieButton.gameObject.SetActive(true);

        this.avoidByGemButton.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        this.avoidByMovieButton.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        this.acceptItButton.transform.localScale = new Vector3(1.2f,1.2f,1.2f);


        LeanTween.scale(avoidByMovieButton.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.punch);
        LeanTween.scale(avoidByGemButton.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.punch);

        // getCardPE is hidden for id 4 and shown for every other id.
        if ((int)thisLuckyId == 4) {
					  getCardPE.gameObject.SetActive(false);
				} else {
				   
					getCardPE.gameObject.SetActive(true);

				}
				       

        acceptItButton.gameObject.SetActive(true);
        LeanTween.scale(acceptItButton.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.punch);


				// Text keys are offset by the id: id 3 reads result key 4103 and button key 4203.
				// Ids 1 and 2 take retry text 4014, and every other id takes 4006.
				resultText.text = GameText.getInstance ().GetColorizeString (4100 + (int)thisLuckyId);
				buttonText.text = GameText.getInstance ().langMap[4200 + (int)thisLuckyId];
                if ((int)thisLuckyId == 1 || (int)thisLuckyId == 2){
                    retryButtonText1.text = GameText.getInstance().langMap[4014];
                    retryButtonText2.text = GameText.getInstance().langMap[4014];
                } else {
                    retryButtonText1.text = GameText.getInstance().langMap[4006];
                    retryButtonText2.text = GameText.getInstance().langMap[4006]; 
                }


				resultText.gameObject.SetActive(true);
				LeanTween.alphaText (resultText.GetComponent<RectTransform>(), 1, 0.5f).setFrom (0f);
            
			});
		});
	}

	/// <summary>
	/// Applies the picked outcome once per round. The outcome method runs before isOpenend is
	/// cleared, so the RemoveFromScene call inside it still passes its open check and schedules the
	/// teardown.
	/// </summary>
	public void AcceptIt(){
		if (!isAvailableForConfirm) {return;}
		isAvailableForConfirm = false;
		if (pickedLuckyId == 3) {
			BadCash ();
			SoundFXManager.GetInstance ().PlayMenuClick ();
		} else if (pickedLuckyId == 4) {
			BadFriendPts ();
		} else if (pickedLuckyId == 1) {
			GainCash ();
			SoundFXManager.GetInstance ().PlayMenuClick ();
		} else if (pickedLuckyId == 2) {
			GainFriendPts ();
		}

		// Cards and the box layer slide off the top while the delayed teardown is pending.
		LeanTween.move (card1, new Vector3 (-555,2000, 0f), 0.4f);
		LeanTween.move (card2, new Vector3 (0,2000, 0f), 0.4f);
		LeanTween.move (card3, new Vector3 (-555,2000, 0f), 0.4f);
		LeanTween.move (boxLayer.GetComponent<RectTransform> (),new Vector3 (0f, 2000, 0), 0.4f);

		isOpenend = false;
	 
	}

	/// <summary>
	/// Goes through RemoveFromScene, so when no round is open it only zeroes the amounts.
	/// </summary>
	public void ForceRemove(){
		RemoveFromScene ();
	}

	/// <summary>
	/// A retry costs 5 gems. With fewer gems it opens the diamond purchase route and leaves
	/// confirmation open, so accepting or retrying is still possible.
	/// </summary>
	public void RetryByDiamond(){
		if (!isAvailableForConfirm) {return;}

		DataObject.UserProfile userData = StaticHelper.GetUserProfile ();
		ObscuredDouble gems = userData.getUserDiamond ();

		if (gems >= 5) {
			isAvailableForConfirm = false;
			StaticHelper.addUserProfileValue_Gem (-5);
			SoundFXManager.GetInstance ().PlaySpendDiamondToPurchase ();
			RetryForReal (1);
		} else {
			PopUpBoxScript.CallAnyToDiamond ();
		}
		SoundFXManager.GetInstance ().PlayMenuClick ();
	}
		
	/// <summary>
	/// Confirmation closes before the ad is shown, and RetryForReal(2) is passed as the ad's
	/// callback. If no ad is ready, confirmation stays open and one of two messages is shown,
	/// chosen by network reachability.
	/// </summary>
	public void RetryByMovie() {
		if (!isAvailableForConfirm) {return;}

		if (AdsManager.GetInstance ().isAdsReady ()) {
			isAvailableForConfirm = false;
			AdsManager.GetInstance ().ShowAds_Reward_Video(() => {
				RetryForReal(2);
				SoundFXManager.GetInstance().PlayMenuClick();
			});
		} else {
			SoundFXManager.GetInstance ().PlayPopUpCute ();
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				StaticHelper.ShowPopUpMessage (GameText.getInstance().langMap[100306]);
			} else {
				StaticHelper.ShowPopUpMessage (GameText.getInstance().langMap[100178]);
			}
		}
	}
		




	/// <summary>
	/// Hides the result buttons, the card effect and the result text, and restores the box colours
	/// dimmed in OnClickItemBox. Both a redeal and every teardown use it.
	/// </summary>
	public void ResetResultButton(){
		acceptItButton.gameObject.SetActive(false);
        avoidByMovieButton.gameObject.SetActive(false);
        avoidByGemButton.gameObject.SetActive(false);

        coreBox [0].color = Color.white;
        coreBox [1].color = Color.white;
        coreBox [2].color = Color.white;

		getCardPE.gameObject.SetActive(false);
		resultText.text = string.Empty;
		resultText.gameObject.SetActive(false);

		SoundFXManager.GetInstance ().PlayMenuClick ();

	}

	public void HidePickBox(){
		LeanTween.move (mainBG.GetComponent<RectTransform> (), new Vector3(-9,2000, 0), 0.7f); 
	}

	/// <summary>
	/// The background is deactivated only after the fade completes, so it stays visible while it
	/// fades.
	/// </summary>
	public void HideBackground(){
		LeanTween.alpha (background.rectTransform, 0, 0.6f).setOnComplete (()=>{
			background.gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Amounts are zeroed even when no round is open, in which case nothing else happens. For an
	/// open round, after 0.6 s it resets the buttons, hides the panel and background, resumes the
	/// cover icons, clears isOpenend and resets the ChanceBoxScripts counter.
	/// </summary>
	public void RemoveFromScene(){
		

		chipToLoseValue = 0;
		chipToWinValue = 0;
		cashToAdd = 0;
		cashToLoseValue = 0;

		if (!isOpenend) { return; }
		LeanTween.delayedCall (0.6f, () => {

			ResetResultButton ();
			HidePickBox ();
			HideBackground ();

			SmallUIScript.GetInstance().ResumeAllCoverIcon();

			LeanTween.move (card1, new Vector3 (-555,2000, 0f), 0.4f);
			LeanTween.move (card2, new Vector3 (0,2000, 0f), 0.4f);
			LeanTween.move (card3, new Vector3 (-555,2000, 0f), 0.4f);
			LeanTween.move (boxLayer.GetComponent<RectTransform> (),new Vector3 (0f, 2000, 0), 0.4f);
			isOpenend = false;

			ChanceBoxScripts.GetInstance().ResetCounter();
		}); 
	}

	/// <summary>
	/// gemOrMovie 1 places the particles and emission at the gem button; any other value uses the
	/// movie button. Gains pay 2.5 times the round amount and close the round, so 140 cash becomes
	/// 350. Losses are redealt through ShowAllCards(true) instead of being paid.
	/// </summary>
	public void RetryForReal(int gemOrMovie){

		GameObject focusButton = null;

		if (gemOrMovie == 1) {
			focusButton = this.avoidByGemButton;
		} else {
			focusButton = this.avoidByMovieButton;
		}
		if (pickedLuckyId == 1) {
			SoundFXManager.GetInstance ().PlayCoinPick ();
			openBoxParticle.transform.localPosition = focusButton.GetComponent<RectTransform> ().anchoredPosition3D; 
			openBoxParticle.Play ();
			IconEmitter.GetInstance ().Edmit_Coin_2D (
				focusButton.GetComponent<RectTransform> (), cashToAdd*2.5, 5, 0.4f, 1f
			);
			cashToAdd = 0;
			RemoveFromScene ();
		} else if (pickedLuckyId == 2) {
			SoundFXManager.GetInstance().PlayPickUpFriendPts();
			openBoxParticle.transform.localPosition = focusButton.GetComponent<RectTransform> ().anchoredPosition3D; 
			openBoxParticle.Play ();
			IconEmitter.GetInstance().Edmit_FdPoint_2D(
				focusButton.GetComponent<RectTransform>(), chipToWinValue*2.5, 5, 0.4f, 1f
			);
			RemoveFromScene();
		} else if (pickedLuckyId == 3) {
			openBoxParticle.transform.localPosition = focusButton.GetComponent<RectTransform> ().anchoredPosition3D; 
			openBoxParticle.Play ();
			ResetResultButton ();
			ShowAllCards (true);
		} else {
			openBoxParticle.transform.localPosition = focusButton.GetComponent<RectTransform> ().anchoredPosition3D; 
			openBoxParticle.Play ();
			ResetResultButton ();
			ShowAllCards (true);
		}

	}

	 
	/// <summary>
	/// Emits the round's chips from the accept button, then clears that amount and tears the panel
	/// down.
	/// </summary>
	public void GainFriendPts() {
		openBoxParticle.transform.localPosition = acceptItButton.GetComponent<RectTransform>().anchoredPosition3D;
		IconEmitter.GetInstance().Edmit_FdPoint_2D(
			acceptItButton.GetComponent<RectTransform>(), chipToWinValue, 5, 0.4f, 1f
		);
		chipToWinValue = 0;
		RemoveFromScene();
		SoundFXManager.GetInstance().PlayChipSound();
		
	}
	public void GainCash() {
		SoundFXManager.GetInstance ().PlayCoinPick ();
		openBoxParticle.transform.localPosition = acceptItButton.GetComponent<RectTransform> ().anchoredPosition3D; 
		IconEmitter.GetInstance().Edmit_Coin_2D(
			acceptItButton.gameObject, cashToAdd, 5, 0.4f, 1f
		);
		cashToAdd = 0;
		cashToLoseValue = 0;

		RemoveFromScene ();
	}

	/// <summary>
	/// The amount is negated through Math.Abs, so the emission always subtracts whatever sign was
	/// stored.
	/// </summary>
	public void BadCash() {
		SoundFXManager.GetInstance ().PlayCoinPick ();
		openBoxParticle.transform.localPosition = acceptItButton.GetComponent<RectTransform> ().anchoredPosition3D; 
		IconEmitter.GetInstance().Edmit_Coin_2D(
			acceptItButton, -Math.Abs(cashToLoseValue), 5, 0.4f, 1f
		);
		cashToAdd = 0;
		cashToLoseValue = 0;
		RemoveFromScene ();

	}
	public void BadFriendPts() {
		SoundFXManager.GetInstance().PlayPickUpFriendPts();
		openBoxParticle.transform.localPosition = acceptItButton.GetComponent<RectTransform>().anchoredPosition3D;
		IconEmitter.GetInstance().Edmit_FdPoint_2D(
			acceptItButton.GetComponent<RectTransform>(), -Math.Abs(chipToLoseValue), 5, 0.4f, 1f
		);
		chipToLoseValue = 0;
		RemoveFromScene();
		SoundFXManager.GetInstance().PlayChipSound();

	}

	/// <summary>
	/// Swaps the pick panel for the bad-news panel, which scales in from zero. Its heading and
	/// details start typing at 0.6 s, and its three buttons, held at zero scale, pop in to 0.8
	/// about 0.6 s after that.
	/// </summary>
	public void ShowBadNews () {
		ResetResultButton ();
		HidePickBox ();
		 

		 
		movable2.SetActive(true);
		SoundFXManager.GetInstance ().PlayFailedEvent();

		LeanTween.scale (movable2.GetComponent<RectTransform> (), Vector3.one, 0.7f).setFrom (Vector3.zero);
		movable2.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;

		badNewExplain.text = string.Empty;

		skipButtom.localScale = Vector3.zero;
		acceptBadButton.localScale = Vector3.zero;
		movieSkipButton.localScale = Vector3.zero;
		  

		LeanTween.delayedCall (0.6f, () => {
			badNewExplain.GetComponent<SpeechTyper>().TypeSpeech(GameText.getInstance().langMap[4010],1f,null);
			LeanTween.alpha(this.badNews_corePoster.rectTransform,1,1f).setFrom(0);
			badNews_Details.TypeSpeech(GameText.getInstance().langMap[5101],2f,null);
			SoundFXManager.GetInstance ().PlaySpeechDialog ();
			LeanTween.delayedCall (0.6f, () => {
				Vector3 buttonSize = new Vector3 (0.8f,0.8f,0.8f);
				LeanTween.scale (skipButtom, buttonSize, 0.7f).setEase (LeanTweenType.easeInElastic);
				LeanTween.scale (acceptBadButton, buttonSize, 0.7f).setEase (LeanTweenType.easeInElastic);
				LeanTween.scale (movieSkipButton, buttonSize, 0.7f).setEase (LeanTweenType.easeInElastic);
			});
		});
	}

	/// <summary>
	/// Skipping costs 1 gem; with fewer it opens the diamond purchase route.
	/// </summary>
	public void ClickSkipBadNewsByGems () {
		DataObject.UserProfile userData = StaticHelper.GetUserProfile ();
		ObscuredDouble gems = userData.getUserDiamond ();

		if (gems >= 1) {
			StaticHelper.addUserProfileValue_Gem (-1);
			SoundFXManager.GetInstance ().PlaySpendDiamondToPurchase ();
			SkipBadEffect ();
		} else {
			PopUpBoxScript.CallAnyToDiamond ();
		}
	}

	/// <summary>
	/// Follows the same ad and reachability-message flow as RetryByMovie, with SkipBadEffect as the
	/// ad callback.
	/// </summary>
	public void ClickSkipMovieBadNews() {
		if (AdsManager.GetInstance ().isAdsReady ()) {
			AdsManager.GetInstance ().ShowAds_Reward_Video(() => {
				SkipBadEffect ();
			});
		} else if (Application.internetReachability != NetworkReachability.NotReachable) {
			StaticHelper.ShowPopUpMessage (GameText.getInstance().langMap[100306]);
		} else {
			StaticHelper.ShowPopUpMessage (GameText.getInstance().langMap[100178]);
		}
	}


	private void SkipBadEffect() {
	}


	public void AcceptBadNews() {
	}

	/// <summary>
	/// Random.Range(1, 5) gives cases 1 to 4, and the floor runs from 1 to the office level, e.g.
	/// 1, 2 or 3 at level 3. That floor indexes the user's shop room map to fetch the room name.
	/// </summary>
	public void ShowGoodNews () {
		ResetResultButton ();
		HidePickBox ();

		movable3.SetActive(true);

		SoundFXManager.GetInstance ().PlayLevelUp();

		LeanTween.scale (movable3.GetComponent<RectTransform> (), Vector3.one, 0.7f).setFrom (Vector3.zero);
		movable3.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;
		goodNewExplain.text = string.Empty;

		doubleButton.localScale = Vector3.zero;
		acceptGoodButton.localScale = Vector3.zero;
		doubleMovieButton.localScale = Vector3.zero;

		goodCaseNumber = UnityEngine.Random.Range (1, 5);
		goodNews_RandomFloorNum = UnityEngine.Random.Range (1, (int)StaticHelper.GetUserProfile().getUserOfficeLv()+1);

		string luckRoomName = GameText.getInstance().GetRoomName(StaticHelper.GetUserProfile().getUserShopRoomMap()[goodNews_RandomFloorNum].getUserShopRoomID());
		LeanTween.delayedCall (0.6f, () => {
			goodNewExplain.GetComponent<SpeechTyper>().TypeSpeech(GameText.getInstance().langMap[4012],1f,null);
			LeanTween.alpha(this.goodNews_corePoster.rectTransform,1,1f).setFrom(0);
			SoundFXManager.GetInstance ().PlaySpeechDialog ();
			 
			// Only case 4 replaces the <FLOOR> placeholder with the room name. Cases 1 to 3 share
			// poster GoodEvent_1, and case 4 uses GoodEvent_2.
			if (goodCaseNumber == 4) {
				goodNews_Details.TypeSpeech (GameText.getInstance ().langMap [6100 + goodCaseNumber].Replace("<FLOOR>",luckRoomName), 2f, null);
			} else {
				goodNews_Details.TypeSpeech (GameText.getInstance ().langMap [6100 + goodCaseNumber], 2f, null);
			}
			if (goodCaseNumber == 1 || goodCaseNumber == 2 || goodCaseNumber == 3) {
				goodNews_corePoster.sprite = Resources.Load<Sprite> ("Events/GoodEvent_1");
			} else{
				goodNews_corePoster.sprite = Resources.Load<Sprite> ("Events/GoodEvent_2");
			}

			// The buttons pop in to defaultScale 0.6 s after the text starts typing.
			LeanTween.delayedCall (0.6f, () => {
				Vector3 buttonSize = defaultScale;
				LeanTween.scale (doubleButton, buttonSize, 0.7f).setEase (LeanTweenType.easeInElastic);
				LeanTween.scale (acceptGoodButton, buttonSize, 0.7f).setEase (LeanTweenType.easeInElastic);
				LeanTween.scale (doubleMovieButton, buttonSize, 0.7f).setEase (LeanTweenType.easeInElastic);
			});
		});

	}

	/// <summary>
	/// Doubling costs 1 gem. Once the good news has been applied, further taps do nothing.
	/// </summary>
	public void DoubleGoodNews () {
		if (goodCaseNumber == 0) { return; }
		DataObject.UserProfile userData = StaticHelper.GetUserProfile ();
		ObscuredDouble gems = userData.getUserDiamond ();

		if (gems >= 1) {
			StaticHelper.addUserProfileValue_Gem (-1);
			SoundFXManager.GetInstance ().PlaySpendDiamondToPurchase ();
			AcceptGoodNews (true);
		} else {
			PopUpBoxScript.CallAnyToDiamond ();
		}
	}

	/// <summary>
	/// Doubles through the reward-ad callback instead of gems, and shows the same not-ready
	/// messages as RetryByMovie.
	/// </summary>
	public void DoubleGoodNewsByMovie() {
		if (AdsManager.GetInstance ().isAdsReady ()) {
			AdsManager.GetInstance ().ShowAds_Reward_Video(() => {
				AcceptGoodNews (true);
			});
		} else if (Application.internetReachability != NetworkReachability.NotReachable) {
			StaticHelper.ShowPopUpMessage (GameText.getInstance().langMap[100306]);
		} else {
			StaticHelper.ShowPopUpMessage (GameText.getInstance().langMap[100178]);
		}
	}

	public void AcceptGoodNews () {
		AcceptGoodNews (false);
	}

	/// <summary>
	/// Cases 1 to 3 trigger a timed effect of 50 for 5*60 (300), or 100 for 10*60 (600) when
	/// doubled. Case 4 completes stock on the chosen floor either way. Once goodCaseNumber is
	/// cleared, later calls match no branch and return before closing the panel again.
	/// </summary>
	public void AcceptGoodNews (bool isDouble) {

		if (goodCaseNumber == 1) {
			if (isDouble) {
				SpecialEventEffectManager.TriggerCustomerPopularityChange (100, 10*60, -1);
			} else {
				SpecialEventEffectManager.TriggerCustomerPopularityChange (50, 5*60, -1);
			}
		} else if (goodCaseNumber == 2) {
			if (isDouble) {
				SpecialEventEffectManager.TriggerSellingPriceChange (100, 10*60, -1);
			} else {
				SpecialEventEffectManager.TriggerSellingPriceChange (50, 5*60, -1);
			}
		} else if (goodCaseNumber == 3) {
			if (isDouble) {
				SpecialEventEffectManager.TriggerCustomerSpeed (100, 10 * 60, -1);
			} else {
				SpecialEventEffectManager.TriggerCustomerSpeed (50, 5 * 60, -1);
			}
		} else if (goodCaseNumber == 4) {
			if (isDouble) {
				SpecialEventEffectManager.TriggerAllStockCompleteImmediate (goodNews_RandomFloorNum);
			} else {
				SpecialEventEffectManager.TriggerAllStockCompleteImmediate (goodNews_RandomFloorNum);
			}
		}
		if (goodCaseNumber == 0) { return; }
		goodCaseNumber = 0;
		LeanTween.scale (movable3.GetComponent<RectTransform> (), Vector3.zero, 0.3f).setOnComplete (() => {
			movable3.SetActive(false);
		});
	}
}
}
