/*
 * Reads a comma-separated card table from a Resources text asset and files each row as a GameCombo
 * into one of four category maps, chosen by the thousands digit of its id, and also into a
 * combined map. Callers take the shared instance from getInstance, call initDatabase with a
 * callback, and read the maps through the getters once the callback runs. Loading runs
 * synchronously, so the callback fires before initDatabase returns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public class ChanceFateCardTypeDataBase : MonoBehaviour {

    private Action callBack = null;
    private Dictionary<int, DataObject.GameCombo> sellingEventMap = new Dictionary<int, DataObject.GameCombo>();
    private Dictionary<int, DataObject.GameCombo> doingEventMap = new Dictionary<int, DataObject.GameCombo>();
    private Dictionary<int, DataObject.GameCombo> queuingEventMap = new Dictionary<int, DataObject.GameCombo>();
    private Dictionary<int, DataObject.GameCombo> nothingEventMap = new Dictionary<int, DataObject.GameCombo>();
    private Dictionary<int, DataObject.GameCombo> totalEventMap = new Dictionary<int, DataObject.GameCombo>();
    /// <summary>
    /// Holds no rows of its own; it is repointed per row at whichever category map that row belongs
    /// to.
    /// </summary>
    private Dictionary<int, DataObject.GameCombo> todoMap = new Dictionary<int, DataObject.GameCombo>();
    private static ChanceFateCardTypeDataBase instance = new ChanceFateCardTypeDataBase();
    private string configurePath = "ChanceFateTypeList";
    public static ChanceFateCardTypeDataBase getInstance()
    {
        return instance;
    }
    public Dictionary<int, DataObject.GameCombo>  GetSellingEventMap()
    {
        return sellingEventMap;
    }
    public Dictionary<int, DataObject.GameCombo> GetDoingEventMap()
    {
        return doingEventMap;
    }
    public Dictionary<int, DataObject.GameCombo> GetQueuingEventMap()
    {
        return queuingEventMap;
    }
    public Dictionary<int, DataObject.GameCombo> GetNothingEventMap()
    {
        return nothingEventMap;
    }
    public Dictionary<int, DataObject.GameCombo> GetTotalEventMap()
    {
        return totalEventMap;
    }
    public void initDatabase(MonoBehaviour mono, Action _callBack)
    {
        this.callBack = _callBack;
        initItemList();
    }
    private void initItemList()
    {
        TextAsset sourceAsset = Resources.Load("TextAsset/" + configurePath) as TextAsset;
        String sourceAssetStr = sourceAsset.text;
        // Rows are split on the newline character only.
        string[] sourceAssetArray = sourceAssetStr.Split("\n"[0]);		// 줄단위로 채우기변수 나눔         
        for (int i = 0; i < sourceAssetArray.Length; i++)
        {
            String str = sourceAssetArray[i];
            // Blank lines and any line containing '#' anywhere are skipped as comments.
            if (str.Length <= 0 || str.Contains("#") == true || str == string.Empty)
            {
                continue;
            }
            // Tabs are stripped so that columns aligned with tabs still parse as plain numbers.
            str = str.Replace("\t", string.Empty);
            string[] result = str.Split(","[0]);
            DataObject.GameCombo _gameCombo = new DataObject.GameCombo();
            _gameCombo.setGameComboId(int.Parse(result[0]));
            _gameCombo.setGameComboName(result[1]);
            // Rows whose name contains '*' ignore the third column; otherwise a value such as
            // "c1.5" sets the constant to 1.5, while "1.5" sets the effect.
            if (result[1].Contains("*") == false)
            {
                if(result[2].Contains("c") == true)
                {
                    _gameCombo.setGameComboConstant(double.Parse(result[2].Replace("c",string.Empty), CultureInfo.InvariantCulture));
                }
                else
                {
                    _gameCombo.setGameComboEffect(double.Parse(result[2], CultureInfo.InvariantCulture));
                }
              
            }
            _gameCombo.setGameComboChance(double.Parse(result[3], CultureInfo.InvariantCulture));
            // Integer division picks the category: id 2105 gives 2, the doing map; ids below 1000
            // or from 5000 up fall back to the selling map.
            switch ((int)_gameCombo.getGameComboId() / 1000)
            {
                case 1:
                    todoMap = sellingEventMap;
                    break;
                case 2:
                    todoMap = doingEventMap;
                    break;
                case 3:
                    todoMap = queuingEventMap;
                    break;

                case 4:
                    todoMap = nothingEventMap;
                    break;
                default:
                    todoMap = sellingEventMap;
                    break;
            }
            // Dictionary.Add throws on a repeated id, and the maps are never cleared, so loading
            // twice also throws.
            todoMap.Add(int.Parse(result[0]), _gameCombo);
            totalEventMap.Add(int.Parse(result[0]), _gameCombo);
        }
        callBack();
    }
}
