/*
 * Feeds a vote list into an EnhancedScroller. Setup loads the entries from voteCampaignWhite,
 * makes this object the scroller's delegate and reloads it. The scroller then calls back for the
 * row count, the row height and each cell. Created cells are kept in VO_list so CheckPick can
 * refresh all their ticks together.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;
using EnhancedUI.EnhancedScroller;

public class VoteControlle : MonoBehaviour , IEnhancedScrollerDelegate{

	public EnhancedScroller myScroller;

	public VoteCampaignWhite voteCampaignWhite;

	public VoteObject ListObject_pf;

	/// <summary>
	/// Keyed from 1, so scroller row n reads key n+1.
	/// </summary>
	private Dictionary<int,UserTripping> theList = new Dictionary<int, UserTripping>();

	private List<VoteObject> VO_list = new List<VoteObject>();

	private int listSize = 10;

	void Start () {
	
	}

	void OnDestroy(){
		VO_list.Clear ();
	}

	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return theList.Count;
	}
	
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		// Every row uses the prefab's own height, so all rows are the same size.
		return ListObject_pf.GetComponent<RectTransform> ().rect.height;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		VoteObject cellView = scroller.GetCellView(ListObject_pf) as VoteObject;
		cellView.GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (cellView.GetComponent<RectTransform>().anchoredPosition3D.x, cellView.GetComponent<RectTransform>().anchoredPosition3D.y, 0);
		// Row 0 shows the entry under key 1.
		cellView.Setup(dataIndex,theList[dataIndex+1]);
		VO_list.Add(cellView);
		return cellView;
	}

	public void CheckPick(){
		foreach(VoteObject vo in VO_list){
			vo.CheckPicked();
		}
	}
		
	public void Setup(){
		Vector3 tempPos = base.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D;
		base.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(tempPos.x,tempPos.y,0);
		makeList ();

		ListObject_pf.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (3000,0,0);

		// Cleared before ReloadData so VO_list holds only the cells handed out by this reload.
		VO_list.Clear ();
		myScroller.Delegate = this;
		myScroller.ReloadData(); 
	}

	private void makeList(){
		theList = voteCampaignWhite.GetTestList ();
	}

}
