/*
 * Feeds an EnhancedScroller a fixed count of ten cells, each taken from the scroller's pool for
 * the IpoObject prefab. Setup, run from Start, zeroes the z of the sibling named Container and
 * moves the prefab to x 3000. It then sets itself as the scroller's delegate and reloads, after
 * which the scroller asks this class for the cell count, each cell's size and each cell view.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class IpoController : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller myScroller;

    public IpoObject ListObject_pf;
    public SpinBoardScript spinBoardScript;

    int listSize = 10;


    void Start()
    {
        Setup();
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return listSize;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every row takes the prefab's own rect height, so all rows are the same size and resizing
        // the prefab resizes every row.
        return ListObject_pf.GetComponent<RectTransform>().rect.height;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        IpoObject cellView = scroller.GetCellView(ListObject_pf) as IpoObject;
        // Only z is reset to 0; the x and y the scroller gave the view are kept.
        cellView.GetComponent<RectTransform>().anchoredPosition3D =
            new Vector3(cellView.GetComponent<RectTransform>().anchoredPosition3D.x,
            cellView.GetComponent<RectTransform>().anchoredPosition3D.y,
            0);

        return cellView;
    }

    public void Setup()
    {

        // Setup needs a child named Container under this object's parent; its x and y are kept and
        // only z is set to 0.
        var calcePos = transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D;
        transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(calcePos.x, calcePos.y, 0);

        ListObject_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3000, 0, 0);
        // The delegate has to be set before ReloadData, because the reload asks the delegate for
        // the count and the sizes.
        myScroller.Delegate = this;
        myScroller.ReloadData();
    }
}
