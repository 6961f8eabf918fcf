/*
 * Runs a timed three-choice question popup. Setup stores the floor and event id and calls
 * dataInput, which picks a random question, fills the header and places the three answers in one
 * of six random orders. Opening plays an intro text tween, then Opening2, Animation1 and
 * Animation2 follow through tween callbacks, and the last of these starts countTime once a second.
 * PickChoice, called with 1 to 3 for a row or 4 when time runs out, checks the answer, requests
 * the result popup and calls Exit. Closings instead slides the panel away, notifies
 * QuestionManager and destroys the object.
 */
using UnityEngine;
using AssemblyCSharp;
using System;
using UnityEngine.UI;

public class PopSecretEventScript : MonoBehaviour 
{
	public ImageTextLinker2D ITL;
	public RectTransform Movable;

	public Image bonusIcon1;
	public Image bonusIcon2;
	public Image bonusIcon3;
	public GameObject extraIcon1;
	public GameObject extraIcon2;
	public GameObject extraIcon3;
	public SpriteChooser iconChooser;
	public Image Clock;

	public Image mainIcon;

	public RectTransform OpenText;
	public SpeechTyper CharSpeech;
	public RectTransform ChatBox;
	/// <summary>
	/// Choice rows: dataInput parks them at x=-1000 and Animation2 slides each one to x=0.
	/// </summary>
	public RectTransform[] Choice;
	/// <summary>
	/// Typers for the three choice rows, matched to Choice by index.
	/// </summary>
	public SpeechTyper[] Choice_ST;

	int floorNum;
	int eventId;
	/// <summary>
	/// Effect values of the answers in displayed order, permuted together with the texts by
	/// FillInDataBaseOnCase.
	/// </summary>
	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt chance1=0;
	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt chance2=0;
	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt chance3=0;
	/// <summary>
	/// Answer id of the current question, copied in FillInDataBaseOnCase.
	/// </summary>
	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt originalAns=0;
	DataObject.GameQuestion currentQuestion;
	/// <summary>
	/// Permutation number 0 to 5, picked in dataInput, that selects which answer goes to which row.
	/// </summary>
	int currentAnswerOrder;
	/// <summary>
	/// Localised text of the correct answer; PickChoice compares it, trimmed, against the picked
	/// row's text.
	/// </summary>
	string answerString=String.Empty;

	/// <summary>
	/// Seconds left, shown by countTime and reset to 60 in dataInput.
	/// </summary>
	int timeLimit;
	/// <summary>
	/// Set by PickChoice so later countTime ticks do nothing; the repeating invoke itself keeps
	/// running.
	/// </summary>
	bool isStopCountdown;

	void Awake()
	{
	}

	void Start()
	{
	}

	/// <summary>
	/// Must run before Opening, since the animations read currentQuestion and the texts filled
	/// here.
	/// </summary>
	public void Setup(int _floorNum,int _eventId)
	{
		floorNum=_floorNum;
		eventId=_eventId;
		dataInput();
	}

	public void Opening()
	{
		SoundFXManager.GetInstance().PlayNoticeLitSound();
		SoundFXManager.GetInstance().PlayQuestionCountDown();

		GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
		GetComponent<Canvas>().overrideSorting = true;
		LeanTween.alpha(mainIcon.GetComponent<RectTransform>(), 1f, 1.2f).setFrom(0f);
		// Movable starts collapsed so Opening2 can grow it to full size.
		Movable.localScale = new Vector3 (0, 0, 1);
		OpenText.anchoredPosition3D = Vector3.zero;
		ImageTextLinker2D _ITL = OpenText.GetComponent<ImageTextLinker2D> ();
		_ITL.AlphaSprite(0, 0);
		LeanTween.color(_ITL.RectItem[0], new Color(1,1,1,1), 0.5f);
		_ITL.RectItem[1].localScale = new Vector3(0,0,1);
		// The intro label grows from 0 to 1, waits 0.5 s, then grows from 1 to 4 while fading;
		// Opening2 starts only after that.
		LeanTween.scale(_ITL.RectItem[1],new Vector3(1,1,1),0.5f).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>
			{
				Text _t=_ITL.RectItem[1].GetComponent<Text>();
				LeanTween.scale(_ITL.RectItem[1],new Vector3(4,4,1),0.5f).setEase(LeanTweenType.easeInCubic).setDelay(0.5f).setOnComplete(()=>
					{
						// Moves the intro text off screen once its tween ends.
						OpenText.anchoredPosition3D = new Vector3(0,2000,0);
						Opening2();
					}).setOnUpdate((float _f)=>
						{
							// Alpha falls as scale rises: at scale 1 it is 1, at 2.5 it is 0.5, at
							// 4 it is 0.
							_t.color=new Color(1,0,0,1-((_ITL.RectItem[1].localScale.x-1)/3)); 
						});
			});

	}
	public void Opening2()
	{
		// Resets the root position before Movable scales in over 0.6 s.
		gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
		LeanTween.scale(Movable,new Vector3(1,1,1), 0.6f).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>
			{
				Animation1();
			});
	}
	public void Closings()
	{
		// Slides the panel up off screen. QuestionManager is told and its countdown restarted
		// before the object is destroyed.
		LeanTween.moveY(Movable,2000, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(()=>
			{
				currentQuestion=null;
				QuestionManager.GetInstance().SetOffEvent();

				QuestionManager.GetInstance().TriggerStartCountDown();
				Destroy(gameObject);

			});
	}

	/// <summary>
	/// Unlike Closings, this calls neither QuestionManager nor Destroy directly.
	/// </summary>
	public void Exit()
	{

		currentQuestion=null;
		PopUpBoxScript.KillPopSecretEvent();
	}

	public void dataInput() 
	{
		DataObject.UserProfile profile=StaticHelper.GetUserProfile();



		DataObject.UserShopRoom room = null;
		DataObject.UserEmployee employee=null;
		timeLimit = 60;
		// A floorNum of -1 means no floor. The employee is then taken from the database and room
		// stays null. Either way the question comes from category 1, the only one holding questions.
		if (floorNum != -1) {
			
			// The room is looked up by floor number and its employee under key 1.
			room=profile.getUserShopRoomMap()[floorNum];
			employee=room.getUserShopRoomEmployeeMap()[1];

			currentQuestion=QuestionDatabase.getInstance().GetRandomQuestion(1);
		
		} else {
		
			employee=EmployeeDatabase.getInstance().GetEmployeeMap()[1];

			currentQuestion=QuestionDatabase.getInstance().GetRandomQuestion(1);
		}

			// Employee ids are one-based, so id 1 picks sprite 0 of the standing-character list.
			ITL.ImageItem[1].GetComponent<Image>().sprite = SpriteChooserHelper.GetInstance().characterStandSC.item[(int)employee.getEmployeeID()-1];

		// Random.Range with ints excludes the maximum, so this yields 0 to 5, one value per
		// ordering in FillInDataBaseOnCase.
		currentAnswerOrder = UnityEngine.Random.Range(0, 6);

		// Text slots: 0 is the floor, 1 the room name (empty without a room), 2 the employee level
		// and name, and 3 is cleared; slots 4 to 10 are set elsewhere.
		ITL.PutText(0, floorNum.ToString() + "/F");
		ITL.PutText(1, room != null ? GameText.getInstance().GetRoomName((int)room.getUserShopRoomID()) : string.Empty);
		int langStartIndex=(int)currentQuestion.getQuestionTextId()*10;
		ITL.PutText(2, "Lv."+employee.getEmployeeLevel().ToString()+" "+GameText.getInstance().GetEmployeeName((int)employee.getEmployeeID()));
		ITL.PutText(3, string.Empty);

		FillInDataBaseOnCase(currentAnswerOrder);

		// Runs after FillInDataBaseOnCase, so all three extra icons end up hidden whatever that
		// method chose.
		extraIcon1.SetActive(false);
		extraIcon2.SetActive(false);
		extraIcon3.SetActive(false);

		// The chat box and choices start hidden or off screen so Animation1 and Animation2 can
		// bring them in.
		ChatBox.localScale=Vector3.zero;
		Choice[0].anchoredPosition3D=new Vector3(-1000, Choice[0].anchoredPosition3D.y, 0);
		Choice[1].anchoredPosition3D=new Vector3(-1000, Choice[1].anchoredPosition3D.y, 0);
		Choice[2].anchoredPosition3D=new Vector3(-1000, Choice[2].anchoredPosition3D.y, 0);
	}

	void Animation1()
	{
		// Grows the chat box after 0.1 s, then types the question text at 0.02 s per word and
		// calls Animation2 once typing completes.
		LeanTween.scale(ChatBox,Vector3.one,0.5f).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>
			{
				// Question text sits at index textId*10, with answers at +1, +2 and +3; a textId
				// of 7 puts the question at 70 and the answers at 71 to 73.
				int langStartIndex=(int)currentQuestion.getQuestionTextId()*10;
				CharSpeech.TypeSpeech_timePerWord(GameText.getInstance().langMap[langStartIndex], 0.02f,()=>
					{
						Animation2();
					});

				SoundFXManager.GetInstance().PlaySpeechDialog();
			}).setDelay(0.1f);
	}

	void Animation2()
	{
		int langStartIndex=(int)currentQuestion.getQuestionTextId()*10;
		// Each row's text is read before ClearText, and the saved string is what gets typed after
		// the slide.
		string _s1 = ITL.TextItems[4].GetComponent<Text>().text + string.Empty;
		Choice_ST[0].ClearText();
		LeanTween.moveX(Choice[0], 0, 0.5f).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>
			{
				Choice_ST[0].TypeSpeech(_s1, 0.5f);
				SoundFXManager.GetInstance().PlaySpeechDialog();
			});

		string _s2 =ITL.TextItems[6].GetComponent<Text>().text + string.Empty;
		Choice_ST[1].ClearText();
		// Rows slide in staggered at 0, 0.4 and 0.9 s.
		LeanTween.moveX(Choice[1], 0, 0.5f).setEase(LeanTweenType.easeOutCubic).setDelay(0.4f).setOnComplete(()=>
			{
				Choice_ST[1].TypeSpeech(_s2, 0.5f);
				SoundFXManager.GetInstance().PlaySpeechDialog();
			});

		string _s3 = ITL.TextItems[8].GetComponent<Text>().text + string.Empty;
		Choice_ST[2].ClearText();
		LeanTween.moveX(Choice[2], 0, 0.5f).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>
			{
				SoundFXManager.GetInstance().PlaySpeechDialog();
				Choice_ST[2].TypeSpeech(_s3, 0.5f);

				// Cancelling first keeps repeated calls from running two countdowns at once.
				if(IsInvoking("countTime"))
				{
					CancelInvoke("countTime");
				}
				InvokeRepeating("countTime",0f,1f);
			}).setDelay(0.9f);
	}

	void countTime()
	{

		if(isStopCountdown)
		{
			return;
		}
		// With timeLimit starting at 60, ticks show 60s down to 0s. On the next tick timeLimit is
		// -1, so the time-up choice fires about 61 s after the last row arrives, and -1s is still
		// drawn on that tick.
		if (timeLimit < 0) {
			isStopCountdown=true;

			PickChoice(4);
		}
		timeInput();
		timeLimit--;
	}

	void timeInput()
	{
		ITL.PutText(10, timeLimit.ToString() + "s");
		// Drains the clock fill from 1 to 0 in 0.99 s, just inside each one-second tick.
		LeanTween.value(gameObject,secondFill,1,0,0.99f);
	}

	void secondFill(float _f)
	{
		ITL.Fillamount (2,_f);
	}

	/// <summary>
	/// An id of 1 to 3 is the picked row and 4 means time ran out. Any other id stops the countdown
	/// and its sound but shows no result.
	/// </summary>
	public void PickChoice(int id) 
	{
		isStopCountdown=true;
		string toCharSpeech_word = string.Empty;

		// The employee is read again from the room map under key 1 for the result popup.
		DataObject.UserShopRoom room = StaticHelper.GetUserProfile().getUserShopRoomMap()[floorNum];
		DataObject.UserEmployee employee=room.getUserShopRoomEmployeeMap()[1];

		int expGain=0;int expMax=100;
		// Integer ranges exclude the maximum: cash is 1 to 3 and experience is 50 to 99.
		int cashGain = UnityEngine.Random.Range(1, 4);
		expGain=UnityEngine.Random.Range(50, 100);
		expMax=100;
		SoundFXManager.GetInstance().StopQuestionCounting ();

		// Draws 11, 12 or 13 and turns 12 into 11, so 11 comes up two times in three and 13 once.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt question = UnityEngine.Random.Range(11, 14);
		if ((int)question==12) {
			
			question = 11;
		}
		CodeStage.AntiCheat.ObscuredTypes.ObscuredBool isCorrect = false;

		switch (id) 
		{
		case 1:

			// A row is correct only when its trimmed text equals the trimmed answer string; rows
			// 1, 2 and 3 read slots 4, 6 and 8.
			if (answerString.Trim() == ITL.TextItems[4].GetComponent<Text>().text.Trim()) 
			{
				isCorrect = true;
			}
			toCharSpeech_word = ITL.TextItems [5].GetComponent<Text>().text;

			PopUpBoxScript.CallPopEventResult(isCorrect,employee.getEmployeeID(),expGain,expMax, question, false, floorNum);
			Exit();

			break;
		case 2:
			if (answerString.Trim() == ITL.TextItems[6].GetComponent<Text>().text.Trim()) {
				isCorrect = true;
			}
			toCharSpeech_word = ITL.TextItems [5].GetComponent<Text>().text;
			PopUpBoxScript.CallPopEventResult(isCorrect,employee.getEmployeeID(),expGain,expMax, question, false, floorNum);
			Exit();
			break;
		case 3:
			if (answerString.Trim() == ITL.TextItems[8].GetComponent<Text>().text.Trim()) {
				isCorrect = true;
			}
			toCharSpeech_word = ITL.TextItems [5].GetComponent<Text>().text;
			PopUpBoxScript.CallPopEventResult(isCorrect,employee.getEmployeeID(),expGain,expMax, question, false, floorNum);
			Exit();
			break;
		case 4://Time up

			toCharSpeech_word = ITL.TextItems [5].GetComponent<Text>().text;
			// A time-up reports false and passes true for the flag after the question id.
			PopUpBoxScript.CallPopEventResult(false,employee.getEmployeeID(),expGain,expMax, question, true, floorNum);
			Exit();
			break;

		}

		// Icons fly from the picked row's bonus icon, after Exit has already been called.
		if (id == 1) {

			IconEmitter.GetInstance().Edmit_FdPoint_2D(bonusIcon1.rectTransform, 5f, 1, 0.4f, 1f);

		}
		if (id == 2) {
			IconEmitter.GetInstance().Edmit_FdPoint_2D(bonusIcon2.rectTransform, 5f, 1, 0.4f, 1f);
		}
		if (id == 3) {
			IconEmitter.GetInstance().Edmit_FdPoint_2D(bonusIcon3.rectTransform, 5f, 1, 0.4f, 1f);
		}

	}

	/// <summary>
	/// Places the question's three answers into rows 1 to 3 by caseNo, and each case is a different
	/// ordering of answers 1, 2 and 3: 0 is 1-2-3, 1 is 2-1-3, 2 is 1-3-2, 3 is 2-3-1, 4 is 3-1-2
	/// and 5 is 3-2-1. Each row's text goes to slot 4, 6 or 8 and its cost or bonus label to the
	/// slot after, and the chance fields follow the same order.
	/// </summary>
	void FillInDataBaseOnCase(int caseNo)
	{
		int langStartIndex=(int)currentQuestion.getQuestionTextId()*10;
		// All icons start shown, and each is hidden only when its answer has neither a cost nor a
		// bonus above 0.
		extraIcon1.SetActive(true);
		extraIcon2.SetActive(true);
		extraIcon3.SetActive(true);

		originalAns = currentQuestion.getAnswerId();
		// answerId is an offset from the question's text index, so answerId 2 with a textId of 7
		// reads langMap[72].
		answerString = GameText.getInstance ().langMap [langStartIndex + currentQuestion.getAnswerId()];
		switch (caseNo) {
		case 0:
			chance1 = currentQuestion.getEffect1();
			chance2 = currentQuestion.getEffect2();
			chance3 = currentQuestion.getEffect3();

			ITL.PutText(4, GameText.getInstance().langMap[langStartIndex+1]);
			// Cost wins over bonus: with both above 0, only the cost is shown, as a minus label
			// with icon 1; a bonus alone gets icon 0.
			if(currentQuestion.getCost1()>0)
			{
				bonusIcon1.sprite=iconChooser.item[1];
				ITL.PutText(5, "-"+currentQuestion.getCost1());
			}
			else if(currentQuestion.getBonus1()>0)
			{
				bonusIcon1.sprite=iconChooser.item[0];
				ITL.PutText(5, (int)currentQuestion.getBonus1());
			}
			else
			{
				extraIcon1.SetActive(false);
			}

			ITL.PutText(6, GameText.getInstance().langMap[langStartIndex+2]);
			if(currentQuestion.getCost2()>0)
			{
				bonusIcon2.sprite=iconChooser.item[1];
				ITL.PutText(7, "-"+currentQuestion.getCost2());
			}
			else if(currentQuestion.getBonus2()>0)
			{
				bonusIcon2.sprite=iconChooser.item[0];
				ITL.PutText(7, (int)currentQuestion.getBonus2());
			}
			else
			{
				extraIcon2.SetActive(false);
			}

			ITL.PutText(8, GameText.getInstance().langMap[langStartIndex+3]);
			if(currentQuestion.getCost3()>0)
			{
				bonusIcon3.sprite=iconChooser.item[1];
				ITL.PutText(9, "-"+currentQuestion.getCost3());
			}
			else if(currentQuestion.getBonus3()>0)
			{
				bonusIcon3.sprite=iconChooser.item[0];
				ITL.PutText(9, "+"+currentQuestion.getBonus3());
			}
			else
			{
				extraIcon3.SetActive(false);
			}
			break;
		// Swaps answers 1 and 2 between the first two rows.
		case 1:
			chance1 = currentQuestion.getEffect2();
			chance2 = currentQuestion.getEffect1();
			chance3 = currentQuestion.getEffect3();
			ITL.PutText(4, GameText.getInstance().langMap[langStartIndex + 2]);

			if(currentQuestion.getCost2()>0)
			{
				bonusIcon1.sprite=iconChooser.item[1];
				ITL.PutText(5, "-"+currentQuestion.getCost2());
			}
			else if(currentQuestion.getBonus2()>0)
			{
				bonusIcon1.sprite=iconChooser.item[0];
				ITL.PutText(5, (int)currentQuestion.getBonus2());
			}
			else
			{
				extraIcon1.SetActive(false);
			}

			ITL.PutText(6, GameText.getInstance().langMap[langStartIndex + 1]);
			if(currentQuestion.getCost1()>0)
			{
				bonusIcon2.sprite=iconChooser.item[1];
				ITL.PutText(7, "-"+currentQuestion.getCost1());
			}
			else if(currentQuestion.getBonus1()>0)
			{
				bonusIcon2.sprite=iconChooser.item[0];
				ITL.PutText(7, (int)currentQuestion.getBonus1());
			}
			else
			{
				extraIcon2.SetActive(false);
			}


			ITL.PutText(8, GameText.getInstance().langMap[langStartIndex + 3]);
			if(currentQuestion.getCost3()>0)
			{
				bonusIcon3.sprite=iconChooser.item[1];
				ITL.PutText(9, "-"+currentQuestion.getCost3());
			}
			else if(currentQuestion.getBonus3()>0)
			{
				bonusIcon3.sprite=iconChooser.item[0];
				ITL.PutText(9, (int)currentQuestion.getBonus3());
			}
			else
			{
				extraIcon3.SetActive(false);
			}
			break;
		case 2:
			chance1 = currentQuestion.getEffect1();
			chance2 = currentQuestion.getEffect3();
			chance3 = currentQuestion.getEffect2();
			ITL.PutText(4, GameText.getInstance().langMap[langStartIndex + 1]);

			if(currentQuestion.getCost1()>0)
			{
				bonusIcon1.sprite=iconChooser.item[1];
				ITL.PutText(5, "-"+currentQuestion.getCost1());
			}
			else if(currentQuestion.getBonus1()>0)
			{
				bonusIcon1.sprite=iconChooser.item[0];
				ITL.PutText(5, "+"+currentQuestion.getBonus1());
			}
			else
			{
				extraIcon1.SetActive(false);
			}

			ITL.PutText(6, GameText.getInstance().langMap[langStartIndex + 3]);
			if(currentQuestion.getCost3()>0)
			{
				bonusIcon2.sprite=iconChooser.item[1];
				ITL.PutText(7, "-"+currentQuestion.getCost3());
			}
			else if(currentQuestion.getBonus3()>0)
			{
				bonusIcon2.sprite=iconChooser.item[0];
				ITL.PutText(7, "+"+currentQuestion.getBonus3());
			}
			else
			{
				extraIcon2.SetActive(false);
			}




			ITL.PutText(8, GameText.getInstance().langMap[langStartIndex + 2]);
			if(currentQuestion.getCost2()>0)
			{
				bonusIcon3.sprite=iconChooser.item[1];
				ITL.PutText(9, "-"+currentQuestion.getCost2());
			}
			else if(currentQuestion.getBonus2()>0)
			{
				bonusIcon3.sprite=iconChooser.item[0];
				ITL.PutText(9, "+"+currentQuestion.getBonus2());
			}
			else
			{
				extraIcon3.SetActive(false);
			}
			break;
		case 3:
			chance1 = currentQuestion.getEffect2();
			chance2 = currentQuestion.getEffect3();
			chance3 = currentQuestion.getEffect1();
			ITL.PutText(4, GameText.getInstance().langMap[langStartIndex + 2]);

			if(currentQuestion.getCost2()>0)
			{
				bonusIcon1.sprite=iconChooser.item[1];
				ITL.PutText(5, "-"+currentQuestion.getCost2());
			}
			else if(currentQuestion.getBonus2()>0)
			{
				bonusIcon1.sprite=iconChooser.item[0];
				ITL.PutText(5, "+"+currentQuestion.getBonus2());
			}
			else
			{
				extraIcon1.SetActive(false);
			}

			ITL.PutText(6, GameText.getInstance().langMap[langStartIndex + 3]);
			if(currentQuestion.getCost3()>0)
			{
				bonusIcon2.sprite=iconChooser.item[1];
				ITL.PutText(7, "-"+currentQuestion.getCost3());
			}
			else if(currentQuestion.getBonus3()>0)
			{
				bonusIcon2.sprite=iconChooser.item[0];
				ITL.PutText(7, "+"+currentQuestion.getBonus3());
			}
			else
			{
				extraIcon2.SetActive(false);
			}

			ITL.PutText(8, GameText.getInstance().langMap[langStartIndex+1]);
			if(currentQuestion.getCost1()>0)
			{
				bonusIcon3.sprite=iconChooser.item[1];
				ITL.PutText(9, "-"+currentQuestion.getCost1());
			}
			else if(currentQuestion.getBonus1()>0)
			{
				bonusIcon3.sprite=iconChooser.item[0];
				ITL.PutText(9, "+"+currentQuestion.getBonus1());
			}
			else
			{
				extraIcon3.SetActive(false);
			}
			break;
		case 4:
			chance1 = currentQuestion.getEffect3();
			chance2 = currentQuestion.getEffect1();
			chance3 = currentQuestion.getEffect2();
			ITL.PutText(4, GameText.getInstance().langMap[langStartIndex + 3]);

			if(currentQuestion.getCost3()>0)
			{
				bonusIcon1.sprite=iconChooser.item[1];
				ITL.PutText(5, "-"+currentQuestion.getCost3());
			}
			else if(currentQuestion.getBonus3()>0)
			{
				bonusIcon1.sprite=iconChooser.item[0];
				ITL.PutText(5, "+"+currentQuestion.getBonus3());
			}
			else
			{
				extraIcon1.SetActive(false);
			}

			ITL.PutText(6, GameText.getInstance().langMap[langStartIndex + 1]);
			if(currentQuestion.getCost1()>0)
			{
				bonusIcon2.sprite=iconChooser.item[1];
				ITL.PutText(7, "-"+currentQuestion.getCost1());
			}
			else if(currentQuestion.getBonus1()>0)
			{
				bonusIcon2.sprite=iconChooser.item[0];
				ITL.PutText(7, "+"+currentQuestion.getBonus1());
			}
			else
			{
				extraIcon2.SetActive(false);
			}

			ITL.PutText(8, GameText.getInstance().langMap[langStartIndex + 2]);
			if(currentQuestion.getCost2()>0)
			{
				bonusIcon3.sprite=iconChooser.item[1];
				ITL.PutText(9, "-"+currentQuestion.getCost2());
			}
			else if(currentQuestion.getBonus2()>0)
			{
				bonusIcon3.sprite=iconChooser.item[0];
				ITL.PutText(9, "+"+currentQuestion.getBonus2());
			}
			else
			{
				extraIcon3.SetActive(false);
			}
			break;

		case 5:
			chance1 = currentQuestion.getEffect3();
			chance2 = currentQuestion.getEffect2();
			chance3 = currentQuestion.getEffect1();

			ITL.PutText(4, GameText.getInstance().langMap[langStartIndex + 3]);

			if(currentQuestion.getCost3()>0)
			{
				bonusIcon1.sprite=iconChooser.item[1];
				ITL.PutText(5, "-"+currentQuestion.getCost3());
			}
			else if(currentQuestion.getBonus3()>0)
			{
				bonusIcon1.sprite=iconChooser.item[0];
				ITL.PutText(5, "+"+currentQuestion.getBonus3());
			}
			else
			{
				extraIcon1.SetActive(false);
			}

			ITL.PutText(6, GameText.getInstance().langMap[langStartIndex + 2]);
			if(currentQuestion.getCost2()>0)
			{
				bonusIcon2.sprite=iconChooser.item[1];
				ITL.PutText(7, "-"+currentQuestion.getCost2());
			}
			else if(currentQuestion.getBonus2()>0)
			{
				bonusIcon2.sprite=iconChooser.item[0];
				ITL.PutText(7, "+"+currentQuestion.getBonus2());
			}
			else
			{
				extraIcon2.SetActive(false);
			}

			ITL.PutText(8, GameText.getInstance().langMap[langStartIndex + 1]);
			if(currentQuestion.getCost1()>0)
			{
				bonusIcon3.sprite=iconChooser.item[1];
				ITL.PutText(9, "-"+currentQuestion.getCost1());
			}
			else if(currentQuestion.getBonus1()>0)
			{
				bonusIcon3.sprite=iconChooser.item[0];
				ITL.PutText(9, "+"+currentQuestion.getBonus1());
			}
			else
			{
				extraIcon3.SetActive(false);
			}
			break;
		}

	}
}
