/*
 * Drives the leaderboard list. Setup parses a string of semicolon-separated records with
 * comma-separated fields into five parallel lists. It then hands itself to the EnhancedScroller as
 * delegate and reloads. After that, the scroller asks for counts, row heights and cell views,
 * which are filled from the same index in every list. While parsing, the player's own row reports
 * its rank to the chart manager. HideList and Setup hide and show a sibling object named
 * "Container". PlayerLeaderBoardScript only holds references to a panel and this controller.
 */
using UnityEngine;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using AssemblyCSharp;

public class LeaderController : MonoBehaviour, EnhancedUI.EnhancedScroller.IEnhancedScrollerDelegate
{
	public EnhancedScroller myScroller;
	public LeaderObject ListObject_pf;

	public TopChartManager topChartManager;

	private GameObject Container;

	private int pageId;
	/// <summary>
	/// These are parallel lists: entry n in each belongs to the same record, so they are cleared
	/// and appended together.
	/// </summary>
	private List<double> the_id = new List<double>();
	private List<string> the_name = new List<string>();
	private List<double> the_score = new List<double>();
	private List<double> the_ceoid = new List<double>();
	private List<double> the_flagid = new List<double>();
	private int listSize = 10;

	void Start(){
	}


    // This function returns how many cells the scroller should use. In this case, it will have a cell for every item in the list
	public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return the_id.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
       // Every row uses the prefab's height, whatever the index.
       return ListObject_pf.GetComponent<RectTransform>().rect.height;
    }

    // This function gets the scroller and the data index and returns the cell itself (configured to the correct staff info)
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // The scroller recycles cells, so each request resets Z to 0 and refills the row.
        LeaderObject cellView = scroller.GetCellView(ListObject_pf) as LeaderObject;
		cellView.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(cellView.GetComponent<RectTransform>().anchoredPosition3D.x, cellView.GetComponent<RectTransform>().anchoredPosition3D.y, 0f);
		cellView.Setup (dataIndex, the_id[dataIndex], the_name[dataIndex], the_score[dataIndex], pageId, the_ceoid[dataIndex], the_flagid[dataIndex]);
        return cellView;
    }

	public void Setup(int _pageId, string _data){
		pageId = _pageId;

		MakeList (_data);

		// Container is cached only after HideList has run, so before that this reactivation is
		// skipped.
		if (Container != null) {
			Container.SetActive (true);
		}

		Vector3 parentPos = transform.parent.Find ("Container").GetComponent<RectTransform>().anchoredPosition3D;
		transform.parent.Find ("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(parentPos.x, parentPos.y, 0f);
	
		// The template is parked at x 6000; the scroller clones it for the cells.
		this.ListObject_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(6000f, 0f, 0f);

		// The delegate must be set before ReloadData, which queries this object for the count and
		// the cells.
		myScroller.Delegate = this;
        myScroller.ReloadData();
	}

	public void MakeList(string _data){
		the_id.Clear ();
		the_name.Clear ();
		the_score.Clear ();
		the_ceoid.Clear ();
		the_flagid.Clear ();

		// Example: "7,Ann,120,3,5;9,Bo,80;" splits into three pieces, and the empty last piece is
		// skipped. Ann gets CEO 3 and flag 5, while Bo falls back to CEO 1 and flag 10. The last
		// piece is dropped even when it is non-empty, so input should end with ';'.
		string[] sp = _data.Split(';');
		int i = 0;
		foreach(string str1 in sp)
		{
			//修正 Bug的問題 資料 最後剩下一格我X
			if(i>=sp.Length-1)
				break;

			the_id.Add(System.Convert.ToDouble(str1.Split(',')[0]));
			the_name.Add(str1.Split(',')[1]);
			the_score.Add(System.Convert.ToDouble(str1.Split(',')[2]));

			if (str1.Split(',').Length > 3) {
				if (str1.Split(',')[3].Length > 0) {
					the_ceoid.Add (System.Convert.ToDouble (str1.Split (',') [3]));
				} else {
					the_ceoid.Add (1d); //default
				}
			} else {
				the_ceoid.Add (1d); //default
			}

			if (str1.Split(',').Length > 4) {
				if (str1.Split(',')[4].Length > 0) {
					the_flagid.Add (System.Convert.ToDouble (str1.Split (',') [4]));
				} else {
					the_flagid.Add (10d); //default
				}
			} else {
				the_flagid.Add (10d); //default
			}

			// The ID is parsed again as Int64 for the rank check, so it must be whole-number text.
			// The rank is one-based (i+1).
			CheckRank (System.Convert.ToInt64(str1.Split(',')[0]), i+1);

			i++;
		}
	}

	/// <summary>
	/// If the player's game ID appears in more than one record, the last match sets the rank.
	/// </summary>
	public void CheckRank(long the_id, int _rank){
		if (StaticHelper.GetUserProfile ().getUserGameID () == the_id) {
			topChartManager.SetRank(_rank);
		}
	}

	/// <summary>
	/// Finds the sibling Container once and caches it for later Setup calls.
	/// </summary>
	public void HideList(){
		if (Container == null) {
			Container = transform.parent.Find ("Container").gameObject;
		}

		Container.SetActive (false);
	}


}

public class PlayerLeaderBoardScript : MonoBehaviour {

	public RectTransform Movable;
	public LeaderController controller;

	public PlayerLeaderBoardScript(){
	}

}
