/*
 * A cell view for IpoController's scroller; Setup stores the row's data index, and the public
 * fields hold its controller, scroll rect, inputter and three icons.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class IpoObject : EnhancedScrollerCellView
{
    private int dataIndex;
    public ScrollRect scrollRect;
    public IpoController controller;

    public TextInputter TI;

    public Image Icon1;
    public Image Icon2;
    public Image Icon3;

    public void Setup(int _dataIndex)
    {
        dataIndex = _dataIndex;
    }

    void dataInput()
    {

    }
}
