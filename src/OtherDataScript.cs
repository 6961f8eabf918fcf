/*
 * Holds static item unlock state shared by every caller and draws random item ids from it. Setup
 * must run first: it clears both dictionaries and adds keys 1001 to 1020, each marked locked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;


using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;


public class OtherDataScript : MonoBehaviour {

	private static Dictionary<int, int> RoomUnlockedList = new Dictionary<int, int>();
	private static Dictionary<int, bool> ItemUnlockedList = new Dictionary<int, bool>();
	
	public static void Setup(int lv) {
		RoomUnlockedList.Clear ();
		ItemUnlockedList.Clear ();

		for (int i = 1001; i <= 1020; i++) {
			ItemUnlockedList.Add (i, false);
		}

		for (int i=1;i<=lv;i++) {
			for (int j=1;j<=6;j++) {
			}
		}
	}

	public static Dictionary<int,int> GetRoomList() {
		return RoomUnlockedList;
	}
	public static int GetAvail_RandomItemId() {
		List<int> tempList = new List<int> ();
		foreach (KeyValuePair<int,bool> kv in ItemUnlockedList) {
			if (kv.Value == true)
				tempList.Add (kv.Key);
		}
		int tempInt = UnityEngine.Random.Range(0,tempList.Count);
		if (tempList.Count == 0) {
			return 1000;
		}

		// Shifts the key down by one, so key 1005 gives id 1004; with nothing unlocked the result
		// is 1000.
		return (tempList[tempInt]-1001)+1000;
	}
	//Mot : 1100 ~ 1199
	public static int GetAvail_RandomItemId_PlusMot() {
		List<int> tempList = new List<int> ();
		// Keys up to 1012 map to 1000-1011 and higher keys into the 1100 range, so 1013 gives
		// 1101.
		foreach (KeyValuePair<int,bool> kv in ItemUnlockedList) {
			if (kv.Value == true)
				if (kv.Key <= 1012)
					tempList.Add ((kv.Key - 1001) + 1000);  else
						tempList.Add ((kv.Key - 1012) + 1100);  
		}
		// These two are always added, so the list is never empty, and 1101 appears twice when key
		// 1013 is unlocked.
		tempList.Add (1100);
		tempList.Add (1101);

		int tempInt = UnityEngine.Random.Range(0,tempList.Count);
		if (tempList.Count == 0) {
			return 1000;
		}
		return tempList[tempInt];
	}

}
