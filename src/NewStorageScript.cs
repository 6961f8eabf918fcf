/*
 * Storage popup that shows how full the project inventory is. dataInput totals every item in the
 * inventory map, writes "used/max" and the level into the linked texts, scales the bar, and turns
 * the count red when it is over capacity. Setup also prepares the storage controller, while
 * Setup_lite only refreshes the labels. Opening slides the panel down from above and fades in the
 * backdrop. Exit reverses this and lets PopUpBoxScript remove the popup, while Closing destroys it
 * directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class NewStorageScript : MonoBehaviour
{
    public RectTransform Movable;
    public StorageController storageController;
    public ImageTextLinker2D ITL;
    public RectTransform background;
    public RectTransform storageBar;

    public void Setup() {
        dataInput();
        storageController.Setup();
    }

    public void Setup_lite()
    {
        dataInput();
    }

    public void Opening()
    {
        GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        Movable.anchoredPosition3D = new Vector3(0, 3000, 0);

        LeanTween.move(Movable, Vector3.zero, 0.4f);
        LeanTween.alpha(background, 0.4f, 0.4f).setFrom(0);
        SoundFXManager.GetInstance().PlayPopUpCute();
    }

    public void Closing()
    {
        LeanTween.moveY(Movable, 1000, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    public void Exit()
    {
        SoundFXManager.GetInstance().PlayPopExit();
        LeanTween.move(Movable, new Vector3(0, 3000, 0), 0.4f);
        // The fade lasts 0.45 s against the 0.4 s slide, so the kill callback runs after the panel
        // has moved off screen.
        LeanTween.alpha(background, 0, 0.45f).setOnComplete(() =>
        {
            PopUpBoxScript.KillNewStorage();
        });
    }

    private void dataInput()
    {
        UserProfile _userProfile = StaticHelper.GetUserProfile();

        int _originalInventory = 0;
        foreach (UserSetting _us in _userProfile.getUserProjectInventoryMap().Values)
        { 
            // Each value is truncated to int before it is added, so 2.7 counts as 2.
            _originalInventory += (int)(double)_us.getItemValue();
        }
        string _result = _originalInventory.ToString() + "/" +  _userProfile.getUserMaxInventory().ToString();

        // Fill is used/max clamped to 0..1: 30 of 50 gives 0.6, and 60 of 50 gives 1.
        storageBar.localScale = new Vector3(Mathf.Max(0 , Mathf.Min(1, _originalInventory / (float)(double)_userProfile.getUserMaxInventory())), 1 ,1);
        ITL.PutText(0, _result);
        ITL.PutText(1, "Lv. "+ _userProfile.getUserProjectInventoryLevel().ToString());

        //滿了
        if (_originalInventory > (double)_userProfile.getUserMaxInventory())
        {
            ITL.TextColor(0, Color.red);
        }
        else {
            ITL.TextColor(0, Color.white);
        }
    }

    public void Upgrade()
    {
        PopUpBoxScript.CallUpgradeBox_storage(1);
    }
}
