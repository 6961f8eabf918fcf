/*
 * Every 240 seconds after Setup, places a drop box on a random floor that has none, once the
 * office level is at least 4. There are at most three boxes and never more than the floor count;
 * OpenABox frees a floor again. CalPresent rolls a present id.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomDropBoxScript: MonoBehaviour {
	public static RandomDropBoxScript instance;

	private List<int> boxList = new List<int>();
	private int countId = 1;

	public static RandomDropBoxScript GetInstance(){
		return instance;
	}
	
	void Awake(){
		instance = this;
	}
	
	public void Setup(){
		InvokeRepeating ("MakeABox", 240f, 240f);
	}
	
	public void MakeABox()
	{
		if ((int)StaticHelper.GetUserProfile ().getUserOfficeLv () < 4)
			return;

		TowerFloorScript towerFloorScript = TowerFloorScript.GetInstance();
		if (boxList.Count >= towerFloorScript.GetFloorNumber())
			return;
		if (boxList.Count >= 3)
			return;

		int selectFloor = -9;
		// The loop always ends, because the caps above leave at least one floor without a box.
		while (selectFloor < 0 || boxList.Contains(selectFloor))
		{
			selectFloor = UnityEngine.Random .Range(0, towerFloorScript.GetFloorNumber());
		}
	
		towerFloorScript.GetFloorObject (selectFloor).MakeDropBox ();
		
		boxList.Add (selectFloor);
		
		++ countId;
		
		// countId cycles through 1, 2, 3.
		if (countId > 3)
			countId = 1;
	}
	
	public void OpenABox(int floorNum)
	{
		if (boxList.Contains (floorNum))
			boxList.Remove (floorNum);
	}
	
	public int CalPresent(){
		// Integer Range excludes its upper bound, so the roll is 1 to 99.
		int countTotal = UnityEngine.Random.Range(1,100);
		int presentID = 3;
		if (countTotal <= 15) {		//0~15	15%
			presentID = 1;
		} else if(countTotal <= 30) {	//16~30	15%
			presentID = 2;
		} else {			// 31~99	70%
			presentID = 3;
		}
		return presentID;
	}
}
