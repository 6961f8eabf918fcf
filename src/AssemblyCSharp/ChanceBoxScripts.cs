/*
 * Times and shows a clickable chance box. ResetCounter starts a 300-second countdown, and Update
 * runs it only while counting is on and no box is shown. When the countdown passes zero, ShowBox
 * turns on the box and its button and adds the box to MapRandomItemManager's icon list. A click
 * outside the tutorial opens the secret-box UI, hides the box and removes it from that list.
 * ShowBox clears startCount, so the countdown only runs again after ResetCounter is called.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
namespace AssemblyCSharp
{
    public class ChanceBoxScripts : MonoBehaviour
    {
        public GameObject chanceBox;
        public GameObject chanceButton;
        public static ChanceBoxScripts instance;
        ObscuredBool isShowingBox = false;

        ObscuredBool startCount = false;
        ObscuredFloat countDownTime = 300;

        public static ChanceBoxScripts GetInstance()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
            chanceButton.gameObject.SetActive(false);
        }

        public void ShowBox()
        {
            // A second ShowBox while the box is up would add the same object to the manager's icon
            // list again, and one removal would then leave the icon showing.
            if (isShowingBox)
            {
                return;
            }
            isShowingBox = true;
            // Stopping the count here means hiding the box does not start the next countdown;
            // ResetCounter must be called for that.
            startCount = false;
            chanceBox.gameObject.SetActive(true);
            chanceButton.gameObject.SetActive(true);
            MapRandomItemManager.GetInstance().ShowTheIcon(chanceBox);
        }

        public void OnClickBox()
        {
            // Clicks only count while the box is showing, GetIsTutor is false and the tutor number
            // is exactly -999; in any other state the click does nothing.
            if (isShowingBox &&
                !TowerFloorScript.GetInstance().GetIsTutor()
                && TowerFloorScript.GetInstance().GetTutorNum() == -999
                )
            {
                SmallUIScript.GetInstance().CallOutSecretBox();
                HideBox();
                MapRandomItemManager.GetInstance().RemoveFromSecen(chanceBox);
            }
        }
        public void HideBox()
        {
            isShowingBox = false;
            chanceBox.gameObject.SetActive(false);
            chanceButton.gameObject.SetActive(false);
        }

        public void ResetCounter()
        {
            countDownTime = 300;
            startCount = true;
        }

        void Update()
        {
            if (!startCount
                || isShowingBox
                )
            {
                return;
            }

            // The countdown is in seconds of frame time. After ResetCounter sets 300, ShowBox
            // fires on the first frame the value drops below zero, about five minutes later.
            countDownTime = countDownTime - Time.deltaTime;

            if (countDownTime < 0)
            {
                ShowBox();
            }
        }

    }
}
