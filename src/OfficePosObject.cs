/*
 * One row in the office position list. Setup stores the row's index, position and position id,
 * looks for the employee holding that id, then fills the view. The row at dataIndex 1 shows an
 * unlock panel cloned from OpenNewPos_pf with name, buff and cost. Other rows show OldPos with the
 * holder's level, name and portrait, or an empty state. PutChar and AssignManager let the player
 * seat a picked employee in this row's position.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class OfficePosObject : EnhancedScrollerCellView 
{
	public ScrollRect scrollRect;
	public OfficePosController controller;
	public ImageTextLinker2D ITL;
	public GameObject OpenNewPos_pf;
	public GameObject OldPos;
	
	int dataIndex;
	
	int posId;
	DataObject.UserPosition userPosition;
	DataObject.UserEmployee userEmployee;
	
	bool haveChar;
	
	GameObject openNewPos;

	public void Setup (int _dataIndex, DataObject.UserPosition _up, int _posId) 
	{
		dataIndex = _dataIndex;
		userPosition = _up;
		posId = _posId;

		this.checkHaveEmployee();
		this.dataInput (userPosition);
	}
	
	void checkHaveEmployee ()
	{
		DataObject.UserProfile up = StaticHelper.GetUserProfile();
		// Reset first because cells are recycled and may still hold the previous row's employee.
		haveChar = false;
		userEmployee =null;
		
		foreach(DataObject.UserEmployee ue in up.getUserEmployeeMap().Values)
		{
			// The first match wins and the loop stops there.
			if((int)ue.getEmployeePositionID() == posId)
			{
				userEmployee = ue;
				haveChar = true;
				break;
			}
		}
	}
	
	void dataInput (DataObject.UserPosition _up)
	{
		if(dataIndex == 1)
		{
			OldPos.SetActive(false);
			
			// The clone is made once per cell and kept across reuse until the cell shows a regular
			// row, which destroys it.
			if(openNewPos == null)
			{
				// The prefab is activated briefly so the clone starts active, then hidden again.
				OpenNewPos_pf.SetActive(true);
				
				openNewPos = GameObject.Instantiate(OpenNewPos_pf) as GameObject;
				openNewPos.transform.SetParent(transform);
				openNewPos.GetComponent <RectTransform>().anchoredPosition3D = Vector3.zero;
				openNewPos.transform.localScale = Vector3.one;
				OpenNewPos_pf.SetActive(false);
			}
			
			ImageTextLinker2D openNewPosITL = openNewPos.GetComponent<ImageTextLinker2D>();
			openNewPosITL.PutText(0, GameText.getInstance().GetPositionName(posId));
			openNewPosITL.PutText(1, GameText.getInstance().GetPositionBuff(posId, (int)userPosition.getPositionEffectValue()));
			openNewPosITL.PutText(2, AssemblyCSharp.FormatUtils.FormatCostNoSign((int)userPosition.getPositionUnlockCost()));
		}
		else
		{
			OldPos.SetActive(true);
			
			if(openNewPos != null)
			{
				GameObject.Destroy(openNewPos);
			}
			
			ITL.PutText(1, GameText.getInstance().GetPositionName(posId));
            ITL.PutText(3, GameText.getInstance().GetPositionBuff(posId, (int)userPosition.getPositionEffectValue()));
			
			if(haveChar)
			{
				ITL.OnlyOneActive(0);
				ITL.PutText(0, "Level " + userEmployee.getEmployeeLevel().ToString());
				ITL.PutText(2, GameText.getInstance().GetEmployeeName((int)userEmployee.getEmployeeID()));
				// Portrait index is employee id minus one, so employee 3 uses sprite 2.
				ITL.ChangeSprite(0, (int)userEmployee.getEmployeeID() - 1);
			}
			else
			{
				ITL.OnlyOneActive(1);
				ITL.PutText(2, string.Empty);
			}
			
		}
	}
	
	
	//pick staff to work here
	public void PutChar (int id)
	{
		DataObject.UserProfile up = StaticHelper.GetUserProfile();
		// The new employee is assigned first, and the previous holder is then set to position 0.
		up.getUserEmployeeMap()[id].setEmployeePositionID(posId);
		
		//remove the old assignment
		if(userEmployee != null && haveChar)
		{
			up.getUserEmployeeMap()[(int)userEmployee.getEmployeeID()].setEmployeePositionID(0);
		}
		
		StaticHelper.UpdateUserProfile(up);
		// Rebuilding the whole controller refreshes every row, not just this one.
		controller.Setup();
	}
	
	public void AssignManager()
	{
		DataObject.UserProfile up = StaticHelper.GetUserProfile();
		// -999 means no employee currently holds position 1.
		int oldManagerId = -999;
		foreach(DataObject.UserEmployee ue in up.getUserEmployeeMap().Values)
		{
			// If more than one employee holds position 1, the last one iterated is kept.
			if((int)ue.getEmployeePositionID() == 1)
			{
				oldManagerId = (int)ue.getEmployeeID();
			}
		}
		
		PopUpBoxScript.CallPickStaffPage(PutChar);
		
		if(oldManagerId != -999)
		{
			// The current manager is blocked in the picker and message 100140 is shown if chosen.
			PopUpBoxScript.SetPickStaffPage_ProblemId(oldManagerId, GameText.getInstance().langMap[100140]);
		}
	}
}
