/*
 * Does the same press-and-release flash as HighlightButton, but for a single UI Image:
 * "_FlashAmount" on its material tweens from its current value to 0.3 on press and back to 0 on
 * release, over 0.12 seconds.
 */
using UnityEngine;
using UnityEngine.Sprites;
using UnityEngine.UI;

namespace AssemblyCSharp
{
    public class HighlightButton_2D : MonoBehaviour
    {

        public Image targetSprite;

        public void OnPressConstruction()
        {
            LeanTween.value(targetSprite.gameObject, FadeImage, targetSprite.material.GetFloat("_FlashAmount"), 0.3f, 0.12f);
        }

        public void UnClickConstruction()
        {
            LeanTween.value(targetSprite.gameObject, FadeImage, targetSprite.material.GetFloat("_FlashAmount"), 0f, 0.12f);
        }
        void FadeImage(float fadeValue)
        {
            targetSprite.material.SetFloat("_FlashAmount", fadeValue);
        }

    }
}
