/*
 * Drives a bone-animation progress bar. The value is clamped to 0..1; the ends play the Empty or
 * Full clip, and anything in between scrubs the Progress clip to that normalized time.
 */
using UnityEngine;

public class ROTD_ProgressBar : MonoBehaviour {

    public float Progress
    {
        set
        {
            // For example, 1.4 clamps to 1 and plays Full, while 0.25 plays Progress at a quarter
            // of its length.
            value = Mathf.Clamp01(value);
            if(value == 0)
            {
                progressBarAnimation.Play("Empty");
            }
            else if(value == 1)
            {
                progressBarAnimation.Play("Full");
            }
            else
            {
                progressBarAnimation.Play("Progress");
                progressBarAnimation["Progress"].normalizedTime = value;
            }
        }
    }

    private void Start()
    {
        Progress = 1;
        ResetToStart();
    }

    public void ResetToStart()
    {
        progressBarAnimation.Stop();
        Progress = 1;
    }

    public SmoothMoves.BoneAnimation progressBarAnimation;
}
