/*
 * Runs a business-offer popup for one shop floor. Setup rolls one of three offer kinds and calls
 * dataInput, which computes the cost, bonus and success chance and writes them into the
 * ImageTextLinker2D slots. Opening then runs a chain of LeanTween completion callbacks, Opening to
 * Opening2 to aimation1 to aimation2, which ends with the cancel and confirm buttons scaling in.
 * Confirm rolls the outcome, charges the cost and hands the stored fields to the event result
 * popup. floorNum, randomChanceId, employeeId, successScore and the bonus fields are shared by all
 * of these steps, so Setup has to run before Opening.
 */
using UnityEngine;
using System;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

public class PopBusinessEvent : MonoBehaviour {
    public ImageTextLinker2D ITL;

    public RectTransform Movable;
    public RectTransform OpenText;

    public RectTransform ChatBox;
    public RectTransform ChanceBox;
    public RectTransform Button;

    public RectTransform Cancel_btn;
    public RectTransform Confirm_btn;

    public SpeechTyper speech;
    public SpeechTyper mainBonusText;

    /// <summary>
    /// Selects the room in the profile's room map; dataInput and aimation2 both look the room up
    /// with it, and Confirm passes it to the result popup.
    /// </summary>
    ObscuredInt floorNum = 0;
    /// <summary>
    /// Offer kind, rolled in Setup; it picks which bonus object is shown, the cost formula and the
    /// animation branch in aimation1.
    /// </summary>
    ObscuredInt randomChanceId = 0; // random 4 chances
    ObscuredInt employeeId = 0; // id of employee

    /// <summary>
    /// Percent chance that Confirm compares against a 1 to 100 roll.
    /// </summary>
    ObscuredDouble successScore = 0; // chance of success

    /// <summary>
    /// coinPlus holds the rolled 100 to 300 bonus, fdPointPlus is fixed at 100 and cost is the
    /// truncated cost rate; dataInput is the only place that sets all three.
    /// </summary>
    ObscuredFloat coinPlus; // bonus of the event
    ObscuredFloat fdPointPlus; // bonus of the event
    ObscuredInt cost; // cost for the investment
    /// <summary>
    /// Seconds left; dataInput sets it to 60 and countTime counts it down.
    /// </summary>
    int timeLimit = 0; // the timer of the suggestion

    public GameObject profitBonus;
    public GameObject friendPitsBonus;

    /// <summary>
    /// Must run before Opening, because the animation chain reads randomChanceId, coinPlus and
    /// fdPointPlus, which this method sets through dataInput.
    /// </summary>
    public void Setup(int _floorNum,int eventId)
    {
        floorNum = _floorNum;
        // The int overload of Random.Range excludes its maximum, so this yields 1, 2 or 3.
        randomChanceId = UnityEngine.Random.Range(1,4);
        if (randomChanceId == 1)
        {
            ITL.TextItems[12].gameObject.SetActive(false);
            profitBonus.SetActive(true);
            friendPitsBonus.SetActive(false);
        }
        else if (randomChanceId == 3)
        {
            ITL.TextItems[12].gameObject.SetActive(false);
            profitBonus.SetActive(false);
            friendPitsBonus.SetActive(true);
        }
        else if (randomChanceId == 2)
        {
            ITL.TextItems[12].gameObject.SetActive(true);
            profitBonus.SetActive(false);
            friendPitsBonus.SetActive(false);
        }
        else if (randomChanceId == 4)
        {
            ITL.TextItems[12].gameObject.SetActive(true);
            profitBonus.SetActive(false);
            friendPitsBonus.SetActive(false);
        }
        // Runs after the roll because dataInput picks the cost formula from randomChanceId.
        dataInput();
        // Keeps extra item 2 hidden until trySuggest reveals it.
        ITL.ExtraActive(2, false);
        
    }

    /// <summary>
    /// Plays a title card before the panel itself: the text pops from zero to full scale, holds,
    /// then grows to four times its size while fading out, and only after that does Opening2 bring
    /// the panel in.
    /// </summary>
    public void Opening()
    {
        SoundFXManager.GetInstance().PlayBusinessSound();

        // Renders the popup canvas through the UI camera and lets it sort above other canvases.
        GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
        GetComponent<Canvas>().overrideSorting = true;

        // Collapses the chat box, chance box and buttons now, so the later tweens grow them from
        // hidden.
        preAnimation();

        // The panel starts at zero scale, and Opening2 grows it to full size.
        Movable.localScale = new Vector3(0,0,1);
        OpenText.anchoredPosition3D = Vector3.zero;
        ImageTextLinker2D _ITL = OpenText.GetComponent<ImageTextLinker2D>();
        _ITL.AlphaSprite(0, 0);
        LeanTween.color(_ITL.RectItem[0], new Color(1f, 1f, 0,1), 0.5f);
        _ITL.RectItem[1].localScale = new Vector3(0,0,1);
        LeanTween.scale(_ITL.RectItem[1], new Vector3(1,1,1), 0.5f).setEase(LeanTweenType.easeOutCubic)
            .setOnComplete(
                delegate {
                    UnityEngine.UI.Text _t = _ITL.RectItem[1].GetComponent<UnityEngine.UI.Text>();
                    LeanTween.scale(_ITL.RectItem[1], new Vector3(4, 4, 1), 0.5f).setEase(LeanTweenType.easeInCubic).setDelay(0.5f)
                        .setOnComplete(
                        delegate
                        {
                            // Parks the faded title far above the view so it does not sit over the
                            // panel.
                            OpenText.anchoredPosition3D = new Vector3(0, 2000, 0);
                            Opening2();
                        })
                        .setOnUpdate(
                            delegate(float _f)
                            {
                                // Maps scale 1 to 4 onto alpha 1 to 0; at scale 2.5, for example,
                                // alpha is 1 - 1.5 / 3 = 0.5.
                                _t.color = new Color(1f, 1f, 0, 1 - (_ITL.RectItem[1].localScale.x - 1) / 3f);
                            });
                }
            );

    }
    /// <summary>
    /// Recentres the popup and scales the panel in over 0.6 seconds, then starts aimation1 once the
    /// tween completes.
    /// </summary>
    public void Opening2()
    {
        gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        LeanTween.scale(Movable,new Vector3(1,1,1), 0.6f).setEase(LeanTweenType.easeOutCubic)
            .setOnComplete(
                delegate { 
                    aimation1();
                }
            );
    }

    public void Closings()
    {
        // Flies the panel up and off screen, then frees the event slot, restarts the countdown and destroys the popup.
        LeanTween.moveY(Movable, 2000, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(delegate()
        {
            QuestionManager.GetInstance().SetOffEvent();
            QuestionManager.GetInstance().TriggerStartCountDown();
            Destroy(gameObject);
        });
    }
    public void Exit()
    {
        // Leaves teardown to PopUpBoxScript rather than destroying the popup here.
        PopUpBoxScript.KillPopBusinessEvent();
    }


    // ========== business logic ==========
    public void dataInput()
    {
        // floorNum selects the room through the map's indexer, so the floor number given to Setup
        // has to match an entry in the user's room map.
        DataObject.UserProfile tUP = StaticHelper.GetUserProfile();
        
        // load data
        DataObject.UserShopRoom _userShopRoom = tUP.getUserShopRoomMap()[floorNum];
        DataObject.UserEmployee _userEmployee;

        // check if there is an employee
        if (_userShopRoom.getUserShopRoomEmployeeMap().ContainsKey(1))
        { 
            // Key 1 of the room's employee map is treated as the manager.
            _userEmployee = _userShopRoom.getUserShopRoomEmployeeMap()[1];
        }
        else // if no manager, choose a random employee as the manager to decide whether the event is worth to do 
        {
            _userEmployee = new DataObject.UserEmployee();
            _userEmployee.setEmployeeID(UnityEngine.Random.Range(1, 26));
        }

        // calculate investment cost
        ObscuredFloat _randomBonusNumber = UnityEngine.Random.Range(100, 301); // 100 - 300%
        // Every offer branch overwrites this starting value. The base is 100 plus 50 per floor, so
        // floor 3 gives 250.
        ObscuredDouble _costRate = 1;
        if (randomChanceId == 3)
        {
            _costRate = 100 + (int)floorNum * 50;
        }
        else if (randomChanceId == 1)
        {
            // Profit offers cost more as their bonus grows: floor 2 with a roll of 200 gives 200 *
            // (1 + 200 / 200) = 400.
            _costRate = (100 + (int)floorNum * 50) * (1+ (float)_randomBonusNumber/200f);
        }
        else if (randomChanceId == 2)
        {
            _costRate = 100 + (int)floorNum * 50;
        }
        else if (randomChanceId == 4)
        {
            _costRate = 100 + (int)floorNum * 50;
        }
        // A skill value of 10 cuts that 400 to 400 * 0.9 = 360.
        _costRate *= 1 - ((double)FormulaUtils.GetHasInvestmentSavingCostSkill(_userEmployee) / 100d); // if the manager has the saving cost skill, reduce the cost

        // Scores under 40 are lifted to 50 here; aimation2 recomputes the score later with its own
        // lower bound.
        successScore = FormulaUtils.CalculateBusinessSuccessRate(_userShopRoom, _userEmployee, 50);
        if (successScore < 40)
        {
            successScore = 50;
        }

        // calculate event return
        coinPlus = (float)_randomBonusNumber;
        fdPointPlus = 100;
        // The cast truncates, so a rate of 359.7 charges 359.
        cost = (int)_costRate;
        // Saved so that aimation2 and Confirm work with the same employee this screen shows.
        employeeId = _userEmployee.getEmployeeID();

        //data output
        ITL.PutText(0, GameText.getInstance().GetRoomName(_userShopRoom.getUserShopRoomID()));
        ITL.PutText(2, "Lv." + _userShopRoom.getUserShopRoomLevel().ToString());
        ITL.PutText(3, floorNum.ToString() + "/F");
        ITL.PutText(4, "0%");
        ITL.PutText(5, "+0");
        ITL.PutText(6, "Lv" + _userEmployee.getEmployeeLevel().ToString() + " " +GameText.getInstance().GetEmployeeName(_userEmployee.getEmployeeID()));
        // The flavour-line key is 7000000, plus 100 per employee ID, plus a roll of 1 to 3;
        // employee 5 with a roll of 2 reads key 7000502.
        int _i = 7000000;
		_i += 100 * _userEmployee.getEmployeeID();
        int _ii = UnityEngine.Random.Range(1, 4);
		ITL.PutText(7, GameText.getInstance().langMap[_i + _ii]);
        // aimation2 later resets this slot to 0% and counts it back up.
        ITL.PutText(8, ((int)successScore).ToString() + "%" );
        ITL.PutText(9, FormatUtils.FormatCoins(cost));

        // change icon
        string _newSpritePath = "Melsatix/Image/Shop/Shop_Icon_"+_userShopRoom.getUserShopRoomID().ToString();

        // Load sprite then set to the item
        Sprite _newSprite = Resources.Load<Sprite>(_newSpritePath);
        // Rooms without their own icon fall back to icon 0.
        if (_newSprite == null) // if file not found, set to default
        {
            _newSprite = Resources.Load<Sprite>("Melsatix/Image/Shop/Shop_Icon_0");
        }
        ITL.ChangeSprite(0, _newSprite);


        // change profile icon
        ITL.ChangeSprite(5, (int)_userEmployee.getEmployeeID()-1);
        
        // set progressing
        setProgress(0);

        // Starts the 60-second limit that countTime counts down.
        timeLimit = 60;
    }
    /// <summary>
    /// Clears the chance text and writes the outcome title and chat line. The chat key is 8000100 +
    /// 30 + 1 = 8000131 on success and 8000141 on failure.
    /// </summary>
    public void resultOutput(bool isSucceed)
    {
        ITL.PutText(8, String.Empty);

        // get chat text range
        int _i = 8000000;
        _i += 100;
        int _ii = 1;

        if (isSucceed)
        {
        	ITL.PutText(10, GameText.getInstance().langMap[100085].colorWord(Color.green));
			ITL.PutText(7, GameText.getInstance().langMap[_i + 30 + _ii]);
        }
        else
        {
			ITL.PutText(10, GameText.getInstance().langMap[100086].colorWord(Color.red));
			ITL.PutText(7, GameText.getInstance().langMap[_i + 40 + _ii]);
        }
    }

    /// <summary>
    /// Fill slot 3 is the suggestion progress bar, which trySuggest tweens from 0 to 1.
    /// </summary>
    void setProgress(float _f)
    {
        ITL.Fillamount(3, _f);
    }

    void preAnimation()
    {
        ChatBox.localScale = Vector3.zero;
        // Moves only x off screen and keeps the box's own y, so aimation2 can slide it back to x
        // 0.
        ChanceBox.anchoredPosition3D = new Vector3(-1000,ChanceBox.anchoredPosition3D.y,0);
        Cancel_btn.localScale = new Vector3(0, 0, 1);
        Confirm_btn.localScale = new Vector3(0, 0, 1);   
    }
    /// <summary>
    /// Shows the offer's bonus, then grows the chat box and retypes its text, and starts aimation2
    /// when the typing finishes.
    /// </summary>
    void aimation1()
    {
        
        // Copies the text before ClearText so the same line can be typed back in word by word.
        string _s = speech.Target.text + "";
        speech.ClearText();
        setCoinBonus(0);
        setFbBonus(0);
        
        SoundFXManager.GetInstance().PlayDigitLongCounting();
        // Kind 2 has no number to count, so it types a message instead; kinds 1 and 3 count their
        // bonus up from zero over half a second, alongside their clock slot running from 0 to 5.
        if (randomChanceId == 2)
        {
            mainBonusText.TypeSpeech(GameText.getInstance().langMap[7001], 0.5f);
        }
        else if (randomChanceId == 4)
        {
            mainBonusText.TypeSpeech(GameText.getInstance().langMap[7005], 0.5f);
        }
        else
        {
            
            if (randomChanceId == 1)
            {
                LeanTween.value(gameObject, setCoinBonus, 0, coinPlus, 0.5f);
                LeanTween.value(gameObject, setClock, 0, 5, 0.5f);
            }
            else if (randomChanceId == 3)
            {
				LeanTween.value(gameObject, setFbBonus, 0, fdPointPlus, 0.5f);
                LeanTween.value(gameObject, setClock2, 0, 5, 0.5f);
            }
        }
        // The half-second delay lets the bonus count finish before the chat box grows.
        LeanTween.delayedCall(0.5f, delegate {
            LeanTween.scale(ChatBox,Vector3.one, 0.5f).setEase(LeanTweenType.easeOutCubic)
            .setOnComplete(
                delegate {
                    // aimation2 starts only when the typing ends, so the chance box waits for the
                    // speech.
                    speech.TypeSpeech_timePerWord(_s, 0.02f,delegate 
                    { 
                        aimation2(); 
                    });
                    SoundFXManager.GetInstance().PlaySpeechDialog();
                }
            );
        });

    }
    /// <summary>
    /// This recomputes the chance with the employee at key 1, or, in a room with no manager, with
    /// the employee that dataInput picked.
    /// </summary>
    void aimation2()
    {
        // re calculate chance
        DataObject.UserProfile tUP = StaticHelper.GetUserProfile();
        DataObject.UserShopRoom _userShopRoom = tUP.getUserShopRoomMap()[floorNum];
        DataObject.UserEmployee _userEmployee;
        if (!_userShopRoom.getUserShopRoomEmployeeMap().TryGetValue(1, out _userEmployee))
        {
            _userEmployee = new DataObject.UserEmployee();
            _userEmployee.setEmployeeID(employeeId);
        }
        // The score is recomputed here, with values under 40 raised to 40, before the count-up;
        // this is the value Confirm rolls against.
        successScore = FormulaUtils.CalculateBusinessSuccessRate(_userShopRoom, _userEmployee, 50);
        if (successScore < 40)
        {
            successScore = 40;
        }

        // Resets the chance text to 0% so the count starts from zero.
        setChance(0);
        LeanTween.moveX(ChanceBox,0, 0.5f).setEase(LeanTweenType.easeOutCubic)
            .setOnComplete(
                delegate { 
                    // animating the chance of success
                    SoundFXManager.GetInstance().PlayDigitLongCounting();
                    LeanTween.value(gameObject,setChance, 0,(float)successScore,0.5f)
                        .setOnComplete(
                            delegate {

                                // show button
                                LeanTween.scale(Cancel_btn, Vector3.one, 0.35f).setEase(LeanTweenType.easeOutCubic);
                                // Both buttons scale in over 0.35 seconds, and only after the
                                // chance count completes.
                                LeanTween.scale(Confirm_btn, Vector3.one, 0.35f).setEase(LeanTweenType.easeOutCubic);
                            }
                        );
                }
            );
    }

    /// <summary>
    /// Tween callbacks pass floats, and each setter truncates them to a whole percent, so 37.8
    /// shows as 37%.
    /// </summary>
    void setChance(float _i)
    {
        ITL.PutText(8, ((int)_i).ToString() + "%");
    }
    /// <summary>
    /// Slot 4 holds the coin bonus, slot 5 the friend point bonus, and slots 13 and 14 the two
    /// clocks that count to 5.
    /// </summary>
    void setCoinBonus(float _i)
    {
        ITL.PutText(4, ((int)_i).ToString() + "%");
    }
    void setFbBonus(float _i)
    {
        ITL.PutText(5, ((int)_i).ToString() + "%");
    }
    void setClock(float _i)
    {
        ITL.PutText(13, ((int)_i).ToString() + "%");
    }
    void setClock2(float _i)
    {
        ITL.PutText(14, ((int)_i).ToString() + "%");
    }

    /// <summary>
    /// Closes without charging anything; only Confirm deducts the cost.
    /// </summary>
    public void Cancel()
    {
        SoundFXManager.GetInstance().PlayPopExit();
        Exit();
    }
    /// <summary>
    /// A roll of 1 to 100 above successScore fails, so the deal succeeds with the shown chance. The
    /// cost is charged whatever the outcome.
    /// </summary>
    public void Confirm()
    {
        SoundFXManager.GetInstance().PlayPopUpCute();
        bool _isSucceed = true;
        // With successScore at 65, rolls of 1 to 65 succeed and rolls of 66 to 100 fail.
        if (UnityEngine.Random.Range(1, 101) > successScore)
        {
            _isSucceed = false;
        }

        // deduct the cost
        StaticHelper.addUserProfileValue_Coin(0-cost);

        // call prepare to popup the result
        PopUpBoxScript.CallPopEventResult(_isSucceed, employeeId, coinPlus, fdPointPlus, randomChanceId,false,floorNum);
        // The luck id passed above is 1 to 3, which is under 10, so the result popup treats this
        // as a regular event rather than a secret one; this call then marks floorNum for the floor
        // buff.
        PopUpBoxScript.SetPopEventResultFloorBuff(floorNum);
        Exit();
    }

    /// <summary>
    /// Each call shows the remaining seconds and then decrements. Starting from 60, calls show 60
    /// down to 0, and the 62nd call exits once timeLimit has reached -1.
    /// </summary>
    void countTime()
    {
        if (timeLimit < 0)
        {
            Exit();
        }
        timeInput();
        timeLimit--;
    }
    void timeInput()
    {
        ITL.PutText(11, timeLimit.ToString()+"s");
        // The seconds ring drains from full to empty in 0.99 seconds, just under one second.
        LeanTween.value(gameObject, secondFill, 1, 0, 0.99f);
    }
    void secondFill(float _f)
    {
        ITL.Fillamount(4, _f);
    }

    /// <summary>
    /// Hides extra items 0 and 1, fills the progress bar over one second, then reveals extra item 2
    /// and writes a success result.
    /// </summary>
    void trySuggest()
    {
        ITL.ExtraActive(0, false);
        ITL.ExtraActive(1, false);

        LeanTween.value(gameObject, setProgress, 0, 1, 1).setOnComplete(
        delegate
        {
            ITL.ExtraActive(2, true);
            resultOutput(true);
        });
    }
}
