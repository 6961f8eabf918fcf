using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The lands of the map, 1 to lands.Length. A land is open when its setting 7201 + land - 1 is 1;
/// an open land shows its plots, a closed one its for-sale cover, whose button calls PressArea.
/// The plots (BuildMarkScript) are numbered 1 up, land by land in child order, and that number
/// is their key in the profile's building map.
/// </summary>
public class EmptyLandManager : MonoBehaviour, IReadyListener
{
	public GameObject[] lands;
	public GameObject[] landCovers;
	public Button[] landButtons;
	public GameObject salesBoard;

	/// <summary>
	/// EntranceScript's own starting customer count, before any house stands.
	/// </summary>
	private const int BASE_CUST_LIMIT = 10;

	private Dictionary<int, BuildMarkScript> buildMarks = new Dictionary<int, BuildMarkScript>();

	private static EmptyLandManager instance;

	public static EmptyLandManager GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		GameStartUpManager.GetInstance().SubscribeStartGame(this);
	}

	public void OnReady()
	{
		SetupArea();
		SetTouchButton();
		InvokeRepeating("earnMoney1s", 1f, 1f);
	}

	/// <summary>
	/// Each second, each opened house (build status 0) earns a second of its profit, which
	/// BuildMapHouseScript shows per hour, up to its capacity; its mark shows the money to collect.
	/// </summary>
	void earnMoney1s()
	{
		foreach (KeyValuePair<ObscuredInt, DataObject.UserShopRoom> house in StaticHelper.GetUserProfile().getUserBuildingMap())
		{
			if ((int)house.Value.getUserBuildStatus() == 0)
			{
				double pool = house.Value.getUserShopRoomMoneyPool() + AssemblyCSharp.FormulaUtils.GetMapHouseTotalProfit(house.Value) / 3600;
				house.Value.setUserShopRoomMoneyPool(System.Math.Min(pool, (int)house.Value.getUserShopRoomMaxCap()));
				buildMarks[house.Key].refreshMoney();
			}
		}
	}

	/// <summary>
	/// Shows each land as its setting says and sets up the plots of the open ones from the
	/// building map: a house where the map has one, an empty plot elsewhere.
	/// </summary>
	public void SetupArea()
	{
		Dictionary<ObscuredInt, DataObject.UserShopRoom> buildingMap = StaticHelper.GetUserProfile().getUserBuildingMap();
		buildMarks.Clear();
		int markIndex = 1;
		for (int i = 0; i < lands.Length; i++)
		{
			bool isOpen = IsLandOpen(i + 1);
			landCovers[i].SetActive(!isOpen);
			lands[i].SetActive(isOpen);
			foreach (BuildMarkScript mark in lands[i].GetComponentsInChildren<BuildMarkScript>(true))
			{
				buildMarks.Add(markIndex, mark);
				if (isOpen)
				{
					if (buildingMap.ContainsKey(markIndex))
					{
						mark.Setup(markIndex, buildingMap[markIndex]);
					}
					else
					{
						mark.Setup_Empty(markIndex);
					}
				}
				markIndex++;
			}
		}
	}

	/// <summary>
	/// Called right after SetupArea has shown the land, to pop it into view.
	/// </summary>
	public void PlayFinshOpenLand(int landId)
	{
		LeanTween.scale(lands[landId - 1], Vector3.one, 0.5f).setFrom(Vector3.zero).setEase(LeanTweenType.easeOutBack);
	}

	/// <summary>
	/// Lands are sold in order: only the first closed land's cover takes a tap.
	/// </summary>
	public void SetTouchButton()
	{
		bool isNext = true;
		for (int i = 0; i < landButtons.Length; i++)
		{
			if (IsLandOpen(i + 1))
			{
				continue;
			}
			landButtons[i].interactable = isNext;
			isNext = false;
		}
	}

	public BuildMarkScript GeBuildMark(int dataIndex)
	{
		return buildMarks[dataIndex];
	}

	/// <summary>
	/// A closed land's cover offers the land for sale.
	/// </summary>
	public void PressArea(int landId)
	{
		if (!IsLandOpen(landId))
		{
			PopUpBoxScript.CallUnlockMapArea(landId);
		}
	}

	/// <summary>
	/// Taps the plot, as the tutorial does for the player.
	/// </summary>
	public void PressLand(int dataIndex)
	{
		GeBuildMark(dataIndex).Press();
	}

	/// <summary>
	/// Each house on the map, built or building, brings one more customer to the entrance.
	/// </summary>
	public void ChangeCustLimit()
	{
		EntranceScript.GetInstance().ChangeCustLimit(BASE_CUST_LIMIT + StaticHelper.GetUserProfile().getUserBuildingMap().Count);
	}

	/// <summary>
	/// The lands' sales board stands from office level 5 (FacilityOpenScript).
	/// </summary>
	public void InSalesBoard()
	{
		salesBoard.SetActive(true);
	}

	public void OutSalesBoard()
	{
		salesBoard.SetActive(false);
	}

	private bool IsLandOpen(int landId)
	{
		return (double)StaticHelper.getUserSettingMapItem(7201 + landId - 1).getItemValue() >= 1;
	}
}
