/*
 * Scroller cell view holding a scroll rect and a reference to another cell.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

public class UpgradeListObject : EnhancedScrollerCellView {


	//find components
	public ScrollRect scrollRect;

	//ref
	public UpgradeListObject controller;

}
