/*
 * Upgrade dialog for one town zone. Setup caches the zone id and a cost of id×1000. UpgradeZone
 * emits that cost as a negative coin amount toward Zone[id-1], increments setting 1800+id and
 * slides the box away.
 */
using UnityEngine;
using DataObject;
using AssemblyCSharp;
using UnityEngine.UI;

public class TownViewUpgradeBox : MonoBehaviour 
{
	public Text zoneName;
	public Text descText;
	public Text upgradeCostText;

	int cacheID;
	int upgradeCost;

	public void Setup(int ID)
	{
		cacheID = ID;
		// Zone 3 costs 3000, for example. Ids outside 1–4 keep the previous name texts.
		upgradeCost = ID * 1000;
		upgradeCostText.text = "" + ID * 1000;

		switch (ID) 
		{
		case 1:
			zoneName.text = "International AirPort";
			descText.text = "International AirPort";
			break;
		case 2:
			zoneName.text = "Finance Zone";
			descText.text = "Finance";
			break;
		case 3:
			zoneName.text = "Houses";
			descText.text = "Houses";
			break;
		case 4:
			zoneName.text = "Industry";
			descText.text = "Industry";
			break;
		}


	}

	public void UpgradeZone()
	{
		IconEmitter.GetInstance ().Edmit_Coin_ToObj (TownViewScript.GetInstance().Zone[cacheID - 1], -1 * upgradeCost, 10, 0.4f, 0);

		// Only on a zone's first upgrade (setting still 0): customers whose unlock id matches the
		// zone are set to level 1.
		if ((double)StaticHelper.getUserSettingMapItem(1800 + cacheID).getItemValue() == 0) 
		{
			// Walks keys 1..Count, so the customer map is expected to be keyed contiguously from
			// 1.
			for(int i = 1 ; i <= StaticHelper.GetUserProfile().getUserCustomerMap().Count ; i++)
			{
				if ((int)StaticHelper.GetUserProfile().getUserCustomerMap()[i].getUserCustomerUnlockId() == cacheID) {

					StaticHelper.GetUserProfile().getUserCustomerMap()[i].setUserCustomerLevel(1);

				}
			}
		}

		StaticHelper.addUserSettingMapValue (1800 + cacheID, 1);

		Exit ();
	}

	public void Exit()
	{
	LeanTween.moveLocalY(this.gameObject , 2000 , 0.5f);
	}

}
