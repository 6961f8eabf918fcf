/*
 * Shows received app requests in an EnhancedScroller, one cell for each request that passes a
 * filter. Setup zeroes the z of the sibling Container and keeps requests whose State casts to 0
 * and whose Object id equals FBook.GetFriendPointID(). It sets the cell count to the number kept,
 * moves the template to x 3000 and reloads. GetCellView then binds each cell to final_list at its
 * data index.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GetGiftController : MonoBehaviour, IEnhancedScrollerDelegate
{
	public EnhancedScroller myScroller;
	public GetGiftObject ListObject_pf;
	public FBbookManager FBook;

	List<FB_AppRequest> cashe_list;
	List<FB_AppRequest> final_list = new List<FB_AppRequest>();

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
		GetGiftObject cellView = scroller.GetCellView (ListObject_pf) as GetGiftObject;
		cellView.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (cellView.GetComponent<RectTransform> ().anchoredPosition3D.x, cellView.GetComponent<RectTransform> ().anchoredPosition3D.y , 0f);
		cellView.Setup (dataIndex,final_list[dataIndex]);
		return cellView;
	}

	public void Setup(List<FB_AppRequest> _giftList){
		Vector3 _vc = transform.parent.Find ("Container").GetComponent<RectTransform> ().anchoredPosition3D;
		transform.parent.Find ("Container").GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (_vc.x,_vc.y,0f);

		// Cleared first so that a repeat Setup does not add the same requests twice.
		final_list.Clear ();
		string _id = FBook.GetFriendPointID ();
		foreach (FB_AppRequest _tf in _giftList) {
			// Requests with a null Object are skipped before the id is read.
			if ((int)_tf.State == 0 && _tf.Object != null && _tf.Object.Id == _id) {
				final_list.Add (_tf);
			}
		}

		cashe_list = _giftList;
		listSize = final_list.Count;
		ListObject_pf.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (3000, 0, 0);
		myScroller.Delegate = this;
		myScroller.ReloadData();
	}
}
