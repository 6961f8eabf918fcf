/*
 * Feeds an EnhancedScroller a fixed list of 10 upgrade cells. Every cell is the prefab's height,
 * taken from the prefab's rect.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;

public class UpgradeListController : MonoBehaviour, IEnhancedScrollerDelegate {

	public EnhancedScroller myScroller;

	public UpgradeListObject ListObject_pf;

	int listSize = 10;
	
	// Use this for initialization
	void Start () {
		Setup ();
	}

	public int GetNumberOfCells(EnhancedScroller scroller){
		return listSize;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex){
		return ListObject_pf.GetComponent<RectTransform> ().rect.height;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex){
		UpgradeListObject cellView = scroller.GetCellView (ListObject_pf) as UpgradeListObject;
		// Sets the recycled cell's z to 0 while keeping its x and y.
		cellView.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (cellView.GetComponent<RectTransform> ().anchoredPosition3D.x, cellView.GetComponent<RectTransform> ().anchoredPosition3D.y, 0);
		return cellView;
	}

	public void Setup(){
		// Moves the template prefab out to x 3000. The delegate is assigned before ReloadData
		// because the reload asks it for the cell count, sizes and views.
		ListObject_pf.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (3000, 0, 0);

		//EnhancedScrollerCRl code
		myScroller.Delegate = this;
		myScroller.ReloadData ();
	}
}
