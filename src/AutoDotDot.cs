/*
 * Shows a Text's original string followed by a growing run of dots, redrawn every 0.3 seconds by a
 * packWord call that keeps rescheduling itself. Awake captures the base string, then Go or
 * autoStart begins the cycle, and Stop cancels any pending Go or packWord call.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoDotDot : MonoBehaviour
{
	public bool autoStart;

	public Text theText;

	private string tempword;

	private string plusWord;

	private int count;
	
	private void Awake()
	{
		if (theText == null && GetComponent<Text>() != null)
		{
			theText = GetComponent<Text>();
		}
		if (theText != null)
		{
			// Base string captured once; each redraw overwrites the Text with this plus dots.
			tempword = theText.text + string.Empty;
		}
		else
		{
			Debug.LogError("There is No Text in " + gameObject.name + " of script AutoDotDot.cs");
		}
	}

	private void Start()
	{
		if (autoStart)
		{
			if (gameObject.GetComponents<AssemblyCSharp.LanguageSwitcher>() != null)
			{
				Invoke("Go", 0.2f);
			}
			else
			{
				Go();
			}
		}
	}

	public void Go()
	{
		Invoke("packWord", 0.3f);
	}

	private void packWord()
	{
		plusWord = string.Empty;
		for (int i = 0; i < count; i++)
		{
			plusWord += ".";
		}
		theText.text = tempword + plusWord;
		// count cycles 0 to 4: after four dots it becomes 5, fails the test and resets to 0.
		count++;
		count = ((count <= 4) ? count : 0);
		Invoke("packWord", 0.3f);
	}
	
	public void Stop()
	{
		if (IsInvoking("packWord"))
		{
			CancelInvoke("packWord");
		}
		if (IsInvoking("Go"))
		{
			CancelInvoke("Go");
		}
	}
}
