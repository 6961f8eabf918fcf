using UnityEngine;

/// <summary>
/// Pulses its object's scale up and down while enabled, to draw the eye; Stop ends the pulse so
/// the caller can take over the scale.
/// </summary>
public class SelfPumpingImage : MonoBehaviour
{
	public float pumpScale = 1.1f;
	public float pumpTime = 0.5f;

	private Vector3 baseScale;

	void Awake()
	{
		baseScale = transform.localScale;
	}

	void OnEnable()
	{
		PumpUp();
	}

	void OnDisable()
	{
		Stop();
	}

	private void PumpUp()
	{
		LeanTween.scale(gameObject, baseScale * pumpScale, pumpTime).setEase(LeanTweenType.easeInOutQuad);
		Invoke("PumpDown", pumpTime);
	}

	private void PumpDown()
	{
		LeanTween.scale(gameObject, baseScale, pumpTime).setEase(LeanTweenType.easeInOutQuad);
		Invoke("PumpUp", pumpTime);
	}

	public void Stop()
	{
		CancelInvoke("PumpUp");
		CancelInvoke("PumpDown");
		LeanTween.cancel(gameObject);
	}
}
