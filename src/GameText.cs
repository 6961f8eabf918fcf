/*
 * Loads a localized text table and serves lookups into it. Init and initDatabase both make sure
 * the DISPLAY_LANGUAGE PlayerPrefs entry exists, pick a Resources file from it in langPath, then
 * parse that file in intTextList. The parsed rows go into langMap, or into loadingHintMap for keys
 * 8800001 to 8800099, after which SciValueFormat.InitSciValueMap and the stored callback run. The
 * getters add a category prefix to an id, sometimes with extra arithmetic or a random offset, and
 * read langMap. Most throw KeyNotFoundException for a missing key, but GetRoomName, GetProjectName
 * and GetShopItemName return null instead.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class GameText : MonoBehaviour {

	public delegate void FinishAction ();

	FinishAction callback;

	/// <summary>
	/// Category prefixes that are added to an id to form a langMap key; for example, employee 5
	/// becomes 130005.
	/// </summary>
	int JOB_TYPE_PREFIX = 110000;
	int EMPLOYEE_NAME_PREFIX = 130000;
	int POSITION_NAME_PREFIX = 145000;
	int POSITION_BUFF_PREFIX = 146000;
	int CUSTOMER_NAME_PREFIX = 149000;
	int CONSTRUCTION_TOOL_PREFIX = 210000;
	int ACCESSORY_PREFIX = 250000;
	int RARITY_PREFIX = 400000;
	int BOXRARITY_PREFIX = 410000;
	int ROOM_TYPE_PREFIX = 500000;
	int RICH_NAME_PREFIX = 480000;
	int ELECTION_NAME_PREFIX = 510000;
	int WHITE_HOUSE_NAME_PREFIX = 520000;
	int MAP_HOUSE_NAME_PREFIX = 530000;
	int ROOM_NAME_PREFIX = 600000;
	int PROJECT_NAME_PREFIX = 700000;
	int DECO_NAME_PREFIX = 750000;
	int DECO_EFFECT_PREFIX = 760000;

	int MAINUNLOCK_NAME_PREFIX = 160000;
	int ABILITY_NAME_PREFIX = 2000;
	int INVENTORY_NAME_PREFIX = 90000;

	int HOTELNAME_PREFIX = 98000;

	/// <summary>
	/// Hex colors that GetColorizeString substitutes for the &lt;GREEN&gt; and &lt;ORANGE&gt;
	/// tokens.
	/// </summary>
	string ConstGreenCode = "#63F529";
	string ConstOrangeCode = "#FFCD00";


	int FLOOR_BUFF_EFFECT_PREFIX = 300000;
	int MONTHLY_COMMENT_PREFIX = 7100000;
	int NEWS_RAND_WORD = 7200000;


	int CUST_RAND_WORD = 8500000;
	public Dictionary<int,string> langMap = new Dictionary<int,string>();
	int SKILL_DES = 141000;

	int LOADING_HINT = 8800000;

	public Dictionary<int,string> loadingHintMap = new Dictionary<int,string>();

	/// <summary>
	/// Starts as an object created with new and is replaced by whichever object runs Init.
	/// </summary>
	private static GameText instance = new GameText();

	public static GameText getInstance(){
		return instance;	
	}

	
	
	public string[] MainUnlockName = new string[6];	

	public string Dummy = string.Empty;
	
	/// <summary>
	/// CountryDetect must run first so that the DISPLAY_LANGUAGE entry exists before langPath reads
	/// it; its return value is not used.
	/// </summary>
	public void Init() {

		instance = this;
		CountryDetect ();
		langPath();
		intTextList();		
	}

	/// <summary>
	/// Stores action before parsing because intTextList invokes it last, after both maps are
	/// filled. Any exception during loading or parsing is logged rather than thrown.
	/// </summary>
	public void initDatabase(MonoBehaviour mono, FinishAction action) {
		
		callback = action;
		
		try {
			
			CountryDetect ();
			langPath();
			intTextList();
			
		} catch (System.Exception e) {
			Debug.LogError (e.ToString());
		}
	}
	/// <summary>
	/// When PlayerPrefs has no DISPLAY_LANGUAGE entry, stores and returns "English"; otherwise
	/// returns the stored string unchanged.
	/// </summary>
	public static string CountryDetect(){
		
		if (! PlayerPrefs.HasKey ("DISPLAY_LANGUAGE")) {
			PlayerPrefs.SetString ("DISPLAY_LANGUAGE", "English");
			return "English";
		} 
		
		if (! PlayerPrefs.HasKey ("DISPLAY_LANGUAGE")) {
			
			if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseTraditional) {
				PlayerPrefs.SetString ("DISPLAY_LANGUAGE", "Chinese");
				return "Chinese";
			}
			if (Application.systemLanguage == SystemLanguage.English) {
				PlayerPrefs.SetString ("DISPLAY_LANGUAGE", "English");
				return "English";
			}
			
			if (Application.systemLanguage == SystemLanguage.Spanish) {
				PlayerPrefs.SetString ("DISPLAY_LANGUAGE", "Spanish");
				return "Spanish";
			}
			if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
				PlayerPrefs.SetString ("DISPLAY_LANGUAGE", "Chinese_Simp");
				return "Chinese_Simp";
			}
			if (Application.systemLanguage == SystemLanguage.Portuguese) {
				PlayerPrefs.SetString ("DISPLAY_LANGUAGE", "Portuguese");
				return "Portuguese";
			}
			return PlayerPrefs.GetString ("DISPLAY_LANGUAGE");
		} 
		return PlayerPrefs.GetString ("DISPLAY_LANGUAGE");
	}

	/// <summary>
	/// Maps the stored language name to a Resources path and logs the name on each call. Any name
	/// not listed falls to the default, which is the same file used for "Chinese".
	/// </summary>
	string langPath() {
		
		Debug.Log(">>>>>>>>>>>>>>>>>>>"+PlayerPrefs.GetString ("DISPLAY_LANGUAGE"));

		switch (PlayerPrefs.GetString ("DISPLAY_LANGUAGE")) {
		case "Chinese":  return "TextAsset/TextDatabase";
		case "English":  return "TextAsset/TextDatabase_EN";
		case "Japanese":  return "TextAsset/TextDatabase_JP";
		case "German":  return "TextAsset/TextDatabase_DE";
		case "Italian":  return "TextAsset/TextDatabase_IT";
		case "French":  return "TextAsset/TextDatabase_FR";
		case "Spanish":  return "TextAsset/TextDatabase_SP";
		case "Korean":  return "TextAsset/TextDatabase_KR";
		case "Thai":  return "TextAsset/TextDatabase_TI";
		case "Chinese_Simp":  return "TextAsset/TextDatabase_SC";
		case "Portuguese":  return "TextAsset/TextDatabase_PG";
		case "Russian":  return "TextAsset/TextDatabase_RS";
		default: return "TextAsset/TextDatabase";
		}
	}

	

	void intTextList(){
		// Each row has the form key#text; rows starting with '#' and rows with a blank key are
		// skipped. Splitting on '#' keeps only the text up to the next '#', so "130001#Tom#x"
		// stores "Tom". A row with no '#', a key that int.Parse rejects, or a key already added
		// throws inside the try and is logged and skipped, so the first value for a key wins.
		TextAsset txtAst =  Resources.Load(langPath()) as TextAsset;
		string dbText = txtAst.text;
		string[] textRows = dbText.Split('\n');
		foreach (string text in textRows){
			if(text.StartsWith("#"))		//#开头的是注释不解析
				continue;
			string[] textl10n = text.Split('#');
			if(textl10n[0] == string.Empty || textl10n[0].Trim()==string.Empty)
				continue;
			
			try{
				int key= int.Parse(textl10n[0]);
				// For example, 8800005 goes to loadingHintMap, while 8800100 goes to langMap.
				if(key >= 8800001 && key <= 8800099){
					loadingHintMap.Add(key,textl10n[1]);
				}else{
					langMap.Add(key,textl10n[1]);
				}
				
			}catch(System.Exception e){
				Debug.LogError("error = "+textl10n[0]+" "+e.ToString());
			}
		}

		SciValueFormat.InitSciValueMap();

		// Runs only after both maps are filled and SciValueFormat is set up.
		callback();
	}


	public string GetBoxRarity(int rarity)
	{
		// Example: rarity 2 reads key 410002.
		return langMap[BOXRARITY_PREFIX+ rarity];
	}
	
	public string GetRarity(int rarity)
	{
		return langMap[RARITY_PREFIX+ rarity];
	}
	
	public string GetJobTypeName(int type)
	{
		return langMap[JOB_TYPE_PREFIX + type];
	}

	public string GetEmployeeName(int eid){
		// On iPhone, or when isIOSCharMode is set, employee 1 shows the name stored for employee
		// 0, reading key 130000 instead of 130001.
		if(Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode)
		{
			if(eid == 1)
			{
				eid = 0;
			}
		}
		return langMap[EMPLOYEE_NAME_PREFIX + eid];
	}

	public string GetRoomType(int type){
		return langMap[ROOM_TYPE_PREFIX+type];
	}
	
	/// <summary>
	/// Checks ContainsKey first so that a missing name yields null rather than an exception, which
	/// leaves callers to handle null.
	/// </summary>
	public string GetRoomName(int buildingId){		
		if(langMap.ContainsKey(ROOM_NAME_PREFIX+buildingId))		
			return langMap[ROOM_NAME_PREFIX+buildingId];
		else
			return null;
	}

	
	

	public string GetProjectName(int projectId) {
		if(langMap.ContainsKey(PROJECT_NAME_PREFIX+projectId))
			return langMap[PROJECT_NAME_PREFIX+projectId];
		else
			return null;
	}

	public string GetShopItemName(int shopBelongRoomID,int itemId) {
		// The key is 700000 plus the room ID times 10 plus the item ID, so room 3 item 2 reads
		// 700032, the same key GetProjectName uses for project 32.
		if(langMap.ContainsKey(PROJECT_NAME_PREFIX+shopBelongRoomID*10+itemId))
			return langMap[PROJECT_NAME_PREFIX+shopBelongRoomID*10+itemId];
		else
			return null;
	}




	public string GetPositionName(int positionId){
		return langMap[POSITION_NAME_PREFIX+positionId];
	}

	/// <summary>
	/// index is the full key with no prefix, and each &lt;ORANGE&gt; or &lt;GREEN&gt; token becomes
	/// the matching hex code.
	/// </summary>
	public string GetColorizeString(int index){
		return langMap[index].Replace("<ORANGE>",ConstOrangeCode).Replace("<GREEN>",ConstGreenCode);
	}
	
	public string GetCustomerName(int custId){
		return langMap[CUSTOMER_NAME_PREFIX + custId];
	}
	
	public string GetPositionBuff( int positionId,double effectValue){		
		// <NUM> in the text is replaced with effectValue as formatted by FormatUtils.FormatDPS.
		return langMap[POSITION_BUFF_PREFIX+positionId].Replace("<NUM>", FormatUtils.FormatDPS(effectValue));	
	}	


	public string GetRichRankName(int rankId){
		return langMap[RICH_NAME_PREFIX+rankId];
	}

	public string GetMainUnlockName(int eid){
		return langMap[MAINUNLOCK_NAME_PREFIX + eid];
	}
	
	public string GetAbilityName(int eid){
		return  langMap[ABILITY_NAME_PREFIX + eid];
	}
	
	public string GetFloorBuffEffect(int eid){
		return  langMap[FLOOR_BUFF_EFFECT_PREFIX + eid];
	}

	public string GetInventoryName(int pid){
		return langMap[INVENTORY_NAME_PREFIX + pid];
	}

	public string GetDecoName(int eid){
		return  langMap[DECO_NAME_PREFIX + eid]; 
	}
	
	public string GetDecoEffect(int eid){
		return  langMap[DECO_EFFECT_PREFIX + eid]; 
	}
	
	public string GetAccessoryName(int eid){
		return  langMap[ACCESSORY_PREFIX + eid]; 
	}


	public string GetElectionyName(int eid){
		return langMap[ELECTION_NAME_PREFIX + eid];
	}

	public string GetConstructionToolName(int eid){		
		// The net change is minus 999, so tool keys from 1000 upward map to 1 upward: 1000 gives
		// 210001 and 1011 gives 210012.
		eid++;
		eid-=1000;
		UnityEngine.Debug.Log("eid = "+eid);
		return langMap[CONSTRUCTION_TOOL_PREFIX + eid];
	}	

 	public string GetCustRandWord(int _eventType,bool _happy){
		// Event type 0 is treated as 1. The key is 8500000 + 10000 + type × 100, plus 51 to 53
		// when unhappy or 1 to 4 when happy, because integer Random.Range excludes its upper
		// bound. For example, type 2 unhappy yields 8510251 to 8510253.
		if(_eventType == 0){
			_eventType = 1;
		}
		_eventType = _eventType * 100;
		_eventType = _eventType + 10000;
		if(!_happy){
			_eventType = _eventType + 50;
			_eventType = _eventType + UnityEngine.Random.Range(1,4);
		}else{
			_eventType = _eventType + UnityEngine.Random.Range(1,5);
		}
		return langMap[CUST_RAND_WORD + _eventType];
	}

	public string GetMonthlyComment(RankGradeEnum _rge){
		int _type = (int)_rge;
		// Divides the enum value by 3 and truncates, so values 3 to 5 give 1. With _r being 1 or
		// 2, a value of 4 reads key 7100011 or 7100012.
		_type = (int)(_type/3f) ;
		
		int _r = UnityEngine.Random.Range(1,3);
		
		return langMap[MONTHLY_COMMENT_PREFIX + _type*10 + _r];
	}
	

	public string GetSkillDes(int id, string replaceWord){	
		// The key is 141000 plus id, and <NUM> in the text is replaced with replaceWord.
		return langMap[SKILL_DES + id].Replace("<NUM>",replaceWord);
	}

	public string GetNewsRandWord(){
		// Picks one of seven entries, 7200001 to 7200007, because the integer upper bound 8 is
		// excluded.
		return langMap[NEWS_RAND_WORD + UnityEngine.Random.Range(1,8)];
	}
	
	public string GetWhiteHouseName(int id){
		return langMap[WHITE_HOUSE_NAME_PREFIX + id];
	}
	
	public string GetMapHouseName(int id){
		return langMap[MAP_HOUSE_NAME_PREFIX + id];
	}

	public string GetHotelName(int hotelId) {
		return langMap [HOTELNAME_PREFIX + hotelId];
	}
	
	
}
