/*
 * A multiplication check that must be passed before the callback from Setup runs. makeQuestion
 * picks two factors and shows "a x b = ?". Each digit from addWord is appended and redrawn, and at
 * two digits Confirm runs by itself. A right answer invokes the callback and closes the popup,
 * while a wrong one clears the input and shows message 100309.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ParentCareScript : MonoBehaviour
{
	public RectTransform Movable;
	public ImageTextLinker2D ITL;
	
	int value1;
	int value2 = 2;
	
	string input_string;
	int answer ;
	
	Action callBack;

	public void Setup (Action _cb)
	{
		callBack = _cb;
		this.dataInput ();
	}
	
	public void Opening ()
	{
		this.GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
		this.GetComponent<Canvas>().overrideSorting = true;
		gameObject.GetComponent <RectTransform>().anchoredPosition3D = new UnityEngine.Vector3(0, 0, 0);
		
		Movable.anchoredPosition3D = new UnityEngine.Vector3(0, 2000, 0);
		LeanTween.moveY ( Movable, 0f, 0.4f).setEase( LeanTweenType.easeOutCubic);
		SoundFXManager.GetInstance().PlayPopUpCute();
	}
	
	public void Closing ()
	{
		LeanTween.moveY ( Movable, 2000f, 0.4f).setEase( LeanTweenType.easeInCubic).setOnComplete( () => 
		{
			GameObject.Destroy (gameObject);
		});
	}
	
	public void Exit ()
	{
		PopUpBoxScript.KillParentCare();
		SoundFXManager.GetInstance().PlayPopExit();
	}
	
	void dataInput ()
	{
		this.makeQuestion();
	}
	
	void makeQuestion ()
	{
		// Int Range excludes the upper bound, so each factor is 1 to 9 and the product 1 to 81.
		value1 = UnityEngine.Random.Range(1, 10);
		value2 = UnityEngine.Random.Range(1, 10);
		input_string = string.Empty;
		answer = -999;
		ITL.PutText(0, value1.ToString() + " x " + value2.ToString() + " = ?");
	}
	
	void setAnswer ()
	{
		Debug.Log(input_string.Length);
		ITL.PutText(0, value1.ToString() + " x " + value2.ToString() + " = " + input_string);
		// Only two digits trigger the check, so a one-digit product such as 2 x 3 = 6 needs
		// Confirm called directly or "06" typed, which Convert reads as 6.
		if(input_string.Length >= 2)
		{
			this.Confirm();
		}
		
	}
	
	public void addWord (int num)
	{
		input_string += num.ToString();
		this.setAnswer();
	}
	
	public void clearWord ()
	{
		input_string = string.Empty;
		ITL.PutText(0, value1.ToString() + " x " + value2.ToString() + " = ?");
	}
	
	public void Confirm ()
	{
		answer = Convert.ToInt32(input_string);
		Debug.Log (answer);
		if(answer == value1 * value2)
		{
			// The callback runs before Exit closes the popup.
			if(callBack != null)
			{
				callBack.Invoke();
			}
			this.Exit();
		}
		else
		{
			this.clearWord();
			StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100309]);
		}
	}
	
	public void SuperCancel ()
	{
		this.Exit();
	}
}
