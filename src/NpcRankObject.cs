/*
 * One cell in the rank list. Setup fills name and floor and uses level 0 to tell the player row
 * from NPC rows. Tapping an NPC row opens that tower and closes the boxes. Drag events feed the
 * parent ScrollRect a velocity from pointer movement.
 */
using UnityEngine;
using UnityEngine.UI;

public class NpcRankObject : EnhancedUI.EnhancedScroller.EnhancedScrollerCellView {
	public ScrollRect scrollRect;
	public Text NpcName;
	public Text Floor;
	public Image TowerImage;
	public Image NpcImage;
	public GameObject NpcBG;
	public GameObject PlayerBG;
	private DataObject.UserProfile cacheUP;
	
	public void Setup(int dataIndex, DataObject.UserProfile _up) {
		cacheUP = _up;
		NpcName.text = _up.getUserDisplayName();
		// Appends "F" to the office level, e.g. 7 becomes "7F".
		Floor.text = _up.getUserOfficeLv() + "F";
		NpcBG.SetActive(_up.getUserLv() != 0);
		PlayerBG.SetActive(_up.getUserLv() == 0);
		// Only NPC rows set images, so the player row leaves whatever sprites the recycled cell
		// had. Index 11 picks tower icon 2 and character 11.
		if( _up.getUserLv() != 0 ) {
			TowerImage.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.NpcTowerIconSC).GetSprite(dataIndex % 9);
			NpcImage.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.characterStandSC).GetSprite(dataIndex % 25);
		}
	}

	public void ShowNpcTower() {
		// Does nothing on the player row.
		if( cacheUP.getUserLv() != 0 ) {
			Debug.Log("LV = " + cacheUP.getUserLv());
			PopUpBoxScript.CallEnemyTower(cacheUP);
			exit();
		}
	}

	private void exit() {
		GuideMissionManager.GetInstnace().npcRankBoxScript.Exit();
		GuideMissionManager.GetInstnace().Exit();
	}

	private bool isMoved;
	private Vector3 lastPos;
	private bool firstFrame = true;
	public void OnPointerDown() {
		isMoved = false;
		firstFrame = true;
	}

	public void OnDrag() {
		isMoved = true;
		if( firstFrame ) {
			firstFrame = false;
			lastPos = Input.mousePosition;
			// On the first drag frame a position pushed outside 0..1 is pulled back to 0.99 or
			// 0.01.
			if( scrollRect.horizontalNormalizedPosition > 1.0f ) {
				scrollRect.horizontalNormalizedPosition = 0.99f;
			}
			else if( scrollRect.horizontalNormalizedPosition < 0 ) {
				scrollRect.horizontalNormalizedPosition = 0.01f;
			}
		}
		else {
			Vector3 offset = Input.mousePosition;
			// Horizontal move is scaled to screen width. With width 1000 and a 10px move, move is
			// 10 and velocity 250.
			float move = (offset.x - lastPos.x) / Screen.width * 1000;
			scrollRect.velocity = new Vector2(move * 25, 0);
			lastPos = Input.mousePosition;
		}
	}
}
