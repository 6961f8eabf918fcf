/*
 * Repeats a hop every 1.5 seconds: tween to Y 8, then back to 0 after 0.21 seconds.
 */
using UnityEngine;

public class AutoShake : MonoBehaviour
{
	private RectTransform rect;

	private void Start()
	{
		rect = GetComponent<RectTransform>();
		autoShake();
	}

	private void autoShake()
	{
		LeanTween.moveY(rect, 8f, 0.2f);
		LeanTween.moveY(rect, 0f, 0.2f).setDelay(0.21f);
		Invoke("autoShake", 1.5f);
	}
}
