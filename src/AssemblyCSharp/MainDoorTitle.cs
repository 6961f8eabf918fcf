/*
 * Holds the title label on the main door and a static handle to itself, set in Awake, so the
 * rename dialog can change and animate the label.
 */
using UnityEngine;
using TMPro;
using DataObject;

namespace AssemblyCSharp
{
	public class MainDoorTitle : MonoBehaviour
	{
		static MainDoorTitle instance;
		public TextMeshPro TitleLabel;

		public static MainDoorTitle GetInstance()
		{
			return instance;
		}

		public void EnterName(string name)
		{
			TitleLabel.text = name;
		}


		void Awake()
		{
			instance = this;
		}

		public void OnClickName()
		{
			if(TowerFloorScript.GetInstance().GetIsSingleFloor())
				return;

			// The rename dialog opens only outside the tutorial and with GetTutorNum at -999. The
			// title punch and the sound run in either case.
			if(TowerFloorScript.GetInstance().GetIsTutor() == false && TowerFloorScript.GetInstance().GetTutorNum() == -999)
				PopUpBoxScript.CallOutChangeName();

			PunchTheTitle();
			
			// ゲーム音SE
			SoundFXManager.GetInstance().PlayPopUpCute();
		}

		public void PunchTheTitle()
		{
			LeanTween.scale(TitleLabel.gameObject, new Vector3(1.136722f, 1.309662f, 1f), 0.5f).setEase(LeanTweenType.punch);
		}
	}
}
