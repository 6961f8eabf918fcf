/*
 * One row of the pick-staff grid holding up to six employees. dataInput reuses pooled children
 * under Parent and adds new ones when a row needs more. It names each child after its employee id
 * and sets it up through SwapEmployeeObject.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;

public class PickStaffObject : EnhancedScrollerCellView 
{
	public ScrollRect scrollRect;
	public PickStaffController controller;
	public GameObject Object_Pf;
	public Transform Parent;
	
	int dataIndex;
	
	List<DataObject.UserEmployee> casheList;
	
	List<GameObject> ObjectList = new List<GameObject>();
	
	public void Setup (int _dataIndex, List<DataObject.UserEmployee> _list) 
	{
		dataIndex = _dataIndex;
		casheList = _list;
		this.dataInput(_list);
	}
	
	void dataInput (List<DataObject.UserEmployee> _list)
	{
		// The prefab is active while cloning so clones start active, then hidden again at the end.
		Object_Pf.SetActive(true);
		
		// Cell objects are made on demand and kept for reuse; leftover slots beyond _list.Count
		// are hidden.
		for(int i = 0; i < _list.Count; i++)
		{
			if(ObjectList.Count <= i)
			{
				GameObject go = GameObject.Instantiate(Object_Pf) as GameObject;
				go.transform.SetParent(Parent);
				ObjectList.Add(go);
			}
			
			SwapEmployeeObject sso = ObjectList[i].GetComponent<SwapEmployeeObject>();
			// The object name carries the employee id that PickStaffScript.PickChar parses back.
			ObjectList[i].name = _list[i].getEmployeeID().ToString();
			sso.Setup(_list[i], null);
			ObjectList[i].SetActive(true);
		}
		
		for(int i = _list.Count; i < ObjectList.Count; i++)
			ObjectList[i].SetActive(false);
		
		Object_Pf.SetActive(false);
	}
}
