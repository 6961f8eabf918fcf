/*
 * Fills one recycled leaderboard row. The controller passes a record's fields into Setup, which
 * stores them and immediately writes the rank, name, score, page label, CEO head portrait and flag
 * into the linked image and text slots.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using AssemblyCSharp;

public class LeaderObject : EnhancedScrollerCellView{

	public ScrollRect scrollRect;
	public LeaderController controller;
	public TopChartManager topChartManager;

	public ImageTextLinker2D ITL;

	private int dataIndex;
	private double theId;
	private string name;
	private double theScore;
	private double theCeoId;
	private double theFlagId;
	private int pageId;

	/// <summary>
	/// The controller calls this for each visible row. The incoming CEO id is stored plus one, so a
	/// list value of 3 looks up employee 4 and the list default of 1 looks up employee 2.
	/// </summary>
	public void Setup(int _dataIndex, double _theId, string _name, double _theScore, int _pageId, double _theCeoId, double _flagId){
		dataIndex = _dataIndex;
		theId = _theId;
		name = _name;
		theScore = _theScore;
		pageId = _pageId;
		theCeoId = _theCeoId + 1;
		theFlagId = _flagId;
		dataInput ();
	}

	private void dataInput(){

		// Rank text is one-based: dataIndex 0 shows rank 1.
		ITL.PutText (0, MelsatixUtils.rankNumber (dataIndex + 1));
		ITL.PutText (1, name);
		ITL.PutText (2, theScore);



		if (pageId == 1) {
			ITL.PutText (3, GameText.getInstance ().langMap [100269]);
		} else if (pageId == 2) {
			ITL.PutText (3, GameText.getInstance ().langMap [100270]);
		} else if (pageId == 3) {
			ITL.PutText (3, GameText.getInstance ().langMap [100271]);
		}

		// A stored id of zero or below, which comes from an incoming id of -1 or less, falls back
		// to employee 1 for the lookup below.
		if (theCeoId <= 0) {
			theCeoId = 1; // default
		}
			
		string path;
		DataObject.UserEmployee theEmployee = StaticHelper.GetUserProfile().getUserEmployeeMap()[(int)theCeoId];


		// Employees with rarity above 1 use a staff portrait folder named by the CEO id. All
		// others use a minion folder named by the employee's common face id.
		if (StaticHelper.GetUserProfile().getUserEmployeeMap() [(int)theCeoId].getEmployeeRarity() > 1) {
			path = "Melsatix/CharImage/Staff_" + theCeoId.ToString () + "/Head";
		} else {
			path = "Melsatix/MinionImage/minion_" + theEmployee.getEmployeeCommonFaceId () + "/Head";
		}

		// On iPhone, or when the iOS character mode flag is set, employee ID 1 is shown with a
		// fixed minion head instead.
		if ( Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode ) {
			if ( (int)theEmployee.getEmployeeID() == 1 ) {
				path = "Melsatix/MinionImage/minion_14/Head";
			}
		}

		// The sprite at index 1 of the loaded set is used, so the resource path must yield at
		// least two sprites.
		Object[] tempObjects = Resources.LoadAll<Sprite>(path);
		SpriteChooser tempIconList = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.characterStandSC);
		ITL.ChangeSpriteWithSize (0, (Sprite)tempObjects[1]);

		ITL.ChangeSpriteWithSize (1, (int)theFlagId);

		if (pageId == 1) {
			ITL.PutText (3, GameText.getInstance ().langMap [100269]);
		} else if (pageId == 2) {
			ITL.PutText (3, GameText.getInstance ().langMap [100270]);
		} else if (pageId == 3) {
			ITL.PutText (3, GameText.getInstance ().langMap [100271]);
		}
	}


}
