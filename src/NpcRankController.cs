/*
 * Supplies the rank list scroller. makeList builds one profile for the player, then one per entry
 * in the rich-rank table. The EnhancedScroller calls the delegate methods to get the count, the
 * size and a recycled NpcRankObject cell for each entry. Setup must run before the scroller shows
 * data: it rebuilds the list, installs this object as delegate and reloads while keeping the
 * scroll position.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

using DataObject;
using AssemblyCSharp;

using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;

public class NpcRankController : MonoBehaviour, IEnhancedScrollerDelegate {
	public EnhancedScroller myScroller;                    // Reference to the EnhancedScroller component. This is used to set the delegate and reload the data.
	public NpcRankObject ListObject_pf;                   // Reference to the cell prefab. This is used when retrieving new cell view instances.
	private List<UserProfile> npcList = new List<UserProfile>();    // The data for the scroller.
	private int listSize = 10;
	

	void Start() {
		// Requires a sibling named "Container" under the parent; its z is set to 0 while x and y
		// are kept.
		Vector3 temp = transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D;
		transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(temp.x, temp.y, 0);
	}

	public int GetNumberOfCells(EnhancedScroller scroller) {
		return npcList.Count;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
		// Every cell has the template's width, which makes the list lay out horizontally by width.
		return ListObject_pf.GetComponent<RectTransform>().rect.width;
	}
	
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
		// get a cell from the scroller's recycling system
		NpcRankObject cellView = scroller.GetCellView(ListObject_pf) as NpcRankObject;
		// Recycled cells can carry any z, so it is reset to 0.
		cellView.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(cellView.GetComponent<RectTransform>().anchoredPosition3D.x,
		                                                                        cellView.GetComponent<RectTransform>().anchoredPosition3D.y,
		                                                                        0);
		cellView.Setup(dataIndex, npcList[dataIndex]);
		return cellView;
	}

	public void Setup() {
		makeList();

		ListObject_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3000, 0, 0);
		// Saved and restored around ReloadData so reopening the box keeps the user's place.
		float scrollPos = myScroller.ScrollPosition;
		myScroller.Delegate = this;
		myScroller.ReloadData();
		myScroller.ScrollPosition = scrollPos;
	}

	private void makeList() {
		npcList = new List<UserProfile>();
		UserProfile thisUser = StaticHelper.GetUserProfile();
		npcList.Clear();
		Dictionary<int, ObscuredLong> npcDic = RichRankDatabase.getInstance().GetRichList();
		// Runs 0..Count inclusive, so the list has Count + 1 entries; only the count of the rich
		// list is used, not its values.
		for( int i =0; i <= npcDic.Count; i ++ ) {
			UserProfile UP = new UserProfile();
			if( i == 0 ) {
				UP.setUserDisplayName(thisUser.getUserTowerName());
				UP.setUserOfficeLv(thisUser.getUserOfficeLv());
			}
			else {
				// Names run in reverse and office levels rise. With Count 3 the list is the
				// player, then name 3 at 5F, name 2 at 6F and name 1 at 7F.
				UP.setUserDisplayName(GameText.getInstance().GetRichRankName(npcDic.Count - i + 1));
				UP.setUserOfficeLv(i + 4);
			}
			// The level field holds the list position; 0 marks the player row for NpcRankObject.
			UP.setUserLv(i);
			npcList.Add(UP);
		}
	}
}
