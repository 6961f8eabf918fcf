/*
 * Animates a hint box in and out. ShowDetail pops the box up from zero scale and fades in the
 * backdrop to 70% alpha and the content. OnClickOK reverses these tweens.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class ZoomManagerAbilityHint : MonoBehaviour
	{

		#region Tap Hint Method

		public RectTransform background;
		public RectTransform boxBG;//The scale pivot
		public CanvasGroup content;//The fading box

		public void ShowDetail()
		{

			SoundFXManager.GetInstance ().PlayPopBright ();
			LeanTween.scale (boxBG.gameObject, Vector3.one, .5f).setFrom (Vector3.zero);
			LeanTween.alpha (background, .7f, .4f).setFrom (0);
			LeanTween.alphaCanvas (content , 1f, .6f).setFrom (0);

		}

		public void OnClickOK()
		{
			SoundFXManager.GetInstance ().PlayPopExit ();
			LeanTween.alpha (background, 0, .4f);
			LeanTween.scale (boxBG, Vector3.zero, .4f);
			// Cleanup waits for the content fade, so the object is destroyed only after the exit
			// animation ends.
			LeanTween.alphaCanvas (content, 0, .4f).setOnComplete(() => {
				PopUpBoxScript.KillAbilityHint();
				Destroy (gameObject);
			});
		}
		#endregion

	}
}
