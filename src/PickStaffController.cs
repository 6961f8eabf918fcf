/*
 * Shows collected staff in rows of six inside an EnhancedScroller. MakeList keeps employees with
 * level above 0 that are marked found, and sets listSize to the number of rows, rounded up.
 * GetCellView slices the six employees for a row and passes them to the cell. Setup must run
 * MakeList before ReloadData because the scroller asks for the cell count, which comes from
 * listSize.
 */
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using System;
using System.Collections.Generic;

public class PickStaffController : MonoBehaviour, IEnhancedScrollerDelegate 
{
	public EnhancedScroller myScroller;
	public PickStaffObject ListObject_pf;
	
	List<DataObject.UserEmployee> ueList = new List<DataObject.UserEmployee>();

	/// <summary>
	/// 10 applies only until MakeList runs.
	/// </summary>
	private int listSize = 10;

	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return listSize;
	}
	
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) 
	{
		return ListObject_pf.GetComponent <RectTransform>().rect.height;
	}        
	
	// This Cellview is called for each cell in the scroller
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		PickStaffObject cellView = scroller.GetCellView(ListObject_pf) as PickStaffObject;
		
		cellView.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(cellView.GetComponent<RectTransform>().anchoredPosition3D.x, cellView.GetComponent<RectTransform>().anchoredPosition3D.y, 0);
		
		int catchSize = 6;
		List<DataObject.UserEmployee> psList = new List<DataObject.UserEmployee>();
		// The first slot is read without a bound check, and later slots only while in range; with
		// 14 employees, row 2 gets indices 12 and 13.
		psList.Add(ueList[dataIndex * catchSize]);
		
		if(dataIndex * catchSize + 1 < ueList.Count)
		{
			psList.Add(ueList[dataIndex * catchSize + 1]);
		}
		
		if(dataIndex * catchSize + 2 < ueList.Count)
		{
			psList.Add(ueList[dataIndex * catchSize + 2]);
		}
		
		if(dataIndex * catchSize + 3 < ueList.Count)
		{
			psList.Add(ueList[dataIndex * catchSize + 3]);
		}
		
		if(dataIndex * catchSize + 4 < ueList.Count)
		{
			psList.Add(ueList[dataIndex * catchSize + 4]);
		}
		
		if(dataIndex * catchSize + 5 < ueList.Count)
		{
			psList.Add(ueList[dataIndex * catchSize + 5]);
		}
		
		cellView.Setup (dataIndex, psList);
		
		return cellView;
	}
	
	public void Setup ()
	{
		Vector3 cachedPos = transform.parent.Find("Container").GetComponent <RectTransform>().anchoredPosition3D;
		transform.parent.Find("Container").GetComponent <RectTransform>().anchoredPosition3D = new Vector3 (cachedPos.x, cachedPos.y, 0);
		
		ListObject_pf.GetComponent <RectTransform>().anchoredPosition3D = new UnityEngine.Vector3(3000, 0, 0);
		this.MakeList();
		
		myScroller.Delegate = this;
		myScroller.ReloadData();
	}
	
	public void MakeList ()
	{
		DataObject.UserProfile up = StaticHelper.GetUserProfile();
		
		ueList.Clear();
		
		foreach(DataObject.UserEmployee ue in up.getUserEmployeeMap().Values)
		{
			if((int)ue.getEmployeeLevel() > 0 && ue.getEmployeeIsFound() ) 
			{
				ueList.Add(ue);
			}
		}
		
		// 14 / 6 truncates to 2 and the remainder 2 lifts it to 3 rows, while 12 gives exactly 2.
		listSize = (int)(ueList.Count / 6.0f);
		
		if(ueList.Count % 6 > 0)
		{
			listSize++;
		}
	}
}
