/*
 * Slides a popup panel down from 2000 units above into place and back up before destroying it, and
 * picks the portrait shown in it. ChangeSpeaker reads a numeric user setting and looks up the
 * employee stored under that value plus one. It shows a character stand sprite when that
 * employee's rarity is above 1, or a minion stand sprite chosen by face id otherwise. On iPhone or
 * in iOS character mode, a setting value of 0 replaces that choice with minion sprite 13.
 */
using UnityEngine;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class PopFingerDesScript : MonoBehaviour 
{
    public RectTransform Movalbe;
    public SpriteChooser Speaker;

    public void Setup()
    {
        ChangeSpeaker();
    }


    public void Opening()
    {
        // The canvas is bound to the UI camera with sorting overridden before the slide starts, so
        // the panel draws above other canvases.
        GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
        GetComponent<Canvas>().overrideSorting = true;

        Movalbe.anchoredPosition = new Vector2(0, 2000);
        LeanTween.moveY(Movalbe, 0, 0.4f).setEase(LeanTweenType.easeOutCubic);
    }


    public void Closing()
    {
        // Destroy runs only in the completion callback, so the object stays alive for the whole
        // 0.4 s slide up.
        LeanTween.moveY(Movalbe, 2000, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(() => { Destroy(gameObject); });
    }

    public void Exit()
    {
        PopUpBoxScript.KillPopFingerDes();
    }


    public void ChangeSpeaker()
    {
        // The setting value comes back as a boxed double; casting through double to int truncates
        // any fraction.
        int id = (int)(double)StaticHelper.GetUserProfile().getUserSettingMap()[4501].getItemValue();
        // The employee map key is one above the setting value, so a value of 0 reads key 1.
        DataObject.UserEmployee theUserEmployee = StaticHelper.GetUserProfile().getUserEmployeeMap()[id + 1];

        if ((int)theUserEmployee.getEmployeeRarity() > 1)
        {
            Speaker.ChangeSpriteWithSize_2D(SpriteChooserHelper.GetInstance().characterStandSC.item[id]);
        }
        else
        {
            // Face ids are one-based while the sprite list is zero-based, so face id 1 selects
            // item 0.
            Speaker.ChangeSpriteWithSize_2D(SpriteChooserHelper.GetInstance().minionStandSC.item[(int)theUserEmployee.getEmployeeCommonFaceId() - 1]);
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode)
        {
            if (id == 0)
            {
                Speaker.ChangeSpriteWithSize_2D(SpriteChooserHelper.GetInstance().minionStandSC.item[13]);
            }
        }
    }
}
