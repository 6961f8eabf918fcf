/*
 * Fills one employee card on the staff page and handles its clicks and drags. Setup colours the
 * name by rarity, picks a sprite sheet by rarity and shows unleveled employees as a black
 * silhouette named ???. OnClick opens info only for leveled employees. Because the card catches
 * drags, OnDrag pushes the horizontal pointer movement into the ScrollRect's velocity.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class StaffPageEmployeeObject : MonoBehaviour {
    
    public Image EmployeeIcon;
    public Text Name;
    public Text Level;

    public ScrollRect scrollRect;

    DataObject.UserEmployee cacheUE;

    private bool isMoved = false;
    private Vector3 lastPos;
    private Color color_Leg = new Color(1f,0.2509804f,0.2509804f);
    private Color color_Epic = new Color(0.72156864f,0.38039216f,0.90588236f);
    private Color color_Rare = new Color(1,0.764705882352941f,0);
    private Color color_Common = Color.white;
    private bool firstFrame = true;
    public void Setup (DataObject.UserEmployee ue) {

		cacheUE = ue;
        // Rarity 1 to 4 maps to common, rare, epic and legendary colours; any other value keeps
        // the current colour.
        switch((int)ue.getEmployeeRarity()){
                case 1:
                    Name.color = color_Common;
                break;
                case 2:
                    Name.color = color_Rare;
                break;
                case 3:
                    Name.color = color_Epic;
                break;
                case 4:
                    Name.color = color_Leg;
                break;
        }
        
        // Rarity above 1 uses the character sheet indexed by employee ID; otherwise the minion
        // sheet is indexed by face ID. Both IDs are 1-based.
        if((int)cacheUE.getEmployeeRarity() > 1){
            EmployeeIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.characterStandSC).GetSprite((int)ue.getEmployeeID() - 1);
        }else{
            EmployeeIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand).GetSprite((int)ue.getEmployeeCommonFaceId()-1);
        }
        if(Application.platform == RuntimePlatform.IPhonePlayer ||  GameStartUpManager.GetInstance().isIOSCharMode){
            if((int)ue.getEmployeeID() == 1){
                EmployeeIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand).GetSprite(13);
            }
        }
		if ((int)cacheUE.getEmployeeLevel () > 0) {
			EmployeeIcon.color = Color.white;
            Name.text = GameText.getInstance().GetEmployeeName((int)ue.getEmployeeID());
			Level.text = "Lv. " + cacheUE.getEmployeeLevel();
		} else {
			Name.text = "???";
			Level.text = string.Empty;
			EmployeeIcon.color = Color.black;
		}
        // This runs after the final sprite is chosen, so the image matches that sprite's size.
        EmployeeIcon.SetNativeSize();
	}

	public void OnClick () {
		if ((int)cacheUE.getEmployeeLevel () > 0) {
			StaffPageManager.GetInstance ().ShowInfo (cacheUE);

		} else {
			StaticHelper.ShowPopUpMessage ("This talent is not found");
		}
	}

	public void OnPointerDown(){
		isMoved = false;
		firstFrame = true;
	}
	public void OnDrag(){
		isMoved = true;

		if(firstFrame){
			lastPos = Input.mousePosition;
            // Overscrolled positions are pulled just inside 0 to 1 before the drag takes over.
            if(scrollRect.horizontalNormalizedPosition > 1){
                scrollRect.horizontalNormalizedPosition = 0.99f;
            }else if(scrollRect.horizontalNormalizedPosition < 0){
                scrollRect.horizontalNormalizedPosition = 0.01f;
            }
			firstFrame = false;
		}else{
			Vector3 currentPos = Input.mousePosition;
			// Movement is scaled by screen width: 10 pixels on a 1080-wide screen gives 9.26, so
			// the velocity is about 231.
			float p =  ((currentPos.x-lastPos.x)/Screen.width)*1000.0f;
			scrollRect.velocity = new Vector2(p*25f,0);
			lastPos = Input.mousePosition;
		}
	}
}
