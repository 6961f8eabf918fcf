/*
 * Every 240 seconds after ResetStandingCounter, tries to show a standing question character.
 * Outside the tutorial it sets up the character and stops the timer until the next reset. During
 * the tutorial it restarts the countdown instead. Update counts only while counting is on and no
 * character is shown.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
namespace AssemblyCSharp
{
    public class StandingQuestionManager : MonoBehaviour
    {
        public static StandingQuestionManager instance;
        public GameObject showIcon;
        ObscuredBool isShowingBox = false;

        ObscuredBool startCount = false;
        ObscuredFloat countDownTime = 240;

        public static StandingQuestionManager GetInstance()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
        }

        public void ShowTheGuy()
        {
            if (!TowerFloorScript.GetInstance().GetIsTutor()
                && TowerFloorScript.GetInstance().GetTutorNum() == -999)
            {
                QustionCharScript.GetInstance().SetupAGuy();
                isShowingBox = true;
                // The timer stays off after the character appears; someone must call
                // ResetStandingCounter to schedule the next one.
                startCount = false;
            }
            else
            {
                isShowingBox = false;
                // Resetting restarts the full 240 seconds, so during the tutorial the attempt
                // repeats every four minutes.
                ResetStandingCounter();
            }
        }

        public void ResetStandingCounter()
        {
            isShowingBox = false;
            countDownTime = 240;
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

            countDownTime = countDownTime - Time.deltaTime;

            // After a reset to 240, this fires on the first frame the count drops below zero,
            // about four minutes later.
            if (countDownTime < 0)
            {
                ShowTheGuy();
            }
        }

    }
}
