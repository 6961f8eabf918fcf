/*
 * Drives a five-slot truck-driver panel backed by the user profile's truck map. preSet clones one
 * row per slot from char_pf, and dataInput paints each row as filled, empty or locked, with only
 * the first locked row showing its unlock price. PickChar records the tapped slot in PickedTruckId
 * and opens a shared SwapStaffPageManager, whose choice comes back through UpdateDriver;
 * RemoveChar and BuyNextSlot change the profile and then redraw. Each driver change re-runs
 * LogisticsWalkingScript.Setup so the walking figures match, and ShowValue sums driver speeds into
 * the header labels. Setup must run before Setup_lite, because dataInput reads pos_list rows 0 to
 * 4.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

public class LogisticsScript : MonoBehaviour
{
    public RectTransform Movable;
    public ImageTextLinker2D ITL;
    public GameObject char_pf;
    public Transform char_parent;

    /// <summary>
    /// Created by PickChar on the first tap and reused on later taps; OnDestroy drops the
    /// reference.
    /// </summary>
    private SwapStaffPageManager swapStaffPageManager;

    /// <summary>
    /// Set in Awake and cleared in Closing's completion callback, so GetInstance returns null once
    /// the panel has finished closing.
    /// </summary>
    private static LogisticsScript instance;

    /// <summary>
    /// Row objects for the slots, index nn holding slot nn+1; preSet fills it with five entries.
    /// </summary>
    private List<GameObject> pos_list = new List<GameObject>();

    /// <summary>
    /// Slot number from the last PickChar or RemoveChar, -99 until then; UpdateDriver uses it as
    /// the truck key, so PickChar has to run first.
    /// </summary>
    private int PickedTruckId = -99;

    private static Action asg;
    
    /// <summary>
    /// Unlock prices used by BuyNextSlot: FD_COST in friend points for slot 2, DI_COST1 to DI_COST3
    /// in diamonds for slots 3, 4 and 5. The price labels in dataInput are separate string literals
    /// and must be kept in step with these values.
    /// </summary>
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt FD_COST = 50;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DI_COST1 = 5;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DI_COST2 = 10;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DI_COST3 = 15;

    public static LogisticsScript GetInstance()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        swapStaffPageManager = null;
    }

    public void Setup()
    {
        preSet();
        dataInput();
    }

    /// <summary>
    /// Redraws the existing rows only; it needs the five rows that Setup created.
    /// </summary>
    public void Setup_lite()
    {
        dataInput();
    }

    public void Opening()
    {
        SoundFXManager.GetInstance().PlayPopUpCute();
        // Starts 2000 units up and tweens down to y=0 over 0.4 s; Closing plays the reverse.
        Movable.anchoredPosition = new Vector2(0, 2000);
        GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
        GetComponent<Canvas>().overrideSorting = true;
        LeanTween.moveY(Movable, 0, 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
        {
            return;
        });
    }

    public void Closing()
    {
        // The instance reset and Destroy wait for the 0.4 s slide to finish, so GetInstance still
        // returns this panel during the animation.
        LeanTween.moveY(Movable, 2000, 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
        {
            instance = null;
            Destroy(gameObject);
        });
    }

    public void Exit()
    {
        SoundFXManager.GetInstance().PlayPopExit();
        Closing();
    }

    private void preSet()
    {
        // The template is switched on while cloning so the copies start active, then switched off
        // again so the template itself stays hidden.
        char_pf.gameObject.SetActive(true);
        for (int nn = 0; nn < 5; nn++)
        {
            // Adds only the rows that are missing, so a second call creates no duplicates.
            if (pos_list.Count <= nn)
            {
                GameObject goo = Instantiate(char_pf);
                goo.transform.SetParent(char_parent);
                goo.transform.localScale = new Vector3(1.1f, 1.1f, 1);
                goo.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                // The 1-based slot number is stored as the row's name; PickChar and RemoveChar
                // parse it back with Convert.ToInt32.
                goo.name = (nn + 1).ToString();
                pos_list.Add(goo);
            }
        }
        char_pf.gameObject.SetActive(false);
    }

    private void dataInput()
    {
        DataObject.UserProfile up = StaticHelper.GetUserProfile();
        // Lets only the first locked slot show a price; later locked rows get their price element
        // hidden by ExtraActive.
        bool popflag = true;
        for (int nn = 0; nn < 5; nn++)
        {
            ImageTextLinker2D itl = pos_list[nn].GetComponent<ImageTextLinker2D>();
            // A slot is unlocked when its 1-based number is at most the value of setting 1201.
            // With value 2, rows nn 0 and 1 are unlocked, nn 2 to 4 are locked, and nn 2 shows the
            // price "5".
            if ((nn + 1) <= (double)up.getUserSettingMap()[1201].getItemValue())
            {
                if (up.getUserTruckMap().ContainsKey(nn + 1))
                {
                    // Employee key 1 holds the truck's driver; an unlocked slot with no truck
                    // entry or no key 1 shows state 2.
                    if (up.getUserTruckMap()[nn + 1].getUserShopRoomEmployeeMap().ContainsKey(1))
                    {
                        DataObject.UserEmployee ue = up.getUserTruckMap()[nn + 1].getUserShopRoomEmployeeMap()[1];
                        // The speed is cast to int, which truncates the fraction.
                        itl.TextItems[0].GetComponent<SelfTextCountingLabel>().AssignValue((int)(double)ue.getEmployeeAbilitySpeed());
                        itl.OnlyOneActive(0);
                        itl.ImageItem[0].GetComponent<CharRepeatWalking>().Setup(ue.getEmployeeID(), 1);
                        itl.ImageItem[0].GetComponent<CharRepeatWalking>().SwitchOn();
                    }
                    else
                    {
                        itl.OnlyOneActive(2);
                    }
                }
                else
                {
                    itl.OnlyOneActive(2);
                }
            }
            else
            {
                itl.OnlyOneActive(1);
                if (popflag)
                {
                    popflag = false;
                    // Slot 2 (nn 1) uses sprite variant 1 and the friend-point price; slots 3 to 5
                    // use variant 0 and the diamond prices.
                    if (nn == 1) //50
                    {
                        itl.ChangeSpriteWithSize(1, 1);
                        itl.PutText(1, "50");
                    }
                    else
                    {
                        itl.ChangeSpriteWithSize(1, 0);
                        if (nn == 2) //5
                        {
                            itl.PutText(1, "5");
                        }
                        else if (nn == 3) //10
                        {
                            itl.PutText(1, "10");
                        }
                        else if (nn == 4) //15
                        {
                            itl.PutText(1, "15");
                        }
                    }
                }
                else
                {
                    itl.ExtraActive(1, false);
                }
            }
        }
        // Rebuilds the walking figures from the same truck data before the totals are shown.
        LogisticsWalkingScript.GetInstance().Setup();
        ShowValue();
    }

    /// <summary>
    /// Called with the employee chosen on the swap page for truck PickedTruckId, whose key must
    /// exist in the truck map. It frees the truck's current driver, detaches _ue from its old post,
    /// then seats _ue.
    /// </summary>
    public void UpdateDriver(DataObject.UserEmployee _ue)
    {
        DataObject.UserProfile up = StaticHelper.GetUserProfile();
        DataObject.UserShopRoom targetTruck = up.getUserTruckMap()[PickedTruckId];
        if ((!targetTruck.getUserShopRoomEmployeeMap().ContainsKey(1)))
        {
            // Placeholder entry so key 1 exists; it is overwritten with _ue further down.
            targetTruck.getUserShopRoomEmployeeMap().Add(1, new DataObject.UserEmployee());
        }
        else
        {
            if (targetTruck.getUserShopRoomEmployeeMap()[1] != null)
            {
                DataObject.UserEmployee ue = targetTruck.getUserShopRoomEmployeeMap()[1];
                // An employee ID of 0 is treated as no real employee, so its state is left
                // unchanged.
                if (ue.getEmployeeID() != 0)
                {
                    ue.setEmployeeWorkingFloor(0);
                    ue.setEmployeeWorkingState(0);
                }
            }
        }
        // The working floor encodes the post: positive is a shop room floor, negative is a truck
        // number negated, and 0 is unassigned. For example, -3 means truck 3.
        int wf = _ue.getEmployeeWorkingFloor();
        if (wf != 0)
        {
            if (wf > 0)
            {
                StaticHelper.GetUserProfile().getUserShopRoomMap()[wf].getUserShopRoomEmployeeMap().Remove(1);
                TowerFloorScript.GetInstance().KickManagerAway(wf);
            }
            else if (wf < 0)
            {
                // If _ue already drives this same truck, this removes key 1 from targetTruck, and
                // the next line adds it back.
                StaticHelper.GetUserProfile().getUserTruckMap()[-wf].getUserShopRoomEmployeeMap().Remove(1);
            }
        }
        targetTruck.getUserShopRoomEmployeeMap()[1] = _ue;
        // Stores the truck as a negative floor; truck 4 becomes -4, which the branch above reads
        // back as truck 4.
        _ue.setEmployeeWorkingFloor(-Math.Abs(PickedTruckId));
        _ue.setEmployeeWorkingState(9);
        // Only the walking figures are refreshed here; the rows and totals of this panel are not
        // redrawn by this method.
        LogisticsWalkingScript.GetInstance().Setup();
    }

    public void ShowValue()
    {
        DataObject.UserProfile up = StaticHelper.GetUserProfile();
        // Sums speed over trucks 1 to 5 that have a driver. The second label is 60% of the sum,
        // and both are truncated: speeds 12.5 and 20 give 32 and 19, since 32.5 times 0.6 is 19.5.
        double returnValue = 0;
        for (int nn = 0; nn < 5; nn++)
        {
            if (up.getUserTruckMap().ContainsKey(nn + 1))
            {
                if (up.getUserTruckMap()[nn + 1].getUserShopRoomEmployeeMap().ContainsKey(1))
                {
                    DataObject.UserEmployee ue = up.getUserTruckMap()[nn + 1].getUserShopRoomEmployeeMap()[1];
                    returnValue += ue.getEmployeeAbilitySpeed();
                }
            }
        }
        ITL.TextItems[0].GetComponent<SelfTextCountingLabel>().AssignValue((int)returnValue);
        ITL.TextItems[1].GetComponent<SelfTextCountingLabel>().AssignValue((int)(returnValue * 0.6)); //max Expr = 60% of Spd

    }

    public void PickChar(GameObject _goo)
    {
        int target = System.Convert.ToInt32(_goo.name);
        this.PickedTruckId = target;
        SoundFXManager.GetInstance().PlayPopUpCute();
        // The page is created once, parented beside this panel with zero offsets so it stretches
        // over the parent; later taps reuse it with another truck.
        if (swapStaffPageManager == null)
        {
            GameObject goChoosePage = Instantiate((GameObject)Resources.Load("Melranor/SwapStaffPage_Pf"));
            goChoosePage.transform.parent = this.transform.parent;
            goChoosePage.transform.localScale = Vector3.one;
            goChoosePage.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            goChoosePage.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            goChoosePage.transform.localPosition = new Vector3(0, 0, 0);
            this.swapStaffPageManager = goChoosePage.GetComponent<SwapStaffPageManager>();
        }
        DataObject.UserProfile up = StaticHelper.GetUserProfile();
        // The indexing assumes the tapped slot already has a truck entry.
        DataObject.UserShopRoom targetTruck = up.getUserTruckMap()[target];
        swapStaffPageManager.SetUp(targetTruck, null, EmployeeAssignMode.Logistics, 1);
    }

    public void BuyNextSlot()
    {
        DataObject.UserProfile up = StaticHelper.GetUserProfile();
        // The target is the slot after the current unlocked count. Any target other than 2 to 5,
        // such as 6 when all five slots are open, matches no branch and does nothing.
        int target = (int)(double)up.getUserSettingMap()[1201].getItemValue() + 1;
        if (target == 2)
        { // 50FD_OIN
            if (up.getUserFriendPts() >= FD_COST)
            {
                // A negative amount is passed to deduct the price; setting 1201 is then raised by
                // one and the rows are redrawn.
                StaticHelper.addUserProfileValue_FriendPt(0 - FD_COST);
                StaticHelper.addUserSettingMapValue(1201, 1);
                Setup_lite();
            }
            else
            {
                // On too few friend points, nothing is changed and a prompt to get more is shown.
                PopUpBoxScript.CallAnyToFriendChips();
            }
        }
        else
        {
            switch (target)
            {
                case 3: //5_DIO
                    if (up.getUserDiamond() >= DI_COST1)
                    {
                        StaticHelper.addUserProfileValue_Gem(0 - DI_COST1);
                        StaticHelper.addUserSettingMapValue(1201, 1);
                        Setup_lite();
                    }
                    else
                    {
                        PopUpBoxScript.CallAnyToDiamond();
                    }
                    break;
                case 4: //10_DIO
                    if (up.getUserDiamond() >= DI_COST2)
                    {
                        StaticHelper.addUserProfileValue_Gem(0 - DI_COST2);
                        StaticHelper.addUserSettingMapValue(1201, 1);
                        Setup_lite();
                    }
                    else
                    {
                        PopUpBoxScript.CallAnyToDiamond();
                    }
                    break;
                case 5: //15_DIO
                    if (up.getUserDiamond() >= DI_COST3)
                    {
                        StaticHelper.addUserProfileValue_Gem(0 - DI_COST3);
                        StaticHelper.addUserSettingMapValue(1201, 1);
                        Setup_lite();
                    }
                    else
                    {
                        PopUpBoxScript.CallAnyToDiamond();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Frees the slot's driver, resetting its floor and state unless its ID is 0, and removes key
    /// 1. If the slot has no truck or no driver it only redraws. It also overwrites PickedTruckId.
    /// </summary>
    public void RemoveChar(GameObject _goo)
    {
        int target = Convert.ToInt32(_goo.name);
        this.PickedTruckId = target;
        DataObject.UserProfile up = StaticHelper.GetUserProfile();
        if (up.getUserTruckMap().ContainsKey(this.PickedTruckId) && up.getUserTruckMap()[this.PickedTruckId].getUserShopRoomEmployeeMap().ContainsKey(1))
        {
            DataObject.UserEmployee ue = up.getUserTruckMap()[this.PickedTruckId].getUserShopRoomEmployeeMap()[1];
            if (ue.getEmployeeID() != 0)
            {
                ue.setEmployeeWorkingFloor(0);
                ue.setEmployeeWorkingState(0);
            }
            up.getUserTruckMap()[this.PickedTruckId].getUserShopRoomEmployeeMap().Remove(1);
        }
        LogisticsWalkingScript.GetInstance().Setup();
        Setup_lite();
    }
}
