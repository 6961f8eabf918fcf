/*
 * Drives a nine-slot prize wheel next to an IPO page. Opening resets the layout and runs Setup,
 * which lays out the prizes from a per-user seed and picks the spin state from setting 1280, the
 * next free-spin time stored as an OLE Automation date. A drag calls MakeARoll, which picks the
 * winning slot and tweens Circle to it. giftAnime then shows the prize and, 4.8 s later, grants it
 * through GetRewardII and calls finishSpin, which starts a ten-minute cooldown for free spins only
 * and exits. repeatoneSecond runs as a self-rescheduling timer, and OnCollisionEnter2D flicks the
 * needle while the wheel turns.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Collections.Generic;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class SpinBoardScript : MonoBehaviour
{
    public RectTransform Movable;
    public RectTransform SpinBoardPage;
    public RectTransform IpoPage;
    public TextInputter TI;
    public RectTransform Circle;
    public RectTransform Needle;
    public GameObject reward_item;
    public GameObject circle_mask;
    public GameObject SpinBoard;
    public GameObject FreeBoard;
    public GameObject Hints;
    public Image[] GiftGroup;
    public IpoController ipoController;
    public SpriteChooser footerLeft;
    public SpriteChooser footerRight;
    public RectTransform footerMid;
    public GameObject ray_light;
    public ImageTextLinker2D ITL;

    bool needleRolling = false;
    bool canResetNeedle = false;
    /// <summary>
    /// Holds the prize code for each wheel slot, filled by SetupReward: 0, 1, 2, or 1000 to 1011.
    /// </summary>
    int[] GiftNumber = new int[9];
    bool isClockwise = true;
    Vector3 lastTouchPt;
    bool isRolling = false;
    bool canSpin = true;
    /// <summary>
    /// Keeps the jitter added to the previous stop so that the next roll can cancel it.
    /// </summary>
    float lastRandValue = 0f;
    ObscuredBool isGemSpin = false;
    bool isIpoInited = false;
    /// <summary>
    /// Slot index where the wheel last stopped, from 0 to 8; it starts at 0 for each new instance.
    /// </summary>
    ObscuredInt lastGiftNumber = 0;
    bool lastIsClockWise = true;
    /// <summary>
    /// Diamond price of one extra spin, also shown in TI slot 9.
    /// </summary>
    ObscuredInt spinCost = (int)10;
    int id1;
    int id2;

    void Init()
    {
        // Puts this object's own RectTransform back at the origin.
        RectTransform movable = gameObject.GetComponent<RectTransform>();
        movable.anchoredPosition3D = new Vector3(0f, 0f, 0f);
    }

    public void Setup()
    {
        SetupReward();
        if(!SpinBoardPage.gameObject.activeSelf)
            SpinBoardPage.gameObject.SetActive(true);
        if(reward_item.gameObject.activeSelf)
            reward_item.gameObject.SetActive(false);
        
        ray_light.SetActive(false);
        
        if(circle_mask.gameObject.activeSelf)
            circle_mask.gameObject.SetActive(false);

        gameObject.GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().GetCamera();
        gameObject.GetComponent<Canvas>().overrideSorting = true;
            
        UserProfile up = StaticHelper.GetUserProfile();
        DateTime nextSpin = DateTime.FromOADate(up.getUserSettingMap()[1280].getItemValue());
        DateTime nowTime = UnbiasedTime.Instance.Now();

        // setCanSpin runs first and is then either repeated or replaced by setNoSpin, so the state
        // ends up matching the cooldown check. When the wait is over, setting 1281 is also set to
        // 1.
        setCanSpin();
            
        if(nowTime >= nextSpin) {
            up.getUserSettingMap()[1281].setItemValue(1);
            setCanSpin();
        }
            
        else {
            setNoSpin();
        }
        SpinBoardPage.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        TI.PutText(11, GameText.getInstance().langMap[100017]);
        TI.PutText(9, (int)spinCost);
    }

    public void Opening() {
        SmallUIScript.GetInstance().HideLowerMenu();
        Init();
        Setup();
        
        // Slides up from 2000 below over 0.6 s. Closing reverses this and destroys the object
        // after 0.65 s, just after its tween ends.
        Movable.anchoredPosition3D = new Vector3(0f, -2000f, 0f);
        LeanTween.moveY(Movable, 0f, 0.6f).setEase(LeanTweenType.easeOutCubic);
    }

    public void Closing() {
        SmallUIScript.GetInstance().InLowerMenu();
        LeanTween.moveY(Movable, -2000f, 0.6f).setEase(LeanTweenType.easeInCubic);
        GameObject.Destroy(gameObject, 0.65f);
    }

    public void Exit() {
        // Leaving is blocked while a roll or its reward sequence runs, because isRolling stays
        // true until the delayed callback in giftAnime.
        if(isRolling)
            return;
        TheMenuScript.GetInstance().UiCenter("None");
    }

    public void PressIpo() {
        OpenIpo();
    }

    public void PressSpin() {
        OpenSpin();
    }

    public void UserGemSpin() {
       UserProfile up = StaticHelper.GetUserProfile();
       // Charges spinCost diamonds by adding its negative and then allows one more spin. With too
       // few diamonds a pop-up is shown instead, and no state changes.
       if(up.getUserDiamond() >= spinCost) {
           StaticHelper.addUserProfileValue_Gem((double)0 - spinCost);
           isGemSpin = true;
           setDiamondSpin();
       }
        else
            PopUpBoxScript.CallAnyToDiamond();
    }

    public void OnPointerDown() {
        // The drag start is recorded once per press, so OnDrag measures the whole movement since
        // the press rather than since the last frame.
        lastTouchPt = Input.mousePosition;
    }

    public void OnDrag() {
        if(!canSpin)
            return;
        
        if(!isRolling) {
            float x_factor = 0f; //the accelaration for roll to rotation
            Vector3 touch_diff = (Input.mousePosition - lastTouchPt);
            float x_diff = touch_diff.x > 0 ? touch_diff.x : -touch_diff.x;
            float y_diff = touch_diff.y > 0 ? touch_diff.y : -touch_diff.y;
            
            Debug.Log("x_factor = " + x_diff / Screen.width  + "  y_factor = " + y_diff / Screen.height);
            
            //Make sure speed is fast enough
            if(x_diff / Screen.width < 0.001f && y_diff / Screen.height < 0.02f)
                return;

            //if swipe movement in x-axis > y-axis
            if(x_diff > y_diff) {          
                // Horizontal strength is the percent of screen width, clamped to 1.5 to 3.5. A
                // swipe across 5% of the width gives 5, which is clamped to 3.5 and which
                // MakeARoll truncates to 3.
                x_factor = Mathf.Min(Mathf.Max(x_diff / Screen.width / 0.01f, 1.5f), 3.5f);
      
                // A rightward swipe over the top half turns the wheel clockwise and over the
                // bottom half counterclockwise; leftward swipes reverse both.
                if(lastTouchPt.y >= Screen.height / 2f) {
                    if(touch_diff.x > 0)
                        MakeARoll(true, x_factor);
                    else
                        MakeARoll(false, x_factor);
                }
                else {
                    if(touch_diff.x > 0)
                        MakeARoll(false, x_factor);
                    else
                        MakeARoll(true, x_factor);
                }
            }
            else {
                // Vertical strength is the percent of screen height with no clamp, so 3% gives 3.
                // Upward on the right half turns counterclockwise and on the left half clockwise.
                // A value under 1 becomes 0 in MakeARoll.
                x_factor = y_diff / Screen.height / 0.01f;
                if(lastTouchPt.x >= Screen.width / 2f) {
                    if(touch_diff.y > 0)
                        MakeARoll(false, x_factor);
                    else
                        MakeARoll(true, x_factor);
                }
                else {
                    if(touch_diff.y > 0)
                        MakeARoll(true, x_factor);
                    else
                        MakeARoll(false, x_factor);
                }
            }
        }
    }

    void OpenSpin() {
        footerLeft.ChangeSprite(0);
        footerRight.ChangeSprite(1);
        footerMid.localScale = new Vector3(1, 1, 1);

        TI.PutText(11, GameText.getInstance().langMap[100017]);
        if(!SpinBoardPage.gameObject.activeSelf)
            SpinBoardPage.gameObject.SetActive(true);
        
        LeanTween.moveX(SpinBoardPage, 0f, 0.6f).setEase(LeanTweenType.easeOutCubic);
    }

    void startRoll() {
        isClockwise = false;
        LeanTween.rotate(Circle, 5967f, 10f).setEase(LeanTweenType.easeOutCubic);
    }

    public void MakeARoll(bool _clockWise, float factor) {
        float rotation_time = 5;
        float rotation_value = 0;

        // Strength is truncated to a whole number; each unit adds two full turns and one second on
        // top of five seconds. Strength 3 gives 2160 degrees over 8 s.
        factor = (int)factor;

        rotation_value += factor * 360 * 2;
        rotation_time += factor;

        //for How many we spin
        int currentNum = UnityEngine.Random.Range(0, 9);
        int diff = currentNum - lastGiftNumber;

        UnityEngine.Debug.Log("giftNo = " + currentNum);

        if(_clockWise)
            rotation_value -= 40 * diff;
        else
            rotation_value += 40 * diff; 

        lastGiftNumber = currentNum;

        //for where will be stop
        float randStopValue = UnityEngine.Random.Range(-15, 15);
        rotation_value += randStopValue;

        if(_clockWise)
            rotation_value += lastIsClockWise == true ? -lastRandValue : lastRandValue;
        else
            rotation_value += lastIsClockWise == true ? lastRandValue : -lastRandValue;
        
        lastRandValue = randStopValue;
        lastIsClockWise = _clockWise == true ? true : false;


        // Values of 360 or less get one extra turn and one extra second; strength 0 with no other
        // offset gives 360 degrees over 6 s.
        if(rotation_value <= 360)
        {
            rotation_value += 360;
            rotation_time += 1;
        }

        
        isClockwise = _clockWise;
        isRolling = true;

        Hints.gameObject.SetActive(false);
        // Clockwise rolls tween to a negative angle because positive z rotation in Unity runs
        // counterclockwise. Both branches end in giftAnime.
        if(isClockwise) {
            LeanTween.rotate(Circle, -rotation_value, rotation_time).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => {
                giftAnime();
            });
        }
        else {
            LeanTween.rotate(Circle, rotation_value, rotation_time).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => {
                giftAnime();
            });
        }

    }

    public void OnCollisionEnter2D() {
        if(!isRolling)
            return;
        
        // Each peg hit while rolling kicks the needle 16 degrees, to a side set by the direction,
        // and then back, taking 0.15 s each way.
        float rotAngle = -16f;
        if(isClockwise)
            rotAngle = -rotAngle;
        
        // A hit during the outward swing is ignored, while a hit during the return swing cancels
        // both tweens, snaps the needle to zero and starts a fresh kick. id2 is only known once
        // the outward tween ends.
        if(!needleRolling) {
            needleRolling = true;
            canResetNeedle = false;

            id1 = LeanTween.rotate(Needle, rotAngle, 0.15f).setEase(LeanTweenType.linear).setOnComplete(() => {
                canResetNeedle = true;
                id2 = LeanTween.rotate(Needle, -rotAngle, 0.15f).setEase(LeanTweenType.linear).setOnComplete(() => {
                    needleRolling = false;
                }).id;
            }).id;
        }
        else if(canResetNeedle) {
            if(LeanTween.isTweening(id1))
                LeanTween.cancel(id1);
            if(LeanTween.isTweening(id2))
                LeanTween.cancel(id2);
            Needle.eulerAngles = new Vector3(0f, 0f, 0f);

            needleRolling = true;
            canResetNeedle = false;

            id1 = LeanTween.rotate(Needle, rotAngle, 0.15f).setEase(LeanTweenType.linear).setOnComplete(() => {
                canResetNeedle = true;
                id2 = LeanTween.rotate(Needle, -rotAngle, 0.15f).setEase(LeanTweenType.linear).setOnComplete(() => {
                    needleRolling = false;
                }).id;
            }).id;
        }
    }
    public void OnCollisionExit2D() {
    }

    private void giftAnime() {
        // The reward icon moves onto the particle canvas at a fixed spot and shows the sprite of
        // the winning slot, lastGiftNumber.
        reward_item.transform.SetParent(BigUIScript.GetInstance().Canvas_OnParticle);
        reward_item.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-3f, -46f, 0f);
        reward_item.transform.localScale = new Vector3(1f, 1f, 1f);

        ray_light.SetActive(true);

        if(!reward_item.activeSelf)
            reward_item.SetActive(true);
        reward_item.GetComponent<SpriteChooser>().ChangeSpriteWithSize_2D(ITL.GetImage((int)lastGiftNumber).sprite);
        if(!circle_mask.activeSelf)
            circle_mask.SetActive(true);
        GameObject co = GameObject.Instantiate(Resources.Load("Melsatix/particle/StarBurst")) as GameObject;
        co.transform.position = reward_item.transform.position;
        co.GetComponent<ParticleSystem>().Play();
        // The burst object is removed after its particle start lifetime.
        GameObject.Destroy(co, co.GetComponent<ParticleSystem>().startLifetime);
        

        // Gives three pulses of 1.6 s each (0.8 s up and 0.8 s down), starting at 0.05, 1.65 and
        // 3.25 s.
        for (int i = 0; i < 3; i++) {
            LeanTween.scale(reward_item.GetComponent<RectTransform>(), new Vector3(1.5f, 1.5f, 1f), 0.8f).setEase(LeanTweenType.linear).setOnComplete(() => {
                LeanTween.scale(reward_item.GetComponent<RectTransform>(), Vector3.one, 0.8f).setEase(LeanTweenType.linear);
            }).setDelay((float)i * 1.6f + 0.05f);
        }


        // After 4.8 s the prize is granted and isRolling is cleared. The icon, ray and mask then
        // return to their resting state before finishSpin runs.
        StaticHelper.DispatchAfter(this, () => {
            GetRewardII((int)lastGiftNumber);
            
            isRolling = false;
            reward_item.SetActive(false);
            reward_item.transform.SetParent(SpinBoardPage.transform);
            reward_item.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-3f, -46f, 0f);
            reward_item.transform.localScale = new Vector3(1f, 1f, 1f);

            ray_light.SetActive(false);

            circle_mask.SetActive(false);

            finishSpin();
        }, 4.8f);
    }

    /// <summary>
    /// Each of the three state setters cancels any pending repeatoneSecond before calling it, so
    /// only one timer chain runs. This one allows a spin with both boards hidden and the hint
    /// shown.
    /// </summary>
    void setCanSpin() {
        canSpin = true;
        SpinBoard.SetActive(false);
        FreeBoard.SetActive(false);
        Hints.SetActive(true);
        if(IsInvoking("repeatoneSecond"))
            CancelInvoke("repeatoneSecond");
        repeatoneSecond();
    }

    /// <summary>
    /// Shows only FreeBoard while allowing the paid extra spin.
    /// </summary>
    void setDiamondSpin() {
        SpinBoard.SetActive(false);
        isGemSpin = true;
        canSpin = true;
        if(!FreeBoard.activeSelf)
            FreeBoard.SetActive(true);
        Hints.SetActive(true);
        if(IsInvoking("repeatoneSecond"))
            CancelInvoke("repeatoneSecond");
        repeatoneSecond();
    }

    /// <summary>
    /// Blocks spinning, shows both boards and hides the hint, so the timer then shows the remaining
    /// wait.
    /// </summary>
    void setNoSpin() {
        isGemSpin = false;
        canSpin = false;
        SpinBoard.SetActive(true);
        FreeBoard.SetActive(true);
        Hints.SetActive(false);
        if(IsInvoking("repeatoneSecond"))
            CancelInvoke("repeatoneSecond");
        repeatoneSecond();
    }

    void finishSpin() {
        canSpin = false;
        // A gem spin leaves the cooldown in setting 1280 untouched. A free spin moves the next
        // free time to now plus ten minutes and saves the profile.
        if(isGemSpin) {
            isGemSpin = false;
        }
        else {
            UserProfile up = StaticHelper.GetUserProfile();
            DateTime nowTime = UnbiasedTime.Instance.Now();
            up.getUserSettingMap()[1280].setItemId(0);
            up.getUserSettingMap()[1280].setItemValue((nowTime + new TimeSpan(0, 10, 0)).ToOADate());
            StaticHelper.UpdateUserProfile(up);
        }
        
        //Fade out
        Exit();
    }

    /// <summary>
    /// Reschedules itself every 0.95 s until it is cancelled or the object is destroyed. While
    /// spinning is allowed it pulses Hints over 0.9 s, within one period; otherwise it writes the
    /// time left until setting 1280 into TI slot 10.
    /// </summary>
    void repeatoneSecond() {
        if(canSpin)
            LeanTween.scale(Hints.GetComponent<RectTransform>(), new Vector3(1.5f, 1.5f, 1f), 0.45f).setEase(LeanTweenType.linear).setOnComplete(() => {
                LeanTween.scale(Hints.GetComponent<RectTransform>(), Vector3.one, 0.45f).setEase(LeanTweenType.linear);
            });
        else {
            UserProfile up = StaticHelper.GetUserProfile();
            DateTime nextSpin = DateTime.FromOADate(up.getUserSettingMap()[1280].getItemValue());
            DateTime nowTime = UnbiasedTime.Instance.Now();

            TI.PutText(10, nextSpin - nowTime, 0);
        }
        Invoke("repeatoneSecond", 0.95f);
    }

    void GetReward(int _giftnum) {
        switch(_giftnum) {
            case 0:
                StaticHelper.addUserProfileValue_FriendPt(100);
                break;
            case 1:
                StaticHelper.addUserProfileValue_Gem(10);
                break;
            case 2:
                StaticHelper.addUserProfileValue_Coin(100000);
                break;
        }
    }

    /// <summary>
    /// Grants the prize whose code sits in the winning slot. Code 0 gives 20 friend points, 1 gives
    /// 10 gems and 2 gives 5000 coins, and 1000 or more adds 1 to the user setting with that key.
    /// These amounts match the labels that SetupReward writes.
    /// </summary>
    void GetRewardII(int _giftnum) {
        if(GiftNumber[_giftnum] == 0)
            StaticHelper.addUserProfileValue_FriendPt(20);
        else if(GiftNumber[_giftnum] == 1)
            StaticHelper.addUserProfileValue_Gem(10);
        else if(GiftNumber[_giftnum] == 2)
            StaticHelper.addUserProfileValue_Coin(5000);
        else if(GiftNumber[_giftnum] >= 1000)
            StaticHelper.addUserSettingMapValue(GiftNumber[_giftnum], 1);
    }

    void ResetReward() {
    }

    void SetupReward() {
        UserProfile up = StaticHelper.GetUserProfile();

        // A stored seed of 0 means there is none yet, so a new one from 1 to 9998 is drawn and
        // stored; a profile holding that seed gets the same layout on later openings.
        int seed = (int)(double)up.getUserSettingMap()[805].getItemValue();

        if(seed == 0) {
            seed = UnityEngine.Random.Range(1, 9999);
            up.getUserSettingMap()[805].setItemValue(seed);
        }
            
        // The global generator is reseeded for the layout only, then given a fresh seed drawn
        // beforehand so the later prize draws in MakeARoll differ between openings.
        int nextSeed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
        UnityEngine.Random.seed = seed;

        // The pool holds 15 prize codes: three currencies and twelve tool codes from 1000 to 1011.
        List<int> typeList = new List<int>();
        typeList.Add(0);
        typeList.Add(1);
        typeList.Add(2);
        for (int i = 1000; i <= 1011; i ++)
            typeList.Add(i);   
        

        // Nine distinct codes are picked by redrawing on any repeat, which finishes because the
        // pool holds more than nine. Each accepted code also sets its slot's icon and label; tool
        // codes use sprite index code minus 1000, so 1003 uses sprite 3.
        for (int i = 0; i < 9; i++) {
            bool _check = false;
            while (!_check) {
                GiftNumber[i] = typeList[UnityEngine.Random.Range(0, typeList.Count)];
                _check = true;
                for (int j = 0; j < i; j++) {
                    if(GiftNumber[j] == GiftNumber[i])
                        _check = false;
                }
                if(_check) {
                    if(GiftNumber[i] == 0) {
                        var sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.CurrencySC);
                        ITL.ChangeSpriteWithSize(i, sc.GetSprite(3));
                        ITL.PutText(i, "x20");
                    }
                    else if(GiftNumber[i] == 1) {
                        var sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.CurrencySC);
                        ITL.ChangeSpriteWithSize(i, sc.GetSprite(2));
                        ITL.PutText(i, "x10");
                    }
                    else if(GiftNumber[i] == 2) {
                        var sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.CurrencySC);
                        ITL.ChangeSpriteWithSize(i, sc.GetSprite(1));
                        ITL.PutText(i, "5k");
                    }
                    else if(GiftNumber[i] >= 1000) {
                        var sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.ConstructionTools);
                        ITL.ChangeSpriteWithSize(i, sc.GetSprite(GiftNumber[i] - 1000));
                        ITL.PutText(i, "x1");
                    }
                }
            }    
        }
        UnityEngine.Random.seed = nextSeed;
    }

    void OpenIpo() {
        footerLeft.ChangeSprite(1);
        footerRight.ChangeSprite(0);
        // The middle footer is mirrored with an x scale of -1 while the IPO page shows, and
        // OpenSpin restores it.
        footerMid.localScale = new Vector3(-1f, 1f, 1f);
        
        TI.PutText(11, GameText.getInstance().langMap[100018]);
        // IpoController.Setup runs only on the first switch for this instance.
        if(!isIpoInited) {
            ipoController.Setup();
            isIpoInited = true;
        }
        // SpinBoardPage slides 2000 to the left and is deactivated once out of view. OpenSpin
        // reactivates it before sliding it back to 0.
        LeanTween.moveX(SpinBoardPage, -2000f, 0.6f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => {
            if(SpinBoardPage.gameObject.activeSelf)
                SpinBoardPage.gameObject.SetActive(false);
        });
    }

}
