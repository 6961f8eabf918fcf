/*
 * Popup that shows up to two missing inventory items and sends the player to where they can be
 * restocked. Setup keeps the ids and shows the first item's sprite, and the second sprite only
 * when a second id is given. Confirm branches on the tutorial step. At step 2 it pans the map to a
 * fixed point, then advances the tutorial or opens the first truck whose upgrade has finished.
 * Otherwise it maps the first id's tens group to a setting item and a map position: it pans there
 * while that item's finish time is still ahead, or else opens the matching market tab. Cancel does
 * nothing at tutorial step 1.
 */
using UnityEngine;
using System;
using AssemblyCSharp;

public class PopMissStockScript : MonoBehaviour
{
    public ImageTextLinker2D ITL;
    public RectTransform Movable, black_bg;
    /// <summary>
    /// Ids kept from Setup for Confirm, which reads only the first one.
    /// </summary>
    private int[] casheId;

    static Action actionA, actionB;

    public void Setup(int[] id_list)
    {
        casheId = id_list;
        dataInput(id_list);
    }


    public void Opening()
    {
        GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
        GetComponent<Canvas>().overrideSorting = true;
        Movable.localScale = new Vector3(0, 0, 1);

        // The panel grows from zero to 1.3, not to 1.
        LeanTween.scale(Movable, new Vector3(1.3f, 1.3f, 1), 0.4f).setEase(LeanTweenType.easeOutCubic);
    }


    public void Closing()
    {
        LeanTween.moveY(Movable, 3000, 0.4f).setEase(LeanTweenType.easeInCubic);
        // The delayed Destroy matches the 0.4 s slide up.
        Destroy(gameObject, 0.4f);
    }

    public void Exit()
    {
    }

    void dataInput(int[] id_list)
    {
        SpriteChooser _bigSc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.InventorySC);

        // id_list must hold at least one id.
        ITL.ChangeSpriteWithSize(0, _bigSc.GetSprite(id_list[0]));

        if (id_list.Length > 1)
        {
            ITL.ImageActive(1, true);
            ITL.ChangeSpriteWithSize(1, _bigSc.GetSprite(id_list[1]));
        }
        else
        {
            ITL.ImageActive(1, false);
        }
    }

    public void Confirm()
    {
        if (TowerFloorScript.GetInstance().GetTutorNum() == 2)
        {
            ZoomUIScript.GetInstance().GoOut();


            LeanTween.moveY(Movable, 3000, 0.4f).setEase(LeanTweenType.easeInCubic);

            black_bg.gameObject.SetActive(false);

            LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(-5.97f, -17.10f, -10), 0.5f).setDelay(0.4f).setOnComplete(() =>
            {
                // The tutorial step is read again after the 0.5 s pan, since it may have changed.
                // Trucks 1 to 3 are checked in order and only the first one past its finish time
                // is opened; the popup is closed either way.
                for (int k = 1; k <= 3; k++)
                {
                    if (TowerFloorScript.GetInstance().GetTutorNum() == 2)
                    {
                        LateTutorScript.GetInstance().OnClick();
                        break;
                    }

                    else
                    {
                        DataObject.UserShopRoom _use = StaticHelper.GetUserProfile().getUserTruckMap()[k];
                        DateTime now = UnbiasedTime.Instance.Now();
                        DateTime finishTime = StaticHelper.getTimeFromJavaLong(_use.getUserBuildUpradeFinishTime());

                        TimeSpan neededTimeBuy = finishTime - now;

                        if (now > finishTime)
                        {
                            EntranceScript.GetInstance().OnClickTruckArea(k);
                            break;
                        }
                    }
                }
                PopUpBoxScript.KillPopMissStock();
            }
            );
        }

        else
        {
            // The conveyor cancel is skipped during tutorial step 1.
            if (TowerFloorScript.GetInstance().GetTutorNum() != 1)
            {
                ConveyorManager.GetInstance().OnClickSuperCancel();
            }

            // Integer division groups ids by tens, so id 23 selects group 2. Any group outside 0
            // to 3 leaves item_id 0, _ind 0 and the default position.
            int id = (int)(casheId[0] / 10);
            int _ind = 0;

            int item_id = 0;
            
            Vector3 goPos = new Vector3(-5.97f, -17.10f, -10);

            switch (id)
            {
                case 0:
                    {
                        item_id = 4804;
                        goPos = new Vector3(-5.97f, -17.10f, -10);
                        break;
                    }
                case 1:
                    {
                        item_id = 4805;
                        goPos = new Vector3(-5.97f, -17.10f, -10);
                        break;
                    }
                case 2:
                    {
                        item_id = 4806;
                        goPos = new Vector3(-38.5f, -14.9f, -10f);
                        break;
                    }
                case 3:
                    {
                        item_id = 4807;
                        goPos = new Vector3(-47.6f, -19.7f, -10f);
                        break;
                    }
            }

            switch (id)
            {
                case 0:
                    {
                        _ind = 0;
                        break;
                    }
                case 1:
                    {
                        _ind = 1;
                        break;
                    }
                case 2:
                    {
                        _ind = 2;
                        break;
                    }
                case 3:
                    {
                        _ind = 3;
                        break;
                    }
            }


            DateTime now = UnbiasedTime.Instance.Now();
            DateTime finishTime = StaticHelper.getTimeFromJavaLong(StaticHelper.getUserSettingMapItem(item_id).getItemFinishTime());

            TimeSpan neededTimeBuy = finishTime - now;




            // Time still remaining sends the camera to that group's position; otherwise the market
            // tab for the group opens.
            if (neededTimeBuy.TotalSeconds > 0)
            {
                ZoomUIScript.GetInstance().GoOut();


                LeanTween.moveY(Movable, 3000, 0.4f).setEase(LeanTweenType.easeInCubic);

                black_bg.gameObject.SetActive(false);

                LeanTween.move(AutoMapMover.GetInstance().gameObject, goPos, 0.5f).setDelay(0.4f).setOnComplete(() =>
                    {
                        PopUpBoxScript.KillPopMissStock();
                    }
                    );
            }

            else
            {
                EntranceScript.GetInstance().ClickMarket(_ind);
                
                    PopUpBoxScript.KillPopMissStock();

                    // At tutorial step 1 the tutorial advances after the popup closes.
                    if (TowerFloorScript.GetInstance().GetTutorNum() == 1)
                    {
                        LateTutorScript.GetInstance().OnClick();
                    }
                

                
            }
        }
    }

    public void Cancel()
    {
        // At tutorial step 1 the popup can only be left through Confirm.
        if (TowerFloorScript.GetInstance().GetTutorNum() == 1)
        {
            return;
        }
        else
        {
            PopUpBoxScript.KillPopMissStock();
        }
    }
}
