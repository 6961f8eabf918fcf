/*
 * Schedules random events on staffed floors. TriggerStartCountDown sets a random delay between
 * timeMin and timeMax seconds, and Update counts it down. At zero, the event flag is set if it is
 * free. The code then collects floors whose employee map has key 1, picks one, switches the UI to
 * its urgent view and focuses the tower on that floor, and pops either a secret or a business
 * event. isHavingEventNow acts as a lock that SetOffEvent or SetHasEvent change from outside. If
 * no floor qualifies, or an event is already running, the countdown simply restarts.
 */
using DataObject;
using System.Collections.Generic;
using UnityEngine;
namespace AssemblyCSharp
{
    public class QuestionManager : MonoBehaviour
    {

        private static QuestionManager instance;
        private bool isHavingEventNow;
        /// <summary>
        /// A value of zero or less means idle: Update ignores it until TriggerStartCountDown sets a
        /// positive delay.
        /// </summary>
        private float autoCountDown;
        public float timeMin = 20f;
        public float timeMax = 40f;
        List<int> listOfInt = new List<int>();

        public static QuestionManager GetInstance()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
        }

        public void TriggerStartCountDown()
        {
            // The float Random.Range includes both ends, so with the defaults the delay is any
            // value from 20 to 40 seconds.
            autoCountDown = Random.Range(timeMin, timeMax);
        }

        /// <summary>
        /// This is a test-and-set: only the first caller gets true and takes the flag, and later
        /// callers get false until SetOffEvent clears it.
        /// </summary>
        public bool TriggerHasEvent()
        {
            if (!isHavingEventNow)
            {
                isHavingEventNow = true;
                return true;
            }

            return false;
        }

        public void SetHasEvent()
        {
            isHavingEventNow = true;
        }

        public void SetOffEvent()
        {
            isHavingEventNow = false;
        }

        void Update()
        {
            if (autoCountDown > 0)
            {
                autoCountDown -= Time.deltaTime;
                if (autoCountDown <= 0)
                {
                    // Clamping to zero leaves the timer idle, so this branch runs once per
                    // countdown.
                    autoCountDown = 0;
                    if (TriggerHasEvent())
                    {
                        UserProfile profile = StaticHelper.GetUserProfile();
                        bool isSuccessTriggerEvent = false;
                        listOfInt.Clear();
                        // The shop-room map is read by floor numbers 1 to Count, so it expects
                        // those keys to be present with no gaps.
                        for (int findFloor = 1; findFloor <= (profile.getUserShopRoomMap()).Count; findFloor += 1)
                        {
                            if (profile.getUserShopRoomMap()[findFloor].getUserShopRoomEmployeeMap().ContainsKey(1))
                            {
                                listOfInt.Add(findFloor);
                            }
                        }

                        if (listOfInt.Count > 0)
                        {
                            isSuccessTriggerEvent = true;

                            // Example: floors 2 and 5 qualify, so listOfInt is [2, 5], Range(0, 2)
                            // picks index 0 or 1, and the floor is 2 or 5.
                            int getRandomFloor = listOfInt[Random.Range(0, listOfInt.Count)];
                            TheMenuScript.GetInstance().UiCenter("None");
                            BigUIScript.GetInstance().UiCenter("Urgent");

                            if (TowerFloorScript.GetInstance().GetIsSingleFloor())
                            {
                                SingleFloorScript lastTargetFloor = TowerFloorScript.GetInstance().GetTargetFloor(getRandomFloor);
                                FloorController theLastFloor = null;
                                if (lastTargetFloor != null)
                                {
                                    theLastFloor = lastTargetFloor.GetFloorController();
                                }
                                // Tower floor modes take a zero-based index, so floor 2 is passed
                                // as 1.
                                TowerFloorScript.GetInstance().SetSingleFloorMode_lite(getRandomFloor - 1);
                            }
                            else
                            {
                                SingleFloorScript lastTargetFloor = TowerFloorScript.GetInstance().GetTargetFloor(getRandomFloor);
                                FloorController theLastFloor = null;
                                if (lastTargetFloor != null)
                                {
                                    theLastFloor = lastTargetFloor.GetFloorController();
                                }
                                // When the tower is not already in single-floor mode, the full
                                // switch also receives the chosen floor's controller, which stays
                                // null if GetTargetFloor found no floor.
                                TowerFloorScript.GetInstance().SetSingleFloorMode(getRandomFloor - 1, theLastFloor);
                            }


                            // Range(1, 4) gives 1, 2 or 3. The odd values 1 and 3 lead to a secret
                            // event (two chances in three), and 2 leads to a business event.
                            if (UnityEngine.Random.Range(1, 4) % 2 == 1)
                            {
                                PopUpBoxScript.CallPopSecretEvent(getRandomFloor, 0);
                            }
                            else
                            {
                                PopUpBoxScript.CallPopBusinessEvent(getRandomFloor, 0);
                            }
                        }


                        // When no floor qualified, the lock is released and a new countdown
                        // starts, so the check is tried again after another 20 to 40 seconds.
                        if (!isSuccessTriggerEvent)
                        {
                            isHavingEventNow = false;
                            TriggerStartCountDown();
                        }
                    }
                    else
                    {
                        // Another event holds the lock, so a new delay is set and the check
                        // repeats until SetOffEvent frees the flag.
                        TriggerStartCountDown();
                    }
                }
            }
        }
    }
}
