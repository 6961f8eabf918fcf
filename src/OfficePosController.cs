/*
 * Feeds an EnhancedScroller with office position rows. MakeList fills two parallel lists,
 * positions and their ids, which must keep the same length and order because GetCellView reads
 * both at the same dataIndex. Setup rebuilds the lists and reloads the scroller. OpenPos spends
 * coins to raise the employee cap and calls Setup again so the rows and the unlock cost follow the
 * new cap.
 */
using UnityEngine;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using System;
using System.Collections.Generic;

public class OfficePosController : MonoBehaviour, IEnhancedScrollerDelegate 
{
	public EnhancedScroller myScroller;
	public OfficePosObject ListObject_pf;
	
	List<DataObject.UserPosition> up_map = new List<DataObject.UserPosition>();
	List<int> pos_id = new List<int>();

	/// <summary>
	/// Cost of the next locked position; it keeps its start value of 99999 until MakeList finds
	/// such a position.
	/// </summary>
	ObscuredInt theCost = 99999;
	
	private int listSize = 10;

	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		// The cell count comes from up_map, so listSize plays no part here.
		return up_map.Count;
	}
	
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) 
	{
		// Every row takes the prefab's height.
		return ListObject_pf.GetComponent <RectTransform>().rect.height;
	}        
	
	// This Cellview is called for each cell in the scroller
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		OfficePosObject cellView = scroller.GetCellView(ListObject_pf) as OfficePosObject;
		
		// Zeroing z keeps recycled cells flat on the canvas plane.
		cellView.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(cellView.GetComponent<RectTransform>().anchoredPosition3D.x, cellView.GetComponent<RectTransform>().anchoredPosition3D.y, 0);
		
		cellView.Setup (dataIndex, up_map[dataIndex], pos_id[dataIndex]);
		
		return cellView;
	}
	
	public void Setup ()
	{
		Vector3 cachedPos = transform.parent.Find("Container").GetComponent <RectTransform>().anchoredPosition3D;
		transform.parent.Find("Container").GetComponent <RectTransform>().anchoredPosition3D = new Vector3 (cachedPos.x, cachedPos.y, 0);
		
		// The template prefab is parked at x 3000 so it stays out of view.
		ListObject_pf.GetComponent <RectTransform>().anchoredPosition3D = new UnityEngine.Vector3(3000, 0, 0);
		this.MakeList();
		
		myScroller.Delegate = this;
		myScroller.ReloadData();
	}
	
	public void MakeList ()
	{
		Dictionary<int, DataObject.UserPosition> pos_map = EmployeeDatabase.getInstance().GetPositionMap();
		DataObject.UserProfile up = StaticHelper.GetUserProfile();
		up_map.Clear();
		pos_id.Clear();
		
		// Row order is position 1 first, then the locked position at the cap, then unlocked
		// positions from cap - 1 down to 2; with cap 5 and 8 positions the ids are 1, 5, 4, 3, 2.
		up_map.Add(pos_map[1]);
		pos_id.Add(1);
		
		// Once the cap passes the number of positions, there is no locked row to add.
		if((int)up.getUserEmployeeCap() <= pos_map.Count)
		{
			up_map.Add (pos_map[(int)up.getUserEmployeeCap()]);
			pos_id.Add((int)up.getUserEmployeeCap());
			theCost = (int)pos_map[(int)up.getUserEmployeeCap()].getPositionUnlockCost();
		}
		
		for(int i = (int)up.getUserEmployeeCap() - 1; i>= 2; i--)
		{		
			up_map.Add(pos_map[i]);
			pos_id.Add (i + 0);
		}
	}
	
	public void OpenPos()
	{
		DataObject.UserProfile up = StaticHelper.GetUserProfile();
		// A cap beyond the map size means every position is already open, so nothing is charged.
		if((int)up.getUserEmployeeCap() > EmployeeDatabase.getInstance().GetPositionMap().Count)
			return;
		if(up.getUserCoins() >= theCost)
		{
			StaticHelper.addUserProfileValue_Coin(0 - (int)theCost);
			// The cap rises only after the coins are taken, and Setup then recomputes the rows and
			// theCost.
			up.setUserEmployeeCap(up.getUserEmployeeCap() + 1);
			this.Setup();
		}
		else
		{
			StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100108]);
		}
	}
	
	void Assign ()
	{
	}
}
