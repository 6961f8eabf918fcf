/*
 * Dialog for renaming the player's tower. Open fills both text fields with the stored tower name
 * and slides the panel in. ConfirmChangeName checks the name, stores and saves it, updates the
 * door title and closes. Close slides the panel away and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;
namespace AssemblyCSharp
{
	public class ChangeNameBoxScript : MonoBehaviour
	{
		public Image background;
		public RectTransform movable;
		public Text fieldName;
		public InputField inputField;

		public void Open()
		{
			// ゲーム音SE
			SoundFXManager.GetInstance().PlayPopUpCute();
			
			movable.gameObject.SetActive(true);

			string name = StaticHelper.GetUserProfile().getUserTowerName();
			this.fieldName.text = name;
			this.inputField.text = name;

			LeanTween.move(movable, Vector3.zero, 0.5f);
			LeanTween.alpha(background.rectTransform, 0.66f, 0.5f).setFrom(0f);
		}

		public void ConfirmChangeName()
		{
			// 名前が不正なら
			if(fieldName.text.Length < 1 || 12 < fieldName.text.Length)
			{
				SoundFXManager.GetInstance().PlayCancelButton();
				StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100282]);
				return;
			}

			DataObject.UserProfile profile = StaticHelper.GetUserProfile();

			profile.setUserTowerName(fieldName.text);

			// タイトルを変更する
			MainDoorTitle.GetInstance().EnterName(fieldName.text);

			StaticHelper.SaveUserProfile_Locally();

			// ゲーム音SE
			SoundFXManager.GetInstance().PlayMenuClick();

			this.Close();
			MainDoorTitle.GetInstance().PunchTheTitle();
		}

		public void Close()
		{
			PopUpBoxScript.KillChangeNameBox();
			// The 0.4 s fade ends before this 0.5 s move, whose completion destroys this object.
			LeanTween.move(movable, new Vector3(0f, 3000f, 0f), 0.5f).setOnComplete(()=>{
				GameObject.Destroy(this.gameObject);
			});
			LeanTween.alpha(background.rectTransform, 0f, 0.4f);
		}

	}
}
