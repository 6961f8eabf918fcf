/*
 * Feeds an EnhancedScroller a fixed list of ten identical DummyObject cells, each as tall as the
 * prefab template. Start calls Setup, which zeroes the z position of the sibling named Container
 * and moves the template off to x 3000. Setup then registers this object as the delegate and
 * reloads the scroller.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class DummyController : MonoBehaviour, IEnhancedScrollerDelegate
{
	public EnhancedScroller myScroller;
	public DummyObject ListObject_pf;

	private int listSize = 10;

	void Start() {
        Setup();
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
		DummyObject cellView = scroller.GetCellView (ListObject_pf) as DummyObject;
		// Recycled cells get their z reset to 0, while x and y stay.
		cellView.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (cellView.GetComponent<RectTransform> ().anchoredPosition3D.x, cellView.GetComponent<RectTransform> ().anchoredPosition3D.y , 0f);
		return cellView;
	}

	public void Setup(){
		Vector3 _vc = transform.parent.Find ("Container").GetComponent<RectTransform> ().anchoredPosition3D;
		transform.parent.Find ("Container").GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (_vc.x,_vc.y,0f);
		ListObject_pf.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (3000, 0, 0);
		myScroller.Delegate = this;
		myScroller.ReloadData();
	}
}
