/*
 * Static helpers for rich-text color tags, ordinal rank text, sorting order and tint across
 * transform hierarchies, and checks against the user profile and shop data. The hierarchy methods
 * share one approach: they build a breadth-first list from the root, grow it while scanning it,
 * then make a second pass over the list that edits renderers and canvases.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using AssemblyCSharp;

public static class MelsatixUtils {


    /// <summary>
    /// <param name="_s">字符.</param>
    /// <param name="_c">顔色.</param>
    /// </summary>
	public static string colorWord(this string _s, Color _c){

		string target = string.Empty;
		// Channels are truncated, not rounded, and the alpha is always written as ff whatever _c.a
		// is; for example, Color(1, 0.5, 0) gives <color=#FF7F00ff>.
		int R_ = (int)(_c.r*255);
		int G_ = (int)(_c.g*255);
		int B_ = (int)(_c.b*255);
		string R = R_.ToString("X2");
		string G = G_.ToString("X2");
		string B = B_.ToString("X2");

		target += "<color=#" + R+G+B+ "ff>" + _s + "</color>";

		return target;
	}

    public static string colorWord(string _s, string color){

        string target = string.Empty;

        // color should be six hex digits, because ff is appended as the alpha.
        target += "<color=#" + color + "ff>" + _s + "</color>";

        return target;
    }



    public static string RarityColor(string _s, int _rare){
        string target = string.Empty;

        Color color = Color.grey;

        // Any rarity outside 0..3 keeps grey, which becomes 7F7F7F because 0.5 × 255 truncates to
        // 127.
        switch (_rare)
        {
            case 0:         color = Color.grey;                 break;
            case 1:         color = new Color(0.99607843f, 0.46875f, 0f);           break;
            case 2:         color = Color.magenta;                break;
            case 3:         color = Color.cyan;                 break;
        }

        int R_ = (int)(color.r * 255);
        int G_ = (int)(color.g * 255);
        int B_ = (int)(color.b * 255);

        string R = R_.ToString("X2");
        string G = G_.ToString("X2");
        string B = B_.ToString("X2");

        target += "<color=#" + R + G + B + "ff>" + _s + "</color>";

        return target;
    }





    public static void AllChildAddSO_3D(Transform _t , int _sorting_plus){

		List<Transform> ListT = new List<Transform>();
		ListT.Add(_t);

		for(int i = 0 ; i < ListT.Count ; i++){
            // A child whose name contains MovingChar is never added to the list, so its whole
            // subtree keeps its sorting order.
            foreach (Transform transform in ListT[i]){ if (!ListT.Contains(transform) && !transform.gameObject.name.Contains("MovingChar")){ ListT.Add(transform); } }
		}
		foreach(var obj in ListT){

			// Sprite and mesh renderers are shifted relative to their current order, so calling
			// this twice adds the amount twice.
			if(obj.GetComponent<SpriteRenderer>()!=null || obj.GetComponent<MeshRenderer >()!=null)
			obj.GetComponent<Renderer>().sortingOrder += _sorting_plus;

			if(obj.GetComponent<Canvas>() !=null)
			obj.GetComponent<Canvas>().sortingOrder += _sorting_plus;
		}
	}

	public static void AllChildSO_3D(Transform _t , int _sorting){

		List<Transform> ListT = new List<Transform>();
		ListT.Add(_t);

        for (int i = 0; i < ListT.Count; i++){
            // Unlike AllChildAddSO_3D, this skips no child and sets the sorting order absolutely.
            foreach (Transform transform in ListT[i]){ if (!ListT.Contains(transform)) ListT.Add(transform); }
		}

		foreach(var obj in ListT){

			if(obj.GetComponent<SpriteRenderer>()!=null || obj.GetComponent<MeshRenderer >()!=null)
			obj.GetComponent<Renderer>().sortingOrder = _sorting;

			if(obj.GetComponent<Canvas>() !=null)
			obj.GetComponent<Canvas>().sortingOrder = _sorting;
		}
	}

	public static void AllChildColor_3D(Transform _t , Color _color){

		List<Transform> ListT = new List<Transform>();
		ListT.Add(_t);

        for (int i = 0; i < ListT.Count; i++){
            foreach (Transform transform in ListT[i]){ if (!ListT.Contains(transform)) ListT.Add(transform); }
		}

		foreach(var obj in ListT){

			if (obj.GetComponent<SpriteRenderer>() != null)
				obj.GetComponent<SpriteRenderer>().color = _color;
			if(obj.GetComponent<MeshRenderer >()!=null)
				obj.GetComponent<MeshRenderer>().material.color = _color;
		}
	}

    public static bool CheckIsConstructing() {
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        // The setting value is cast to double and then truncated to int, so any value that
        // truncates to 0 returns true.
        int w = (int)(double)userProfile.getUserSettingMap()[1602].getItemValue();

        if(w == 0){
            return true;
        }
        return false;
    }

    public static bool CheckShopItemIsUnlocked(DataObject.UserShopItem _usi, DataObject.UserShopRoom _usr){

        ObscuredInt shopItemID = _usi.getShopItemID();
        ObscuredInt shopItemLV = _usr.getUserShopRoomLevel();
        bool unlocked = false;

        // Item 1 is unlocked at any level; items 2 to 5 need shop room levels 3, 5, 7 and 8, so
        // item 4 at level 6 stays locked, and any other ID returns false.
        if (shopItemID == 1) {
            unlocked = true;
        }

        else if (shopItemID == 2 && shopItemLV >= 3) {
            unlocked = true;
        }

        else if (shopItemID == 3 && shopItemLV >= 5) {
            unlocked = true;
        }
        else if (shopItemID == 4 && shopItemLV >= 7) {
            unlocked = true;
        }
        else if (shopItemID == 5 && shopItemLV >= 8) {
            unlocked = true;
        }

        return unlocked;
    }

    public static bool CheckShopItemIsUnlockedII(DataObject.UserShopItem _usi, DataObject.UserShopRoom _usr) {

        ObscuredInt shopItemID = _usi.getShopItemID();
        ObscuredInt shopItemLV = _usr.getUserShopRoomLevel();
        ObscuredInt shopItemEXP = _usr.getUserShopRoomExp();
        bool unlocked = false;

        if (shopItemID == 1) {
            unlocked = true;
        }

        else if ((int)FormulaUtils.ShopItemNeedExp(_usr, shopItemID) <= shopItemEXP) {
            unlocked = true;
        }

        return unlocked;
    }

    public static string NumberToRoman_Skill(int i){

        string result = string.Empty;

        if (i == 2)
        {
            result = "II";
        }

        else if(i == 3)
        {
            result = "III";
        }

        else if (i == 4)
        {
            result = "IV";
        }

        // Only 2, 3 and 4 map to numerals; any other input, including 1, returns an empty string.
        return result;
    }

    /// <summary>
    /// <param name="rank">数.</param>
    /// </summary>
    public static string rankNumber(int rank) {
        string suffix = rank.ToString();
        suffix += "<size=58>";

		// Ranks ending in 11, 12 or 13 modulo 100 take th, so 112 gives 112<size=58>th</size>
		// while 22 gives 22<size=58>nd</size>; only the suffix is wrapped in the size tag.
		if (rank % 100 == 11 || rank % 100 == 13 || rank % 100 == 12) {
			suffix += "th";
		}
		else{
			int remainder = rank % 10;
			if (remainder == 1)
			    suffix += "st";
			else if (remainder == 2)
			    suffix += "nd";
			else if (remainder == 3)
			    suffix += "rd";
			else
			    suffix += "th";
		}
		suffix +="</size>";
		return suffix;
    }
}
