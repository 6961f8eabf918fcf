/*
 * Dialog for the player's display name. It works like the tower-name dialog, but Open takes a
 * callback that runs once a valid name is saved, just before the panel closes.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;

namespace AssemblyCSharp
{
	public class ChangePlayerNameBoxScript : MonoBehaviour
	{
		public Image background;
		public RectTransform movable;
		public Text fieldName;
		public InputField inputField;
		ConfirmBoxScript.DispatchCallback callback;

		public void Open(ConfirmBoxScript.DispatchCallback cb)
		{
			// ゲーム音SE
			SoundFXManager.GetInstance().PlayPopUpCute();

			callback = cb;
			
			movable.gameObject.SetActive(true);
			
			string name = StaticHelper.GetUserProfile().getUserDisplayName();
			this.fieldName.text = name;
			this.inputField.text = name;
			
			LeanTween.move(movable, Vector3.zero, 0.5f);
			LeanTween.alpha(background.rectTransform, 0.66f, 0.5f).setFrom(0f);
		}

		public void ConfirmChangeName()
		{
			// 名前が不正なら
			if(fieldName.text.Length <= 0 || 20 < fieldName.text.Length)
			{
				SoundFXManager.GetInstance().PlayCancelButton();
				StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100287]);
				return;
			}
			
			DataObject.UserProfile profile = StaticHelper.GetUserProfile();
			profile.setUserDisplayName( StaticHelper.ReplaceHealthyName(fieldName.text) );

			StaticHelper.SaveUserProfile_Locally();

			// ゲーム音SE
			SoundFXManager.GetInstance().PlayMenuClick();

			// コールバック通知
			if(callback != null)
				callback();

			this.Close();
		}

		public void Close()
		{
			PopUpBoxScript.KillChangePlayerName();
			LeanTween.move(movable, new Vector3(0f, 3000f, 0f), 0.5f).setOnComplete(()=>{
				GameObject.Destroy(this.gameObject);
			});
			LeanTween.alpha(background.rectTransform, 0f, 0.4f);
		}

		void OnDestroy()
		{
			// Drops the callback reference once the Close tween destroys this object.
			callback = null;
		}
	}
}
