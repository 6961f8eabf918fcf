/*
 * Bobs a RectTransform above and below its starting anchored Y with LeanTween. GoUp and GoDown
 * schedule each other through Invoke, so each leg starts just after the previous theTime-second
 * tween ends.
 */
using UnityEngine;

public class AutoFloater : MonoBehaviour
{
	public bool AwakeStart;

	public float theTime = 1.5f;

	public float Y_Distance;

	public float delay;

	private RectTransform rect;

	private Vector3 startPos;

	private void Start()
	{
		rect = GetComponent<RectTransform>();
		startPos = rect.anchoredPosition3D + Vector3.zero;
		if (AwakeStart)
		{
			Invoke("Play", delay);
		}
	}

	public void Play()
	{
		GoUp();
	}

	private void GoUp()
	{
		LeanTween.moveY(rect, startPos.y + Y_Distance, theTime).setEase(LeanTweenType.easeInOutQuad);
		Invoke("GoDown", theTime + 0.01f);
	}

	private void GoDown()
	{
		LeanTween.moveY(rect, startPos.y - Y_Distance, theTime).setEase(LeanTweenType.easeInOutQuad);
		Invoke("GoUp", theTime + 0.01f);
	}
}
