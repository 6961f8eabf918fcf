/*
 * Holds one employee card as anti-cheat obscured fields behind getter and setter pairs, and moves
 * it in and out of a binary stream. serialize writes every scalar and then the three maps.
 * deserialize must read them back in exactly that order: the stream carries no field names or
 * per-entry lengths, so a field added to one method and not the other misreads every value after
 * it. The nested skill, product and item records write and read their own bytes inside this
 * record's stream. copyFrom builds a deep copy using those records' own copyFrom.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
	/// <summary>
	/// One employee card: its catalogue values (rarity, job, abilities), the player's progress on
	/// it (level, exp, found) and its work (floor, state, stock, restock timer), with its skills,
	/// its queued products and its worn items as maps keyed from 1.
	/// </summary>
	[Serializable]
	public class UserEmployee : AbstractContent
	{
		/// <summary>
		/// Each scalar is stored obscured and cast to a plain int, double or bool only when
		/// written; setters and deserialize assign plain values through the obscured types'
		/// implicit conversions.
		/// </summary>
		private ObscuredInt employeeID = 0;
		/// <summary>
		/// Compared by callers with EmployeeRarity.NORMAL (1); for that rarity the art is picked by
		/// the face id below.
		/// </summary>
		private ObscuredInt employeeRarity = 0;
		private ObscuredInt employeeCommonFaceId = 0;
		private ObscuredInt employeeJobType = 0;
		/// <summary>
		/// Has a setter but no getter, so inside this class only serialize and copyFrom read it.
		/// </summary>
		private ObscuredInt employeeOrderId = 0;
		private ObscuredInt employeeUnlockLevel = 0;
		private ObscuredInt employeeLevel = 0;
		private ObscuredInt employeeExp = 0;
		/// <summary>
		/// Kept as ObscuredBool but written as a single byte, which ReadBoolean takes back.
		/// </summary>
		private ObscuredBool employeeIsFound = false;
		private ObscuredInt employeePositionID = 0;
		private ObscuredDouble employeeAbilityProfitability = 0;
		private ObscuredDouble employeeAbilityFame = 0;
		private ObscuredDouble employeeAbilityCharisma = 0;
		private ObscuredDouble employeeAbilitySpeed = 0;
		private ObscuredDouble employeeAbilityProfitabilityGrowth = 0;
		private ObscuredDouble employeeAbilityFameGrowth = 0;
		private ObscuredDouble employeeAbilityCharismaGrowth = 0;
		private ObscuredDouble employeeAbilitySpeedGrowth = 0;
		private ObscuredInt employeeStatus = 0;
		private ObscuredDouble employeeStock = 0;
		private ObscuredDouble employeeMaxStock = 0;
		private ObscuredDouble employeeStockGrowth = 0;
		private ObscuredInt employeeStockItemId = 0;
		private ObscuredDouble employeeSalesPrice = 0;
		private ObscuredInt employeeWorkingFloor = 0;
		private ObscuredInt employeeWorkingState = 0;
		private ObscuredDouble employeeEndWorkingTime = 0;
		private ObscuredDouble employeeTotalWorkingTime = 0;
		/// <summary>
		/// All three maps are created here and reassigned nowhere, so a new card, and one from
		/// NewInstance, starts with empty maps rather than null.
		/// </summary>
		private Dictionary<ObscuredInt, GameCombo> employeeSkillMap = new Dictionary<ObscuredInt, GameCombo>();
		private Dictionary<ObscuredInt, UserShopItem> employeeWorkingQueue = new Dictionary<ObscuredInt, UserShopItem>();
		private Dictionary<ObscuredInt, GameItem> employeeItem = new Dictionary<ObscuredInt, GameItem>();

		/// <summary>
		/// Leaves every number at zero, the found flag false and the maps empty; deserialize or
		/// copyFrom then fills it.
		/// </summary>
		public UserEmployee() { }

		public ObscuredInt getEmployeeID() { return employeeID; }
		public void setEmployeeID(ObscuredInt value) { employeeID = value; }

		public ObscuredInt getEmployeeRarity() { return employeeRarity; }
		public void setEmployeeRarity(ObscuredInt value) { employeeRarity = value; }

		public ObscuredInt getEmployeeCommonFaceId() { return employeeCommonFaceId; }
		public void setEmployeeCommonFaceId(ObscuredInt value) { employeeCommonFaceId = value; }

		public ObscuredInt getEmployeeJobType() { return employeeJobType; }
		public void setEmployeeJobType(ObscuredInt value) { employeeJobType = value; }

		public void setEmployeeOrderId(ObscuredInt value) { employeeOrderId = value; }

		public ObscuredInt getEmployeeUnlockLevel() { return employeeUnlockLevel; }
		public void setEmployeeUnlockLevel(ObscuredInt value) { employeeUnlockLevel = value; }

		public ObscuredInt getEmployeeLevel() { return employeeLevel; }
		public void setEmployeeLevel(ObscuredInt value) { employeeLevel = value; }

		public ObscuredInt getEmployeeExp() { return employeeExp; }
		public void setEmployeeExp(ObscuredInt value) { employeeExp = value; }

		public ObscuredBool getEmployeeIsFound() { return employeeIsFound; }
		public void setEmployeeIsFound(ObscuredBool value) { employeeIsFound = value; }

		public ObscuredInt getEmployeePositionID() { return employeePositionID; }
		public void setEmployeePositionID(ObscuredInt value) { employeePositionID = value; }

		public ObscuredDouble getEmployeeAbilityProfitability() { return employeeAbilityProfitability; }
		public void setEmployeeAbilityProfitability(ObscuredDouble value) { employeeAbilityProfitability = value; }

		public ObscuredDouble getEmployeeAbilityFame() { return employeeAbilityFame; }
		public void setEmployeeAbilityFame(ObscuredDouble value) { employeeAbilityFame = value; }

		public ObscuredDouble getEmployeeAbilityCharisma() { return employeeAbilityCharisma; }
		public void setEmployeeAbilityCharisma(ObscuredDouble value) { employeeAbilityCharisma = value; }

		public ObscuredDouble getEmployeeAbilitySpeed() { return employeeAbilitySpeed; }
		public void setEmployeeAbilitySpeed(ObscuredDouble value) { employeeAbilitySpeed = value; }

		public ObscuredDouble getEmployeeAbilityProfitabilityGrowth() { return employeeAbilityProfitabilityGrowth; }
		public void setEmployeeAbilityProfitabilityGrowth(ObscuredDouble value) { employeeAbilityProfitabilityGrowth = value; }

		public ObscuredDouble getEmployeeAbilityFameGrowth() { return employeeAbilityFameGrowth; }
		public void setEmployeeAbilityFameGrowth(ObscuredDouble value) { employeeAbilityFameGrowth = value; }

		public ObscuredDouble getEmployeeAbilityCharismaGrowth() { return employeeAbilityCharismaGrowth; }
		public void setEmployeeAbilityCharismaGrowth(ObscuredDouble value) { employeeAbilityCharismaGrowth = value; }

		public ObscuredDouble getEmployeeAbilitySpeedGrowth() { return employeeAbilitySpeedGrowth; }
		public void setEmployeeAbilitySpeedGrowth(ObscuredDouble value) { employeeAbilitySpeedGrowth = value; }

		public ObscuredInt getEmployeeStatus() { return employeeStatus; }
		public void setEmployeeStatus(ObscuredInt value) { employeeStatus = value; }

		public ObscuredDouble getEmployeeStock() { return employeeStock; }
		public void setEmployeeStock(ObscuredDouble value) { employeeStock = value; }

		public ObscuredDouble getEmployeeMaxStock() { return employeeMaxStock; }
		public void setEmployeeMaxStock(ObscuredDouble value) { employeeMaxStock = value; }

		public ObscuredDouble getEmployeeStockGrowth() { return employeeStockGrowth; }
		public void setEmployeeStockGrowth(ObscuredDouble value) { employeeStockGrowth = value; }

		public ObscuredInt getEmployeeStockItemId() { return employeeStockItemId; }
		public void setEmployeeStockItemId(ObscuredInt value) { employeeStockItemId = value; }

		public ObscuredDouble getEmployeeSalesPrice() { return employeeSalesPrice; }
		public void setEmployeeSalesPrice(ObscuredDouble value) { employeeSalesPrice = value; }

		public ObscuredInt getEmployeeWorkingFloor() { return employeeWorkingFloor; }
		public void setEmployeeWorkingFloor(ObscuredInt value) { employeeWorkingFloor = value; }

		public ObscuredInt getEmployeeWorkingState() { return employeeWorkingState; }
		public void setEmployeeWorkingState(ObscuredInt value) { employeeWorkingState = value; }

		public ObscuredDouble getEmployeeEndWorkingTime() { return employeeEndWorkingTime; }
		public void setEmployeeEndWorkingTime(ObscuredDouble value) { employeeEndWorkingTime = value; }

		public ObscuredDouble getEmployeeTotalWorkingTime() { return employeeTotalWorkingTime; }
		public void setEmployeeTotalWorkingTime(ObscuredDouble value) { employeeTotalWorkingTime = value; }

		/// <summary>
		/// Returns the live map, not a copy: entries a caller adds or removes belong to this card
		/// and go into its next serialize.
		/// </summary>
		public Dictionary<ObscuredInt, GameCombo> getEmployeeSkillMap() { return employeeSkillMap; }

		public Dictionary<ObscuredInt, UserShopItem> getEmployeeWorkingQueue() { return employeeWorkingQueue; }

		public Dictionary<ObscuredInt, GameItem> getEmployeeItem() { return employeeItem; }

		/// <summary>
		/// Base part, the scalars in declaration order (the found flag as one byte), then the
		/// skill, queue and item maps, each as an int count followed by an int key and the value's
		/// own fields per entry. deserialize reads the same order.
		/// </summary>
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			// Each cast takes the plain value out of the obscured field, so the stream holds
			// ordinary Int32 and Double bytes.
			writer.Write((int)employeeID);
			writer.Write((int)employeeRarity);
			writer.Write((int)employeeCommonFaceId);
			writer.Write((int)employeeJobType);
			writer.Write((int)employeeOrderId);
			writer.Write((int)employeeUnlockLevel);
			writer.Write((int)employeeLevel);
			writer.Write((int)employeeExp);
			// One byte, not four, so the next int starts one byte later than the surrounding ints
			// would suggest.
			writer.Write((bool)employeeIsFound);
			writer.Write((int)employeePositionID);
			writer.Write((double)employeeAbilityProfitability);
			writer.Write((double)employeeAbilityFame);
			writer.Write((double)employeeAbilityCharisma);
			writer.Write((double)employeeAbilitySpeed);
			writer.Write((double)employeeAbilityProfitabilityGrowth);
			writer.Write((double)employeeAbilityFameGrowth);
			writer.Write((double)employeeAbilityCharismaGrowth);
			writer.Write((double)employeeAbilitySpeedGrowth);
			writer.Write((int)employeeStatus);
			writer.Write((double)employeeStock);
			writer.Write((double)employeeMaxStock);
			writer.Write((double)employeeStockGrowth);
			writer.Write((int)employeeStockItemId);
			writer.Write((double)employeeSalesPrice);
			writer.Write((int)employeeWorkingFloor);
			writer.Write((int)employeeWorkingState);
			writer.Write((double)employeeEndWorkingTime);
			writer.Write((double)employeeTotalWorkingTime);
			// The count comes before the entries so deserialize knows how many key-and-record
			// pairs to read; an empty map writes just a zero.
			writer.Write(employeeSkillMap.Count);
			foreach (KeyValuePair<ObscuredInt, GameCombo> entry in employeeSkillMap) {
				// The key goes first as a plain Int32, then the record's own bytes follow
				// directly, starting with its empty base part.
				writer.Write((int)entry.Key);
				// Each value must be non-null, since its serialize is called on it directly.
				entry.Value.serialize(writer);
			}
			writer.Write(employeeWorkingQueue.Count);
			foreach (KeyValuePair<ObscuredInt, UserShopItem> entry in employeeWorkingQueue) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			writer.Write(employeeItem.Count);
			foreach (KeyValuePair<ObscuredInt, GameItem> entry in employeeItem) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
		}

		/// <summary>
		/// Every field is overwritten from the stream, so nothing from the card's earlier state
		/// survives apart from what the maps' Clear calls remove.
		/// </summary>
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			employeeID = reader.ReadInt32();
			employeeRarity = reader.ReadInt32();
			employeeCommonFaceId = reader.ReadInt32();
			employeeJobType = reader.ReadInt32();
			employeeOrderId = reader.ReadInt32();
			employeeUnlockLevel = reader.ReadInt32();
			employeeLevel = reader.ReadInt32();
			employeeExp = reader.ReadInt32();
			// Reads the single byte written for the found flag; reading it as an Int32 would shift
			// all later fields by three bytes.
			employeeIsFound = reader.ReadBoolean();
			employeePositionID = reader.ReadInt32();
			employeeAbilityProfitability = reader.ReadDouble();
			employeeAbilityFame = reader.ReadDouble();
			employeeAbilityCharisma = reader.ReadDouble();
			employeeAbilitySpeed = reader.ReadDouble();
			employeeAbilityProfitabilityGrowth = reader.ReadDouble();
			employeeAbilityFameGrowth = reader.ReadDouble();
			employeeAbilityCharismaGrowth = reader.ReadDouble();
			employeeAbilitySpeedGrowth = reader.ReadDouble();
			employeeStatus = reader.ReadInt32();
			employeeStock = reader.ReadDouble();
			employeeMaxStock = reader.ReadDouble();
			employeeStockGrowth = reader.ReadDouble();
			employeeStockItemId = reader.ReadInt32();
			employeeSalesPrice = reader.ReadDouble();
			employeeWorkingFloor = reader.ReadInt32();
			employeeWorkingState = reader.ReadInt32();
			employeeEndWorkingTime = reader.ReadDouble();
			employeeTotalWorkingTime = reader.ReadDouble();
			// The maps are cleared first, so a reused instance holds only what was read.
			ObscuredInt count = reader.ReadInt32();
			employeeSkillMap.Clear();
			for (ObscuredInt i = 0; i < count; i++) {
				ObscuredInt key = reader.ReadInt32();
				// A fresh GameCombo per entry reads three ints, three doubles and two
				// length-prefixed strings, matching GameCombo.serialize.
				GameCombo skill = new GameCombo();
				skill.deserialize(reader);
				// Dictionary.Add throws on a repeated key; a stream written by serialize from a
				// dictionary never holds one.
				employeeSkillMap.Add(key, skill);
			}
			count = reader.ReadInt32();
			employeeWorkingQueue.Clear();
			for (ObscuredInt i = 0; i < count; i++) {
				ObscuredInt key = reader.ReadInt32();
				UserShopItem product = new UserShopItem();
				// Reads exactly the bytes UserShopItem.serialize wrote for this entry, leaving the
				// reader at the next key.
				product.deserialize(reader);
				employeeWorkingQueue.Add(key, product);
			}
			count = reader.ReadInt32();
			employeeItem.Clear();
			for (ObscuredInt i = 0; i < count; i++) {
				ObscuredInt key = reader.ReadInt32();
				GameItem item = new GameItem();
				item.deserialize(reader);
				employeeItem.Add(key, item);
			}
		}

		/// <summary>
		/// Gives a blank card of the same class, which a caller can then fill with deserialize or
		/// copyFrom.
		/// </summary>
		public override IContent NewInstance()
		{
			return new UserEmployee();
		}

		/// <summary>
		/// Copies only from another UserEmployee; other types are ignored. The maps are emptied
		/// first and refilled with new copies, so a card copied from the catalogue shares no skill
		/// or item objects with it.
		/// </summary>
		public override void copyFrom(IContent copyTarget)
		{
			// A null or non-employee argument fails this test, so the card is left unchanged.
			if (copyTarget is UserEmployee) {
				UserEmployee target = (UserEmployee)copyTarget;
				employeeID = target.getEmployeeID();
				employeeRarity = target.getEmployeeRarity();
				employeeCommonFaceId = target.getEmployeeCommonFaceId();
				employeeJobType = target.getEmployeeJobType();
				// No getter for the order id: the private field of the same class is read.
				employeeOrderId = target.employeeOrderId;
				employeeUnlockLevel = target.getEmployeeUnlockLevel();
				employeeLevel = target.getEmployeeLevel();
				employeeExp = target.getEmployeeExp();
				employeeIsFound = target.getEmployeeIsFound();
				employeePositionID = target.getEmployeePositionID();
				employeeAbilityProfitability = target.getEmployeeAbilityProfitability();
				employeeAbilityFame = target.getEmployeeAbilityFame();
				employeeAbilityCharisma = target.getEmployeeAbilityCharisma();
				employeeAbilitySpeed = target.getEmployeeAbilitySpeed();
				employeeAbilityProfitabilityGrowth = target.getEmployeeAbilityProfitabilityGrowth();
				employeeAbilityFameGrowth = target.getEmployeeAbilityFameGrowth();
				employeeAbilityCharismaGrowth = target.getEmployeeAbilityCharismaGrowth();
				employeeAbilitySpeedGrowth = target.getEmployeeAbilitySpeedGrowth();
				employeeStatus = target.getEmployeeStatus();
				employeeStock = target.getEmployeeStock();
				employeeMaxStock = target.getEmployeeMaxStock();
				employeeStockGrowth = target.getEmployeeStockGrowth();
				employeeStockItemId = target.getEmployeeStockItemId();
				employeeSalesPrice = target.getEmployeeSalesPrice();
				employeeWorkingFloor = target.getEmployeeWorkingFloor();
				employeeWorkingState = target.getEmployeeWorkingState();
				employeeEndWorkingTime = target.getEmployeeEndWorkingTime();
				employeeTotalWorkingTime = target.getEmployeeTotalWorkingTime();
				// Cleared before refilling, so entries this card held under keys the source lacks
				// do not survive the copy.
				employeeSkillMap.Clear();
				foreach (KeyValuePair<ObscuredInt, GameCombo> entry in target.getEmployeeSkillMap()) {
					GameCombo skill = new GameCombo();
					// GameCombo.copyFrom copies all eight of its fields, the chance included, into
					// the new skill.
					skill.copyFrom(entry.Value);
					// The source's keys are reused as they are, so the copy has the same key order
					// as the source.
					employeeSkillMap.Add(entry.Key, skill);
				}
				employeeWorkingQueue.Clear();
				foreach (KeyValuePair<ObscuredInt, UserShopItem> entry in target.getEmployeeWorkingQueue()) {
					UserShopItem product = new UserShopItem();
					// The new product gets its values from UserShopItem.copyFrom rather than
					// sharing the source's entry.
					product.copyFrom(entry.Value);
					employeeWorkingQueue.Add(entry.Key, product);
				}
				employeeItem.Clear();
				foreach (KeyValuePair<ObscuredInt, GameItem> entry in target.getEmployeeItem()) {
					GameItem item = new GameItem();
					// As with skills and products, the worn item becomes a new GameItem object
					// filled from the source's entry.
					item.copyFrom(entry.Value);
					employeeItem.Add(entry.Key, item);
				}
			}
		}
	}
}
