/*
 * Lists every FB_UserInfo passed to Setup in an EnhancedScroller, one SendGiftObject cell each.
 * Setup zeroes the z of the sibling Container, takes the list count as the cell count, moves the
 * template off to x 3000 and reloads. After that, GetCellView binds recycled cells to the user at
 * each data index.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SendGiftController : MonoBehaviour, IEnhancedScrollerDelegate
{
	public EnhancedScroller myScroller;
	public SendGiftObject ListObject_pf;

	List<FB_UserInfo> casheList;

	/// <summary>
	/// Replaced by the list length in Setup; GetCellView needs casheList set before any reload with
	/// this count.
	/// </summary>
	private int listSize = 10;

	void Start() {
	}

	public int GetNumberOfCells (EnhancedScroller scroller)
	{
		return listSize;
	}

	public float GetCellViewSize (EnhancedScroller scroller, int dataIndex)
	{
		return ListObject_pf.GetComponent<RectTransform> ().rect.height ;
	}

	public EnhancedScrollerCellView GetCellView (EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		SendGiftObject cellView = scroller.GetCellView (ListObject_pf) as SendGiftObject;
		cellView.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (cellView.GetComponent<RectTransform> ().anchoredPosition3D.x, cellView.GetComponent<RectTransform> ().anchoredPosition3D.y , 0f);
		cellView.Setup (dataIndex,casheList[dataIndex]);
		return cellView;
	}

	public void Setup(List<FB_UserInfo> _list){
		Vector3 _vc = transform.parent.Find ("Container").GetComponent<RectTransform> ().anchoredPosition3D;
		transform.parent.Find ("Container").GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (_vc.x,_vc.y,0f);

		casheList = _list;
		listSize = _list.Count;
		ListObject_pf.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (3000, 0, 0);
		myScroller.Delegate = this;
		myScroller.ReloadData();
	}
}
