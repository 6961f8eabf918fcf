/*
 * Acts as the EnhancedScroller's delegate for a list of requests. The cell count is the list
 * length, every cell takes the prefab's height, and each recycled ReplyObject is filled with the
 * request at its index. Setup zeroes the z of the sibling Container, parks the prefab at x 3000,
 * and enables the scroller only for a non-empty list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;


public class ReplyController : MonoBehaviour, IEnhancedScrollerDelegate
{	
	//////////////// VARIABLES ///////////
	
	public EnhancedScroller myScroller;
	public ReplyObject ListObject_pf;
	private FB_AppRequest showingRequest;
	List<FB_AppRequest>waitList = new List<FB_AppRequest>();
	private int listSize = 10;
	
	//////////////// STANDARD METHODS ///////////
	
	void Awake()
	{
		// The template prefab is kept offscreen at x 3000 so it never shows among the live cells.
		ListObject_pf.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3(3000, 0, 0);
	}
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return waitList.Count;
	}
	
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		return ListObject_pf.GetComponent<RectTransform> ().rect.height;
	}
	
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		ReplyObject cellView = scroller.GetCellView(ListObject_pf) as ReplyObject;
		// Only the z position is reset to 0, so recycled cells stay on the canvas plane.
		cellView.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (cellView.GetComponent<RectTransform>().anchoredPosition3D.x, cellView.GetComponent<RectTransform>().anchoredPosition3D.y, 0f);
		cellView.Setup (dataIndex, waitList[dataIndex]);
		return cellView;
	}
				
	public void Setup(List<FB_AppRequest> _waitList)
	{
		waitList = _waitList;
		Vector3 container = transform.parent.Find ("Container").GetComponent<RectTransform> ().anchoredPosition3D;
		transform.parent.Find ("Container").GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (container.x, container.y, 0);
		ListObject_pf.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (3000, 0, 0);
		if(_waitList.Count != 0)
		{
			myScroller.gameObject.SetActive (true);
			// The delegate is set before ReloadData so the scroller queries this controller.
			myScroller.Delegate = this;
			myScroller.ReloadData ();
		}
		else
		{
			// An empty list hides the scroller without reloading it.
			myScroller.gameObject.SetActive (false);
		}
	}
}
