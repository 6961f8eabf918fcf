/*
 * Flashes sprites while a construction button is held: pressing tweens the material float
 * "_FlashAmount" up to 0.3 and releasing tweens it back to 0, each over 0.12 seconds, with
 * FadeImage writing every tweened value. When targetSpriteArray has any entries they are driven
 * together and targetSprite is ignored.
 */
using UnityEngine;
using UnityEngine.Sprites;


namespace AssemblyCSharp
{
public class HighlightButton : MonoBehaviour {

	public SpriteRenderer targetSprite;
	public SpriteRenderer[] targetSpriteArray;

	public void OnPressConstruction(){
		if (targetSpriteArray.Length > 0) {
			for (int i = 0; i < targetSpriteArray.Length; i++) {
				// Each tween starts from the value currently on the material, so a release during
				// a press fades back from wherever the flash had reached.
				LeanTween.value(targetSpriteArray [i].gameObject, FadeImage,targetSpriteArray [i].material.GetFloat("_FlashAmount"),0.3f,0.12f);
			}
		}else{
			LeanTween.value(targetSprite.gameObject, FadeImage,targetSprite.material.GetFloat("_FlashAmount"),0.3f,0.12f);
		}
	}

	public void UnClickConstruction(){
		if (targetSpriteArray.Length > 0) {
			for (int i = 0; i < targetSpriteArray.Length; i++) {
				LeanTween.value (targetSpriteArray [i].gameObject, FadeImage, targetSpriteArray [i].material.GetFloat ("_FlashAmount"), 0f, 0.12f);
			}
		}else{
			 LeanTween.value (targetSprite.gameObject, FadeImage, targetSprite.material.GetFloat ("_FlashAmount"), 0f, 0.12f);
		}
	}

	void FadeImage(float fadeValue){
		if (targetSpriteArray.Length > 0) {
			for (int i = 0; i < targetSpriteArray.Length; i++) {
				targetSpriteArray [i].material.SetFloat("_FlashAmount",fadeValue);
			}
		}else{
			targetSprite.material.SetFloat("_FlashAmount",fadeValue);
		}
	}

}
}
