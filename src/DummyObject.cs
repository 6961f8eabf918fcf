/*
 * Scroller cell view for the dummy list, holding only scene references.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class DummyObject : EnhancedScrollerCellView {

	public ScrollRect scrollRect;	
	public DummyController controller;
}
