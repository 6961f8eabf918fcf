/*
 * Shows a fixed pack offer. dataInput fills three item rows, using names from langMap, literal
 * quantities and two literal price texts. PressBuy sends purchase request 17 with GemsButton.
 * OnCompletePurchase sets setting 9001 to 1, passes the profile to UpdateUserProfile and exits
 * through PopUpBoxScript. Awake sets the static instance and OnDestroy clears it.
 */
using UnityEngine;

public class SpecialPackScript : MonoBehaviour
{

    public RectTransform Movable;
    public ImageTextLinker2D ITL;
    public GameObject GemsButton;

    static SpecialPackScript instance;

    public static SpecialPackScript GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }


    public void Setup(int _packageId)
    {
        dataInput();
    }


    public void Opening()
    {
        GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
        GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);


        Movable.anchoredPosition3D = new Vector3(0, 2000, 0);
        // Slides down from y 2000 to y 0 in 0.4 s; Closing plays the reverse.
        LeanTween.moveY(Movable, 0, 0.4f)
        .setEase(LeanTweenType.easeOutCubic);

        SoundFXManager.GetInstance().PlayPopUpCute();
    }


    public void Closing()
    {
        LeanTween.moveY(Movable, 2000, 0.4f)
       .setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
       {
           // Destroying the pop-up after the slide-out runs OnDestroy, which clears instance.
           Object.Destroy(this.gameObject);

       });
    }

    public void Exit()
    {
        PopUpBoxScript.KillSpecialPackage();
        SoundFXManager.GetInstance().PlayPopExit();
    }


    void dataInput()
    {
        var str1 = GameText.getInstance().langMap[100130];
        var str2 = GameText.getInstance().langMap[100261];
        var str3 = GameText.getInstance().langMap[100276];

        // Row n (n from 0 to 2) uses image slot n with sprite n, text slot 2n for the name and
        // 2n+1 for the quantity.
        ITL.ChangeSpriteWithSize(0, 0);
        ITL.PutText(0, str1);
        ITL.PutText(1, "x230");

        ITL.ChangeSpriteWithSize(1, 1);
        ITL.PutText(2, str2);
        ITL.PutText(3, "x300");

        ITL.ChangeSpriteWithSize(2, 2);
        ITL.PutText(4, str3);
        ITL.PutText(5, "x2800");


        ITL.PutText(7, "USD 14.99");
        ITL.PutText(8, "USD 7.99");
    }

    public void PressBuy()
    {
        InAppPurchaseManager.GetInstance().InAppPurchaseRequest(17, GemsButton);
        SoundFXManager.GetInstance().PlayPopUpCute();
    }

    public void PressExit()
    {
        Exit();
    }

    public void OnCompletePurchase()
    {
        var userProfileC = StaticHelper.GetUserProfile();
        var si1 = userProfileC.getUserSettingMap()[9001];
        si1.setItemValue(1.0);
        StaticHelper.UpdateUserProfile(userProfileC);
        PressExit();
    }
}
