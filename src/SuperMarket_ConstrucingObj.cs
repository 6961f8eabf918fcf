using System;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

/// <summary>
/// The building site of a resource shop at the entrance: counts down to the shop setting's finish
/// time and fills a bar over the build hours; PressOpen plays the opening once the shop opens.
/// </summary>
public class SuperMarket_ConstrucingObj : MonoBehaviour
{
	public Text timeText;
	public Image progressBar;
	public ParticleSystem openParticle;

	private DataObject.UserSetting cacheItem;
	private double buildingHours;

	/// <summary>
	/// _buildingTime is in hours and only scales the bar; the countdown reads the item's own
	/// finish time.
	/// </summary>
	public void Setup(DataObject.UserSetting _item, double _buildingTime)
	{
		cacheItem = _item;
		buildingHours = _buildingTime;
		// A repeated Setup restarts the one-second tick instead of adding a second one.
		CancelInvoke("timer1s");
		timer1s();
	}

	void timer1s()
	{
		TimeSpan left = StaticHelper.getTimeFromJavaLong(cacheItem.getItemFinishTime()) - UnbiasedTime.Instance.Now();
		double seconds = Math.Max(0d, left.TotalSeconds);
		timeText.text = FormatUtils.TimeInMinHour(seconds);
		progressBar.fillAmount = 1f - Mathf.Clamp01((float)(seconds / (buildingHours * 3600d)));
		if (seconds > 0d)
		{
			Invoke("timer1s", 1f);
		}
	}

	public void PressOpen()
	{
		CancelInvoke("timer1s");
		openParticle.Play();
		LeanTween.scale(gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.punch);
		SoundFXManager.GetInstance().PlayLevelUp();
	}
}
