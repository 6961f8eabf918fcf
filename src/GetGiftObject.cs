/*
 * List cell that shows one request's sender name and its Data value prefixed with x, filled by
 * Setup from the controller.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class GetGiftObject : EnhancedScrollerCellView {

	public ScrollRect scrollRect;	
	public GetGiftController controller;	
	public TextInputter TI;

	FB_AppRequest casheRequest;
	int dataIndex;

	public void Setup(int _dataIndex,FB_AppRequest _request){
		dataIndex = _dataIndex;
		casheRequest = _request;
		dataInput (_request);
	}

	void dataInput(FB_AppRequest _request){
		TI.PutText (0, _request.FromName);
		TI.PutText (1,"x" + _request.Data);
	}
	
}
