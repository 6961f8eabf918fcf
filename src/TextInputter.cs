/*
 * Writes strings, numbers, formatted durations and colours into text objects addressed by index in
 * TextItems. Most setters look for a legacy Text component first and fall back to TextMeshProUGUI,
 * so one inspector slot can hold either kind; if neither is present the call does nothing. An
 * index outside TextItems throws from the array access.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class TextInputter : MonoBehaviour {

	public GameObject[] TextItems = new GameObject[3];

	public void PutText(int _id, string _c){
		if (TextItems [_id].GetComponent<Text> () != null) {
			TextItems [_id].GetComponent<Text> ().text = _c;
		} else if (TextItems [_id].GetComponent<TextMeshProUGUI> () != null) {
			TextItems [_id].GetComponent<TextMeshProUGUI> ().text = _c;
		}
	}
	/// <summary>
	/// ChangeOnce runs on an attached BetterOutline before the text is replaced; objects without
	/// one just get the text.
	/// </summary>
	public void PutText_Outline(int _id, string _c){
		if (TextItems [_id].GetComponent<BetterOutline> () != null) {
			TextItems [_id].GetComponent<BetterOutline> ().ChangeOnce ();
		}
		if (TextItems [_id].GetComponent<Text> () != null) {
			TextItems [_id].GetComponent<Text> ().text = _c;
		} else if (TextItems [_id].GetComponent<TextMeshProUGUI> () != null) {
			TextItems [_id].GetComponent<TextMeshProUGUI> ().text = _c;
		}
	}
	public void PutText(int _id, int _c){
		if (TextItems [_id].GetComponent<Text> () != null) {
			TextItems [_id].GetComponent<Text> ().text = _c.ToString ();
		} else if (TextItems [_id].GetComponent<TextMeshProUGUI> () != null) {
			TextItems [_id].GetComponent<TextMeshProUGUI> ().text = _c.ToString (); 
		}
	}
	/// <summary>
	/// The float and double overloads use the default ToString, so the decimal separator follows
	/// the current culture.
	/// </summary>
	public void PutText(int _id, float _c){
		if (TextItems [_id].GetComponent<Text> () != null) {
			TextItems [_id].GetComponent<Text> ().text = _c.ToString ();
		} else if (TextItems [_id].GetComponent<TextMeshProUGUI> () != null) {
			TextItems [_id].GetComponent<TextMeshProUGUI> ().text = _c.ToString (); 
		}
	}
	public void PutText(int _id, long _c){
		if (TextItems [_id].GetComponent<Text> () != null) {
			TextItems [_id].GetComponent<Text> ().text = _c.ToString ();
		} else if (TextItems [_id].GetComponent<TextMeshProUGUI> () != null) {
			TextItems [_id].GetComponent<TextMeshProUGUI> ().text = _c.ToString (); 
		}
	}
	public void PutText(int _id, double _c){
		if (TextItems [_id].GetComponent<Text> () != null) {
			TextItems [_id].GetComponent<Text> ().text = _c.ToString ();
		} else if (TextItems [_id].GetComponent<TextMeshProUGUI> () != null) {
			TextItems [_id].GetComponent<TextMeshProUGUI> ().text = _c.ToString (); 
		}
	}
	/// <summary>
	/// Only the Hours, Minutes and Seconds components are used, so whole days are dropped: 1 day 2
	/// hours shows as 02:00:00. Format 0 pads each part to two digits, so 1h 5m 3s becomes
	/// 01:05:03; any format other than 0 or 1 writes an empty string.
	/// </summary>
	public void PutText(int _id, TimeSpan _c, int format = 0){
		string time = string.Empty;
		//format 1 = (1h:30m)
		if (format == 0) {// (10:00:00)
			if (_c.Hours >= 10) {
				time += _c.Hours.ToString ();
			} else {
				time = time + ("0" + _c.Hours.ToString ());
			}
			if (_c.Minutes >= 10) {
				time = time + (":" + _c.Minutes.ToString ());
			} else {
				time = time + (":0" + _c.Minutes.ToString ());
			}
			if (_c.Seconds >= 10) {
				time = time + (":" + _c.Seconds.ToString ());
			} else {
				time = time + (":0" + _c.Seconds.ToString ());
			}
		} else if (format == 1) {
			time += _c.Hours.ToString ();
			time += "h";
			if (_c.Minutes > 0) {
				if (_c.Minutes >= 10) {
					time = time + (":" + _c.Minutes.ToString ());
				} else {
					time = time + (":0" + _c.Minutes.ToString ());
				}
				time += "m";
			}

		}
		if (TextItems [_id].GetComponent<Text> () != null) {
			TextItems [_id].GetComponent<Text> ().text = time;
		} else if (TextItems [_id].GetComponent<TextMeshProUGUI> () != null) {
			TextItems [_id].GetComponent<TextMeshProUGUI> ().text = time; 
		}
	}
	/// <summary>
	/// Builds the same padded HH:MM:SS text as format 0 and puts _ss in front of it; this overload
	/// writes only to a legacy Text component.
	/// </summary>
	public void PutText(int _id,string _ss, TimeSpan _c){
		string time = string.Empty;
		if (_c.Hours >= 10) {
			time += _c.Hours.ToString ();
		} else {
			time = time + ("0" + _c.Hours.ToString ());
		}
		if (_c.Minutes >= 10) {
			time = time + (":" + _c.Minutes.ToString ());
		} else {
			time = time + (":0" + _c.Minutes.ToString ());
		}
		if (_c.Seconds >= 10) {
			time = time + (":" + _c.Seconds.ToString ());
		} else {
			time = time + (":0" + _c.Seconds.ToString ());
		}
		TextItems [_id].GetComponent<Text> ().text = _ss + time;
	}
	public void TextColor(int _id, Color _c){
		if (TextItems [_id].GetComponent<Text> () != null) {
			TextItems [_id].GetComponent<Text> ().color = _c;
		} else if (TextItems [_id].GetComponent<TextMeshProUGUI> () != null) {
			TextItems [_id].GetComponent<TextMeshProUGUI> ().color = _c; 
		}
	}

	public int GetLength(){
		return TextItems.Length;
	}

	/// <summary>
	/// Toggles the whole text object, not just its text component.
	/// </summary>
	public void SetEnable(int _id, bool _b){
		TextItems [_id].SetActive (_b);
	}
}
