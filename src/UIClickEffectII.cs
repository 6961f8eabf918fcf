using UnityEngine;

/// <summary>
/// Gives a panel a short press feedback: it dips and springs back to the scale it woke with.
/// </summary>
public class UIClickEffectII : MonoBehaviour
{
	private Vector3 baseScale;

	void Awake()
	{
		baseScale = transform.localScale;
	}

	public void PressEffect()
	{
		LeanTween.scale(gameObject, baseScale, 0.3f).setFrom(baseScale * 0.9f).setEase(LeanTweenType.easeOutBack);
	}
}
