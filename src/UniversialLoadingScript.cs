/*
 * Shows a shared loading overlay with a stepping spinner and dots, counting nested StartRotate
 * calls so it hides only once StopRotate has matched each one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UniversialLoadingScript : MonoBehaviour {

	public GameObject ShowObj;
	public Text LoadingText;
	public GameObject RotateImage;
	private bool isLoading=false;
	private int loadingCount=0;
	private int RotateCount=0;
	private static UniversialLoadingScript Instance;

	void Awake()
	{
		ShowObj.SetActive (false);
		isLoading = false;
		loadingCount = 0;
		// The last instance to wake is the one GetInstance returns.
		Instance = this;
	}

	public static UniversialLoadingScript GetInstance()
	{
		return Instance;
	}

	public void StartRotate()
	{
		if (isLoading) {
			loadingCount++;
			return;
		}
		isLoading = true;
		loadingCount = 1;
		ShowObj.SetActive (true);
		RotateCount = 0;
		LeanTween.rotateZ (RotateImage, 0.0f, 0.0f);
		InvokeRepeating("Rotate",0.0f,0.3f);
	}

	public void StopRotate()
	{
		loadingCount--;
		if (loadingCount > 0) {
			return;
		}
		CancelInvoke ("Rotate");
		isLoading = false;
		ShowObj.SetActive (false);
	}

	private void Rotate()
	{
		// RotateCount cycles from 0 to 4, which turns the image from 0 to 360° and shows one to
		// five dots; e.g. 2 gives 180° and "Loading...".
		RotateCount++;
		if (RotateCount > 4) {
			RotateCount = 0;
		}
		LeanTween.rotateZ (RotateImage, RotateCount * 90.0f, 0.3f);
		LoadingText.text = "Loading";
		for (int i = 0; i <= RotateCount; i++) {
			LoadingText.text += ".";
		}
	}

}
