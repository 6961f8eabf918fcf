/*
 * Holds one room record as obscured fields plus three keyed collections, and moves it three ways:
 * serialize writes it to a BinaryWriter in a fixed order, deserialize reads that order back, and
 * copyFrom fills it from another room. The stream carries no field names, so serialize and
 * deserialize must list the fields in the same order and at the same int or double width.
 * deserialize and copyFrom both replace all three collections wholesale, building a new employee
 * or item object for every entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
	/// <summary>
	/// A shop room on a floor. The same record also serves as a hotel tier, a truck and a market
	/// good, so not every field means something for every use. It holds its employees, its
	/// products and the product on sale as maps keyed from 1.
	/// </summary>
	[Serializable]
	public class UserShopRoom : AbstractContent
	{
		/// <summary>
		/// Every field below is an ObscuredInt or ObscuredDouble; serialize casts each to its plain
		/// type, so the room's fields reach the stream as 22 32-bit ints followed by 5 64-bit
		/// doubles.
		/// </summary>
		private ObscuredInt userShopRoomID = 0;
		private ObscuredInt userShopRoomType = 0;
		private ObscuredInt userShopRoomLevel = 0;
		private ObscuredInt userShopRoomExp = 0;
		private ObscuredInt userShopRoomIndex = 0;
		private ObscuredInt userShopRoomUnlockLevel = 0;
		// A room starts with its first product unlocked: FormulaUtils.ShopItemNeedExp prices the
		// unlocks from the second product on.
		private ObscuredInt userShopRoomUnlockItem = 1;
		private ObscuredInt userShopRoomUpgradeCost = 0;
		private ObscuredInt userShopRoomUpgradeCurve = 0;
		private ObscuredInt userShopRoomUpgradeTime = 0;
		private ObscuredInt userShopRoomMaxCap = 0;
		// A room starts with the conveyor belt's base of 2 slots, which ConveyorManager.PlusButtonPress
		// raises to 3, 4 and 5.
		private ObscuredInt userRoomMaxQueueCap = 2;
		private ObscuredInt userShopRoomStock = 0;
		private ObscuredInt userShopRoomStockMax = 0;
		private ObscuredInt userShopRoomVisitor = 0;
		private ObscuredInt userShopRoomVisitorLike = 0;
		private ObscuredInt userShopRoomReq1 = 0;
		private ObscuredInt userShopRoomReq2 = 0;
		private ObscuredInt userShopRoomEventType = 0;
		private ObscuredInt userShopRoomTrendItem = 0;
		private ObscuredInt userShopRoomTrendNextItemCount = 0;
		private ObscuredInt userBuildStatus = 0;
		private ObscuredDouble userBuildUpradeFinishTime = 0;
		private ObscuredDouble userShopRoomUnitProfit = 0;
		private ObscuredDouble userShopRoomMoneyPool = 0;
		private ObscuredDouble userShopRoomManagerProfit = 0;
		private ObscuredDouble userShopRoomBuff = 0;
		/// <summary>
		/// Employees are keyed by int; a duplicate key read from a stream makes Dictionary.Add
		/// throw and stops the read midway.
		/// </summary>
		private Dictionary<ObscuredInt, UserEmployee> userShopRoomEmployeeMap = new Dictionary<ObscuredInt, UserEmployee>();
		/// <summary>
		/// The item map and the selling map both hold UserShopItem values. They are written and
		/// read as separate blocks, the item map first, and a key may appear in both because each
		/// map checks duplicates only within itself.
		/// </summary>
		private Dictionary<ObscuredInt, UserShopItem> userShopRoomItemMap = new Dictionary<ObscuredInt, UserShopItem>();
		private Dictionary<ObscuredInt, UserShopItem> userShopRoomSellingMap = new Dictionary<ObscuredInt, UserShopItem>();

		public UserShopRoom() { }

		public ObscuredInt getUserShopRoomID() { return userShopRoomID; }
		public void setUserShopRoomID(ObscuredInt value) { userShopRoomID = value; }

		public ObscuredInt getUserShopRoomType() { return userShopRoomType; }
		public void setUserShopRoomType(ObscuredInt value) { userShopRoomType = value; }

		public ObscuredInt getUserShopRoomLevel() { return userShopRoomLevel; }
		public void setUserShopRoomLevel(ObscuredInt value) { userShopRoomLevel = value; }

		public ObscuredInt getUserShopRoomExp() { return userShopRoomExp; }
		public void setUserShopRoomExp(ObscuredInt value) { userShopRoomExp = value; }

		public ObscuredInt getUserShopRoomIndex() { return userShopRoomIndex; }
		public void setUserShopRoomIndex(ObscuredInt value) { userShopRoomIndex = value; }

		public ObscuredInt getUserShopRoomUnlockLevel() { return userShopRoomUnlockLevel; }
		public void setUserShopRoomUnlockLevel(ObscuredInt value) { userShopRoomUnlockLevel = value; }

		public ObscuredInt getUserShopRoomUnlockItem() { return userShopRoomUnlockItem; }
		public void setUserShopRoomUnlockItem(ObscuredInt value) { userShopRoomUnlockItem = value; }

		public ObscuredInt getUserShopRoomUpgradeCost() { return userShopRoomUpgradeCost; }
		public void setUserShopRoomUpgradeCost(ObscuredInt value) { userShopRoomUpgradeCost = value; }

		public ObscuredInt getUserShopRoomUpgradeCurve() { return userShopRoomUpgradeCurve; }
		public void setUserShopRoomUpgradeCurve(ObscuredInt value) { userShopRoomUpgradeCurve = value; }

		public ObscuredInt getUserShopRoomUpgradeTime() { return userShopRoomUpgradeTime; }
		public void setUserShopRoomUpgradeTime(ObscuredInt value) { userShopRoomUpgradeTime = value; }

		public ObscuredInt getUserShopRoomMaxCap() { return userShopRoomMaxCap; }
		public void setUserShopRoomMaxCap(ObscuredInt value) { userShopRoomMaxCap = value; }

		public ObscuredInt getUserRoomMaxQueueCap() { return userRoomMaxQueueCap; }
		public void setUserRoomMaxQueueCap(ObscuredInt value) { userRoomMaxQueueCap = value; }

		public ObscuredInt getUserShopRoomStock() { return userShopRoomStock; }
		public void setUserShopRoomStock(ObscuredInt value) { userShopRoomStock = value; }

		public ObscuredInt getUserShopRoomStockMax() { return userShopRoomStockMax; }
		public void setUserShopRoomStockMax(ObscuredInt value) { userShopRoomStockMax = value; }

		public ObscuredInt getUserShopRoomVisitor() { return userShopRoomVisitor; }
		public void setUserShopRoomVisitor(ObscuredInt value) { userShopRoomVisitor = value; }

		public ObscuredInt getUserShopRoomVisitorLike() { return userShopRoomVisitorLike; }
		public void setUserShopRoomVisitorLike(ObscuredInt value) { userShopRoomVisitorLike = value; }

		public ObscuredInt getUserShopRoomReq1() { return userShopRoomReq1; }
		public void setUserShopRoomReq1(ObscuredInt value) { userShopRoomReq1 = value; }

		public ObscuredInt getUserShopRoomReq2() { return userShopRoomReq2; }
		public void setUserShopRoomReq2(ObscuredInt value) { userShopRoomReq2 = value; }

		public ObscuredInt getUserShopRoomEventType() { return userShopRoomEventType; }
		public void setUserShopRoomEventType(ObscuredInt value) { userShopRoomEventType = value; }

		public ObscuredInt getUserShopRoomTrendItem() { return userShopRoomTrendItem; }
		public void setUserShopRoomTrendItem(ObscuredInt value) { userShopRoomTrendItem = value; }

		public ObscuredInt getUserShopRoomTrendNextItemCount() { return userShopRoomTrendNextItemCount; }
		public void setUserShopRoomTrendNextItemCount(ObscuredInt value) { userShopRoomTrendNextItemCount = value; }

		public ObscuredInt getUserBuildStatus() { return userBuildStatus; }
		public void setUserBuildStatus(ObscuredInt value) { userBuildStatus = value; }

		public ObscuredDouble getUserBuildUpradeFinishTime() { return userBuildUpradeFinishTime; }
		public void setUserBuildUpradeFinishTime(ObscuredDouble value) { userBuildUpradeFinishTime = value; }

		public ObscuredDouble getUserShopRoomUnitProfit() { return userShopRoomUnitProfit; }
		public void setUserShopRoomUnitProfit(ObscuredDouble value) { userShopRoomUnitProfit = value; }

		public ObscuredDouble getUserShopRoomMoneyPool() { return userShopRoomMoneyPool; }
		public void setUserShopRoomMoneyPool(ObscuredDouble value) { userShopRoomMoneyPool = value; }

		public ObscuredDouble getUserShopRoomManagerProfit() { return userShopRoomManagerProfit; }
		public void setUserShopRoomManagerProfit(ObscuredDouble value) { userShopRoomManagerProfit = value; }

		/// <summary>
		/// There is no setter, so the buff is set only by deserialize and copyFrom.
		/// </summary>
		public ObscuredDouble getUserShopRoomBuff() { return userShopRoomBuff; }

		/// <summary>
		/// Returns the live map, as do the two getters below, so callers that edit it change what
		/// the next serialize writes and what copyFrom hands to another room.
		/// </summary>
		public Dictionary<ObscuredInt, UserEmployee> getUserShopRoomEmployeeMap() { return userShopRoomEmployeeMap; }

		public Dictionary<ObscuredInt, UserShopItem> getUserShopRoomItemMap() { return userShopRoomItemMap; }

		public Dictionary<ObscuredInt, UserShopItem> getUserShopRoomSellingMap() { return userShopRoomSellingMap; }

		/// <summary>
		/// Base part, the ints, the doubles, then the three maps, each as an int count followed by
		/// an int key and the value's own fields per entry. deserialize reads the same order.
		/// </summary>
		public override void serialize(BinaryWriter writer)
		{
			// Base part first, then 22 ints (88 bytes) and 5 doubles (40 bytes); a room with all
			// three maps empty adds three zero counts, for 140 bytes after the base part in all.
			base.serialize(writer);
			writer.Write((int)userShopRoomID);
			writer.Write((int)userShopRoomType);
			writer.Write((int)userShopRoomLevel);
			writer.Write((int)userShopRoomExp);
			writer.Write((int)userShopRoomIndex);
			writer.Write((int)userShopRoomUnlockLevel);
			writer.Write((int)userShopRoomUnlockItem);
			writer.Write((int)userShopRoomUpgradeCost);
			writer.Write((int)userShopRoomUpgradeCurve);
			writer.Write((int)userShopRoomUpgradeTime);
			writer.Write((int)userShopRoomMaxCap);
			// Queue capacity sits between the max cap and the stock, in the same slot in
			// deserialize and copyFrom; any new field must go in at matching places in all three
			// methods.
			writer.Write((int)userRoomMaxQueueCap);
			writer.Write((int)userShopRoomStock);
			writer.Write((int)userShopRoomStockMax);
			writer.Write((int)userShopRoomVisitor);
			writer.Write((int)userShopRoomVisitorLike);
			writer.Write((int)userShopRoomReq1);
			writer.Write((int)userShopRoomReq2);
			writer.Write((int)userShopRoomEventType);
			writer.Write((int)userShopRoomTrendItem);
			writer.Write((int)userShopRoomTrendNextItemCount);
			writer.Write((int)userBuildStatus);
			// The doubles follow all the ints; reading one of them as an int, or the reverse,
			// would shift every later value by 4 bytes.
			writer.Write((double)userBuildUpradeFinishTime);
			writer.Write((double)userShopRoomUnitProfit);
			writer.Write((double)userShopRoomMoneyPool);
			writer.Write((double)userShopRoomManagerProfit);
			writer.Write((double)userShopRoomBuff);
			// Entries go out in the dictionary's enumeration order, which need not be key order;
			// deserialize does not depend on that order, because each entry carries its key.
			writer.Write(userShopRoomEmployeeMap.Count);
			foreach (KeyValuePair<ObscuredInt, UserEmployee> entry in userShopRoomEmployeeMap) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			writer.Write(userShopRoomItemMap.Count);
			foreach (KeyValuePair<ObscuredInt, UserShopItem> entry in userShopRoomItemMap) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			writer.Write(userShopRoomSellingMap.Count);
			foreach (KeyValuePair<ObscuredInt, UserShopItem> entry in userShopRoomSellingMap) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
		}

		public override void deserialize(BinaryReader reader)
		{
			// Must match serialize step for step: the reader has no markers, so one missing or
			// extra read misaligns every later field and count, and a misread count can make the
			// loops read unrelated bytes as keys or hit the end of the stream and throw.
			base.deserialize(reader);
			userShopRoomID = reader.ReadInt32();
			userShopRoomType = reader.ReadInt32();
			userShopRoomLevel = reader.ReadInt32();
			userShopRoomExp = reader.ReadInt32();
			userShopRoomIndex = reader.ReadInt32();
			userShopRoomUnlockLevel = reader.ReadInt32();
			// Replaces the field's starting value of 1 with the stored one, including 0 if that
			// was written.
			userShopRoomUnlockItem = reader.ReadInt32();
			userShopRoomUpgradeCost = reader.ReadInt32();
			userShopRoomUpgradeCurve = reader.ReadInt32();
			userShopRoomUpgradeTime = reader.ReadInt32();
			userShopRoomMaxCap = reader.ReadInt32();
			// Likewise replaces the starting queue cap of 2 with the stored value, so a room read
			// from a stream shows 2 only if 2 was written.
			userRoomMaxQueueCap = reader.ReadInt32();
			userShopRoomStock = reader.ReadInt32();
			userShopRoomStockMax = reader.ReadInt32();
			userShopRoomVisitor = reader.ReadInt32();
			userShopRoomVisitorLike = reader.ReadInt32();
			userShopRoomReq1 = reader.ReadInt32();
			userShopRoomReq2 = reader.ReadInt32();
			userShopRoomEventType = reader.ReadInt32();
			userShopRoomTrendItem = reader.ReadInt32();
			userShopRoomTrendNextItemCount = reader.ReadInt32();
			userBuildStatus = reader.ReadInt32();
			userBuildUpradeFinishTime = reader.ReadDouble();
			userShopRoomUnitProfit = reader.ReadDouble();
			userShopRoomMoneyPool = reader.ReadDouble();
			userShopRoomManagerProfit = reader.ReadDouble();
			userShopRoomBuff = reader.ReadDouble();
			// The maps are cleared first, so a reused instance holds only what was read.
			ObscuredInt count = reader.ReadInt32();
			userShopRoomEmployeeMap.Clear();
			// A count of 0 or below skips the loop and leaves the map empty.
			for (ObscuredInt i = 0; i < count; i++) {
				ObscuredInt key = reader.ReadInt32();
				// A new employee per entry, so no two keys share one object.
				UserEmployee employee = new UserEmployee();
				employee.deserialize(reader);
				userShopRoomEmployeeMap.Add(key, employee);
			}
			// The same count variable is reused for the next two maps; each count is read fresh
			// from the stream just before its loop.
			count = reader.ReadInt32();
			userShopRoomItemMap.Clear();
			for (ObscuredInt i = 0; i < count; i++) {
				ObscuredInt key = reader.ReadInt32();
				UserShopItem item = new UserShopItem();
				item.deserialize(reader);
				userShopRoomItemMap.Add(key, item);
			}
			count = reader.ReadInt32();
			userShopRoomSellingMap.Clear();
			for (ObscuredInt i = 0; i < count; i++) {
				ObscuredInt key = reader.ReadInt32();
				UserShopItem item = new UserShopItem();
				item.deserialize(reader);
				userShopRoomSellingMap.Add(key, item);
			}
		}

		/// <summary>
		/// Returns a new room with the field defaults, including an unlocked item of 1 and a queue
		/// cap of 2, and three empty maps.
		/// </summary>
		public override IContent NewInstance()
		{
			return new UserShopRoom();
		}

		/// <summary>
		/// Copies only from another UserShopRoom; other types are ignored. The maps are emptied
		/// first and refilled with new copies of the source's entries, so a cache that is copied
		/// into again (ShopItemObject.Setup) holds only the source's entries and shares no
		/// employee or item objects with it.
		/// </summary>
		public override void copyFrom(IContent copyTarget)
		{
			// A null argument or any other type fails the is test and leaves every field and map
			// as it was.
			if (copyTarget is UserShopRoom) {
				UserShopRoom target = (UserShopRoom)copyTarget;
				// Every plain field is copied here, including the buff, which has no public
				// setter; a new field must be added to this list as well as to both stream
				// methods.
				userShopRoomID = target.getUserShopRoomID();
				userShopRoomType = target.getUserShopRoomType();
				userShopRoomLevel = target.getUserShopRoomLevel();
				userShopRoomExp = target.getUserShopRoomExp();
				userShopRoomIndex = target.getUserShopRoomIndex();
				userShopRoomUnlockLevel = target.getUserShopRoomUnlockLevel();
				userShopRoomUnlockItem = target.getUserShopRoomUnlockItem();
				userShopRoomUpgradeCost = target.getUserShopRoomUpgradeCost();
				userShopRoomUpgradeCurve = target.getUserShopRoomUpgradeCurve();
				userShopRoomUpgradeTime = target.getUserShopRoomUpgradeTime();
				userShopRoomMaxCap = target.getUserShopRoomMaxCap();
				userRoomMaxQueueCap = target.getUserRoomMaxQueueCap();
				userShopRoomStock = target.getUserShopRoomStock();
				userShopRoomStockMax = target.getUserShopRoomStockMax();
				userShopRoomVisitor = target.getUserShopRoomVisitor();
				userShopRoomVisitorLike = target.getUserShopRoomVisitorLike();
				userShopRoomReq1 = target.getUserShopRoomReq1();
				userShopRoomReq2 = target.getUserShopRoomReq2();
				userShopRoomEventType = target.getUserShopRoomEventType();
				userShopRoomTrendItem = target.getUserShopRoomTrendItem();
				userShopRoomTrendNextItemCount = target.getUserShopRoomTrendNextItemCount();
				userBuildStatus = target.getUserBuildStatus();
				userBuildUpradeFinishTime = target.getUserBuildUpradeFinishTime();
				userShopRoomUnitProfit = target.getUserShopRoomUnitProfit();
				userShopRoomMoneyPool = target.getUserShopRoomMoneyPool();
				userShopRoomManagerProfit = target.getUserShopRoomManagerProfit();
				userShopRoomBuff = target.getUserShopRoomBuff();
				userShopRoomEmployeeMap.Clear();
				// Keys are copied as they are, so the copy keeps the source's key numbering, gaps
				// included.
				foreach (KeyValuePair<ObscuredInt, UserEmployee> entry in target.getUserShopRoomEmployeeMap()) {
					UserEmployee employee = new UserEmployee();
					employee.copyFrom(entry.Value);
					userShopRoomEmployeeMap.Add(entry.Key, employee);
				}
				userShopRoomItemMap.Clear();
				foreach (KeyValuePair<ObscuredInt, UserShopItem> entry in target.getUserShopRoomItemMap()) {
					// The item map and the selling map each get their own new items, so if the
					// source holds one item object in both maps, this room ends up with two
					// separate objects.
					UserShopItem item = new UserShopItem();
					item.copyFrom(entry.Value);
					userShopRoomItemMap.Add(entry.Key, item);
				}
				userShopRoomSellingMap.Clear();
				foreach (KeyValuePair<ObscuredInt, UserShopItem> entry in target.getUserShopRoomSellingMap()) {
					UserShopItem item = new UserShopItem();
					item.copyFrom(entry.Value);
					userShopRoomSellingMap.Add(entry.Key, item);
				}
			}
		}
	}
}
