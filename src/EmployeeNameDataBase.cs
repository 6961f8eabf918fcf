/*
 * Serves random employee names by gender from two id-to-name tables, each filled from a text
 * resource by initDatabase. A shared instance is used, and a table must be loaded before its
 * random lookup runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class EmployeeNameDataBase
{
	private Action callBack;
	private System.Collections.Generic.Dictionary<int, string> boyNameMap = new System.Collections.Generic.Dictionary<int, string>();
	private System.Collections.Generic.Dictionary<int, string> girlNameMap= new System.Collections.Generic.Dictionary<int, string>();
	/// <summary>
	/// Aliases whichever table initDatabase chose, so initSizeList fills that table.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, string> todoMap      = new System.Collections.Generic.Dictionary<int, string>();
	private	string configurePath = "BoyNameList";
	
	public	EmployeeNameDataBase() {
	}
	
	
	private static EmployeeNameDataBase instance = new EmployeeNameDataBase(); 
	
	public static EmployeeNameDataBase getInstance() {
		return instance;
	}
	
	public	string GetRandomName(EmployeeGender Gender) {
		switch(Gender) {
		case EmployeeGender.Boy:
			return GetRandomBoyName();
		case EmployeeGender.Girl:
			return GetRandomGirlName();
		default:
			return GetRandomBoyName();
		}
	}
	
	public	string GetRandomBoyName() {
		// Range(1,1000) yields 1 to 999; modulo and +1 map it to 1 to 100 (250 gives 51), so keys
		// 1 to 100 must exist or the lookup throws.
		int tmp = UnityEngine.Random.Range(1,1000) % 100 + 1;
		return boyNameMap[tmp];
	}
	public	string GetRandomGirlName() {
		int tmp = UnityEngine.Random.Range(1,1000) % 100 + 1;
		return girlNameMap[tmp];
	}
	
	
	
	public	void initDatabase(MonoBehaviour mono, Action _callBack, EmployeeGender todoItemType) {
		callBack = _callBack;
		// Other values keep the previous path and target table.
		switch(todoItemType) {
		case EmployeeGender.Boy:
			configurePath = "BoyNameList";
			boyNameMap= new Dictionary<int, string>();
			todoMap = boyNameMap;
			break;
		case EmployeeGender.Girl:
			configurePath = "GirlNameList";
			girlNameMap= new Dictionary<int, string>();
			todoMap = girlNameMap;
			break;
		}
		initSizeList();
	}
	
	private	void	initSizeList() {
		TextAsset textAsset = Resources.Load("TextAsset/"+configurePath) as TextAsset;
		string contents = textAsset.text;
		string[] lines = contents.Split('\n');
		for(int i=0;i<lines.Length;i++) {
			string text = lines[i];
			// Lines containing # are skipped.
			if(text.Length>0&&!text.Contains("#")&&text != string.Empty) {
				text = text.Replace("\t",string.Empty);
				text = text.Replace(" ", string.Empty);
				
				string[] todoitemContent = text.Split(',');
				// Each line must be "id,name"; a repeated id throws from Add.
				todoMap.Add(int.Parse(todoitemContent[0]), todoitemContent[1]);
			}
		}
		// Loading is synchronous, so the callback runs before initDatabase returns.
		callBack.Invoke();
	}
}
