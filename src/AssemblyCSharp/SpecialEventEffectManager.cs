/*
 * Turns special-event effects into timed floor buffs through TowerFloorScript.AddFloorBuff. Each
 * method passes its own buff kind number, a multiplier and the period truncated to int. A floorNum
 * of -1 applies the buff to every index from 0 to the user's office level minus one. Any other
 * value is a one-based floor, converted to index floorNum-1.
 */
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class SpecialEventEffectManager
	{

		public static void TriggerCustomerPopularityChange(double customerChangePercent, double forMinPeriod, int floorNum)
		{
			// A percent becomes a multiplier: 150 gives 1.5 and 80 gives 0.8.
			float multiple=(float)customerChangePercent/100F;
			if (floorNum != -1) {

				TowerFloorScript.GetInstance ().AddFloorBuff (floorNum-1, 5, (int)forMinPeriod, multiple);

			} else {
			
				// Office level sets the floor count here: level 3 buffs indices 0, 1 and 2, and
				// level 0 buffs none.
				int count=(int)StaticHelper.GetUserProfile().getUserOfficeLv();

				for (int i = 0; i < count; i++) {
					TowerFloorScript.GetInstance ().AddFloorBuff (i, 5, (int)forMinPeriod, multiple);
				}
			}
		}

		public static void TriggerSellingPriceChange(double sellingPricePercent, double forMinPeriod, int floorNum)
		{
			float multiple=(float)sellingPricePercent/100F;
			if (floorNum != -1) {

				TowerFloorScript.GetInstance ().AddFloorBuff (floorNum-1, 4, (int)forMinPeriod, multiple);

			} else {

				int count=(int)StaticHelper.GetUserProfile().getUserOfficeLv();

				for (int i = 0; i < count; i++) {
					TowerFloorScript.GetInstance ().AddFloorBuff (i, 4, (int)forMinPeriod, multiple);
				}
			}
		}

		/// <summary>
		/// The multiplier is the inverse of the percent, so 200 gives 0.5 and 50 gives 2, while 0
		/// gives positive infinity in float division.
		/// </summary>
		public static void TriggerCustomerSpeed(double speedChange, double forMinPeriod, int floorNum)
		{
			//Greater speed equals the smaller the number in the time Lerp, thus here we need to reverse the speedChange%
			float multiple=100/(float)speedChange;
			if (floorNum != -1) {

				TowerFloorScript.GetInstance ().AddFloorBuff (floorNum-1, 2, (int)forMinPeriod, multiple);

			} else {

				int count=(int)StaticHelper.GetUserProfile().getUserOfficeLv();

				for (int i = 0; i < count; i++) {
					TowerFloorScript.GetInstance ().AddFloorBuff (i, 2, (int)forMinPeriod, multiple);
				}
			}
		}

		public static void TriggerCustomerLikeUnlikeChange(bool isUnlikeEffect, double forMinPeriod, int floorNum)
		{
			// The flag goes out as the multiplier: 1 for the unlike effect and -1 otherwise.
			int isUnlike=1;
			if (isUnlikeEffect) {
				isUnlike = 1;
			} else {
				isUnlike = -1;
			}
			if (floorNum != -1) {

				TowerFloorScript.GetInstance ().AddFloorBuff (floorNum-1, 6, (int)forMinPeriod, isUnlike);

			} else {

				int count=(int)StaticHelper.GetUserProfile().getUserOfficeLv();

				for (int i = 0; i < count; i++) {
					TowerFloorScript.GetInstance ().AddFloorBuff (i, 6, (int)forMinPeriod, isUnlike);
				}
			}
		}

		public static void TriggerFriendPointChange(double friendPointPercent, double forMinPeriod, int floorNum)
		{
			float multiple=(float)friendPointPercent/100F;
			if (floorNum != -1) {
			
				TowerFloorScript.GetInstance ().AddFloorBuff (floorNum-1, 7, (int)forMinPeriod, multiple);

			} else {

				int count=(int)StaticHelper.GetUserProfile().getUserOfficeLv();

				for (int i = 0; i < count; i++) {
					TowerFloorScript.GetInstance ().AddFloorBuff (i, 7, (int)forMinPeriod, multiple);
				}
			}
		}
			public static void TriggerAllStockCompleteImmediate(int floorNum)
		{
				
		}
	}
}
