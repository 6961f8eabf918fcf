/*
 * Shows an NPC speech bubble that pops in with an elastic scale and, in the Something mode, cycles
 * a dotted text every half second. RunSpeechMode plays the pop-in at most once, whichever of Start
 * or ShowSomethingBox reaches it first.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;
using UnityEngine;

namespace AssemblyCSharp
{
    public class SpeechBox : MonoBehaviour
    {
        public TextMeshPro textLabel;
        public SpeechMode callInfo;
        private int currentCount = 0;
        private float timePass = 0;
        private bool isShown = false;

        public enum SpeechMode
        {
            Something = 0,
            News = 1,
            Request = 2,
            Question = 3,
        }

        void Start()
        {
            RunSpeechMode();
        }

        private void RunSpeechMode()
        {
            if (isShown)
            {
                return;
            }
            isShown = true;
            // Starts from zero scale so the box grows to full size over 0.8 seconds.
            LeanTween.scale(gameObject, Vector3.one, 0.8f).setFrom(Vector3.zero).setEase(LeanTweenType.easeOutElastic);
            if (callInfo == SpeechMode.Something)
            {
                textLabel.alignment = TextAlignmentOptions.TopLeft;
            }
        }

        public void ShowSomethingBox()
        {
            // Start does not run inside SetActive, so for a box activated here for the first time
            // this call plays the pop-in and Start's later call returns early.
            gameObject.SetActive(true);
            callInfo = SpeechMode.Something;
            RunSpeechMode();
        }

        void Update()
        {
            if (callInfo == SpeechMode.Something)
            {
                timePass += Time.deltaTime;
                if (timePass > 0.5f)
                {
                    timePass = 0;
                    currentCount += 1;
                    currentCount = currentCount % 3;
                    // From 0, ticks give 1, 2, 0, so the label shows .., ..., . in turn, half a
                    // second apart.
                    if (currentCount == 0)
                    {
                        textLabel.text = ".";
                    }
                    else if (currentCount == 1)
                    {
                        textLabel.text = "..";
                    }
                    else if (currentCount == 2)
                    {
                        textLabel.text = "...";
                    }
                }
            }
        }

        public void OnPressBox()
        {
            SoundFXManager.GetInstance().PlayMenuClick();
        }
    }
}
