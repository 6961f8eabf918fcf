/*
 * Tutorial overlay that explains team management. Setup resets the overlay and picks the speaker.
 * Confirm slides the panel away and flies an item to a fixed spot, and when it lands step 0 of the
 * script runs. Each tap on the touch button calls ClickTouch, which runs the current step and
 * moves on to the next one. Steps go 0, 10 and so on up to 80, each typing one line of text. Step
 * 20 opens the staff page and disables tapping, and the next tap-driven step enables it again.
 * Step 80 shows the ability hint and destroys the overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockManageTeamScript : MonoBehaviour {

    public RectTransform bg_black, Movable, FlyItem, FlyItem_fake, Movable_Donald;
    public Button touchButton;
    public Image arrow;

    public RectTransform arrow_rt;
    public SpeechTyper speechTyper;

    public SpriteChooser Speaker;
    public Text SpeakerName;
    /// <summary>
    /// -1 until Setup or PlayAni sets it to 0. Any value with no matching case makes ClickTouch do
    /// nothing.
    /// </summary>
    int step = -1;

    /// <summary>
    /// Landing spot of the flying item in PlayAni.
    /// </summary>
    Vector2 targetPos = new Vector2(-741f, 81f);

    public void Setup()
    {
        FlyItem.gameObject.SetActive(false);
        Movable_Donald.gameObject.SetActive(false);
        arrow.gameObject.SetActive(false);
        ChangeSpeaker();
        step = 0;   
    }

    public void Opening()
    {
        Movable.anchoredPosition = new Vector2(0f, 2000f);
        GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
        GetComponent<Canvas>().overrideSorting = true;
        LeanTween.moveY(Movable, 0f, 0.4f).setEase(LeanTweenType.easeOutCubic);

        SoundFXManager.GetInstance().PlayLevelUp();
    }

    public void Closing()
    {
        SoundFXManager.GetInstance().PlayMenuExitLoad();
        LeanTween.moveY(Movable, 2000f, 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(delegate ()
        {
            
        });
    }

    public void Exit()
    {
        
    }

    public void ChangeSpeaker()
    {

        // The setting's value is read as a double and truncated to an int. The employee key is
        // that value plus 1. For example, a value of 2 gives the name and record of employee 3,
        // and the sprite characterStandSC.item[2] when that employee's rarity is above 1.
        int userChar = (int)(double)StaticHelper.GetUserProfile().getUserSettingMap()[4501].getItemValue();
        
        SpeakerName.text = GameText.getInstance().GetEmployeeName(userChar + 1);

        DataObject.UserEmployee friendUE = StaticHelper.GetUserProfile().getUserEmployeeMap()[userChar + 1];

        if (friendUE.getEmployeeRarity() > 1)
        {
            Speaker.ChangeSpriteWithSize_2D(SpriteChooserHelper.GetInstance().characterStandSC.item[userChar]);
        }
        else
        {
            // Employees with rarity 1 or lower use a minion sprite indexed by their common face ID
            // minus 1.
            Speaker.ChangeSpriteWithSize_2D(SpriteChooserHelper.GetInstance().minionStandSC.item[friendUE.getEmployeeCommonFaceId() - 1]);
        }

        // On iPhone or in iOS character mode, speaker 0 is given a fixed minion sprite instead,
        // overriding the one chosen above.
        if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode)
        {
            if (userChar == 0)
            {
                Speaker.ChangeSpriteWithSize_2D(SpriteChooserHelper.GetInstance().minionStandSC.item[13]); //polo
            }
        }
    }

    public void EnableIntroArrow()
    {
        // Cancels the arrow's tweens before the punch scale so repeated calls do not stack loops.
        // The arrow then bobs 30 units above its current position.
        LeanTween.cancel(arrow.gameObject);
        LeanTween.scale(arrow.rectTransform, Vector2.one, 0.4f).setEase(LeanTweenType.punch);
        LeanTween.move(arrow.rectTransform, new Vector2(arrow.rectTransform.anchoredPosition.x, arrow.rectTransform.anchoredPosition.y + 30f), 0.3f).setLoopPingPong();
    }

    public void Confirm()
    {
        Closing();
        PlayAni();
    }

    public void PlayAni()
    {
        this.bg_black.gameObject.SetActive(false);
        this.FlyItem_fake.gameObject.SetActive(false);
        this.FlyItem.gameObject.SetActive(true);

        // Flies from (373, 771) to targetPos over 0.6 seconds. On landing it releases the card and
        // runs step 0 right away.
        LeanTween.move(FlyItem, targetPos, 0.6f).setFrom(new Vector3(373f, 771f, 0f)).setEase(LeanTweenType.easeInOutCubic).setOnComplete(delegate ()
        {
            SmallUIScript.GetInstance().ReleaseCharCard();

            this.FlyItem.gameObject.SetActive(false);
            step = 0;
            ClickTouch();
        });
    }

    public void ClickTouch()
    {
        theStep(step);
    }

    void theStep(int _step)
    {
        switch(_step)
        {
            //a.ใครเก่งขึ้น
            //ถ้าอยากให้คนที่เป็น partner มีโอกาสโผล่มาเยอะ ๆ ต้อง level up ..
            case 0:
                Movable.gameObject.SetActive(false);
                Movable_Donald.gameObject.SetActive(true);
                speechTyper.TypeSpeech(GameText.getInstance().langMap[900901], 1f);
                EnableIntroArrow();
                step = 10;
                break;
            //b. กดที่ปุ่มนี้
            case 10:
                speechTyper.TypeSpeech(GameText.getInstance().langMap[900902], 1f);
                arrow.gameObject.SetActive(true);
                step = 20;
                break;
            //c. ให้ เรียก staff menu มาโชว์
            case 20:
                // Opens the staff page and blocks taps until step 30 runs.
                TheMenuScript.GetInstance().UiCenter("StaffPage");
                arrow.gameObject.SetActive(false);
                touchButton.interactable = false;
                step = 30;
                break;
            //d. กด swap level-up
            case 30:
                speechTyper.TypeSpeech(GameText.getInstance().langMap[900903], 1f);
                touchButton.interactable = true;
                step = 40;
                break;
            //e. พนักงานที่จะสุ่มมาเรียก ต้อง   -  มี slot อยู่ในตึกเอง  หรือ
            case 40:
                speechTyper.TypeSpeech(GameText.getInstance().langMap[900904], 1f);
                step = 50;
                break;
            case 50:
                speechTyper.TypeSpeech(GameText.getInstance().langMap[900905], 1f);
                step = 60;
                break;
            //f. ช่วย กดปุ่มเลย เพราะตอนนี้พอเค้ามีพนักง. ทั้ง 3 ยังไง ก็เรียกได้อยู่แล้ว
            case 60:
                speechTyper.TypeSpeech(GameText.getInstance().langMap[900906], 1f);
                step = 70;
                break;
            //g. เปลี่ยนตัวเอง ได้นะ
            case 70:
                speechTyper.TypeSpeech(GameText.getInstance().langMap[900907], 1f);
                step = 80;
                break;
            case 80:
                //i. แต่ถ้า ใส่ที่ TEAM LIST ที่แกนสีม่วง ถ้าลาก
                //ใส่ไม่ได้เพราะ ไม่มี floor รองรับ
                PopUpBoxScript.CallAbilityHint();
                // The last step removes the whole overlay, so no further taps reach it.
                Destroy(this.gameObject);
                break;
        }
    }
}
