/*
 * Keeps one shop item's state, mostly in obscured fields, and moves it through a binary stream or
 * between instances. serialize writes the base data and then nineteen fields in a fixed order.
 * deserialize has to mirror that order and every field's width exactly, since one wrong width
 * shifts every later read. copyFrom and toString cover the same nineteen fields, and NewInstance
 * supplies an empty object for a reader to fill.
 */
using System;
using System.IO;

using CodeStage.AntiCheat.ObscuredTypes;
namespace DataObject{
	[System.Serializable]
	public  class UserShopItem : AbstractContent {
		private ObscuredInt shopItemID= 0;
		private ObscuredInt shopItemLevel= 0;
		private string shopItemName= string.Empty;
		private ObscuredDouble shopItemStock=0;
		private ObscuredDouble shopItemRate=0;
		private ObscuredDouble shopItemCost=0;
		private ObscuredDouble shopItemUpgradeCost=0;
		private ObscuredInt shopItemBelongRoomID=0;
		private ObscuredDouble shopItemSuccessRate=0;
		private ObscuredDouble shopItemGainXP=0;
		private ObscuredDouble shopItemSalesPrice=0;
		private ObscuredInt shopItemRes1=0;
		private ObscuredInt shopItemRes1Value=0;
		private ObscuredInt shopItemRes2=0;
		private ObscuredInt shopItemRes2Value=0;
		/// <summary>
		/// Unlike its neighbours this is a plain long, so it is not kept obscured in memory and
		/// goes to the stream as an 8-byte Int64.
		/// </summary>
		private long shopItemTotalTime= 0;
		private ObscuredDouble shopItemEndTime=0;
		private ObscuredDouble shopItemLastCollectTime=0;
		private ObscuredInt shopItemUnlockOfficeLevel= 0;
		private ObscuredInt shopItemType= 0;
		private ObscuredDouble shopItemWorth= 0;
		
		public UserShopItem(){
			
		}
		
		
		
		public ObscuredInt getShopItemID() {
			return shopItemID;
		}
		
		public void setShopItemID(ObscuredInt value) {
			shopItemID = value;
		}
		
		public ObscuredInt getShopItemLevel() {
			return shopItemLevel;
		}
		
		public void setShopItemLevel(ObscuredInt value) {
			shopItemLevel = value;
		}
		
		public string getShopItemName() {
			return shopItemName;
		}
		
		public void setShopItemName(string value) {
			shopItemName = value;
		}
		
		public ObscuredDouble getShopItemStock() {
			return shopItemStock;
		}
		
		public void setShopItemStock(ObscuredDouble value) {
			shopItemStock = value;
		}
		
		public ObscuredDouble getShopItemRate() {
			return shopItemRate;
		}
		
		public void setShopItemRate(ObscuredDouble value) {
			shopItemRate = value;
		}
		
		public ObscuredDouble getShopItemCost() {
			return shopItemCost;
		}
		
		public void setShopItemCost(ObscuredDouble value) {
			shopItemCost = value;
		}
		
		public ObscuredDouble getShopItemUpgradeCost() {
			return shopItemUpgradeCost;
		}
		
		public void setShopItemUpgradeCost(ObscuredDouble value) {
			shopItemUpgradeCost = value;
		}
		
		public ObscuredInt getShopItemBelongRoomID() {
			return shopItemBelongRoomID;
		}
		
		public void setShopItemBelongRoomID(ObscuredInt value) {
			shopItemBelongRoomID = value;
		}
		
		public ObscuredDouble getShopItemSuccessRate() {
			return shopItemSuccessRate;
		}
		
		public void setShopItemSuccessRate(ObscuredDouble value) {
			shopItemSuccessRate = value;
		}
		
		public ObscuredDouble getShopItemGainXP() {
			return shopItemGainXP;
		}
		
		public void setShopItemGainXP(ObscuredDouble value) {
			shopItemGainXP = value;
		}
		
		public ObscuredDouble getShopItemSalesPrice() {
			return shopItemSalesPrice;
		}
		
		public void setShopItemSalesPrice(ObscuredDouble value) {
			shopItemSalesPrice = value;
		}
		
		public ObscuredInt getShopItemRes1() {
			return shopItemRes1;
		}
		
		public void setShopItemRes1(ObscuredInt value) {
			shopItemRes1 = value;
		}
		
		public ObscuredInt getShopItemRes1Value() {
			return shopItemRes1Value;
		}
		
		public void setShopItemRes1Value(ObscuredInt value) {
			shopItemRes1Value = value;
		}
		
		public ObscuredInt getShopItemRes2() {
			return shopItemRes2;
		}
		
		public void setShopItemRes2(ObscuredInt value) {
			shopItemRes2 = value;
		}
		
		public ObscuredInt getShopItemRes2Value() {
			return shopItemRes2Value;
		}
		
		public void setShopItemRes2Value(ObscuredInt value) {
			shopItemRes2Value = value;
		}
		
		public long getShopItemTotalTime() {
			return shopItemTotalTime;
		}
		
		public void setShopItemTotalTime(long value) {
			shopItemTotalTime = value;
		}
		
		public ObscuredDouble getShopItemEndTime() {
			return shopItemEndTime;
		}
		
		public void setShopItemEndTime(ObscuredDouble value) {
			shopItemEndTime = value;
		}
		
		public ObscuredDouble getShopItemLastCollectTime() {
			return shopItemLastCollectTime;
		}
		
		public void setShopItemLastCollectTime(ObscuredDouble value) {
			shopItemLastCollectTime = value;
		}
		
		public ObscuredInt getShopItemType() {
			return shopItemType;
		}
		
		public ObscuredDouble getShopItemWorth() {
			return shopItemWorth;
		}
		
		public ObscuredInt getShopItemUnlockOfficeLevel() {
			return shopItemUnlockOfficeLevel;
		}
		
		public void setShopItemUnlockOfficeLevel(ObscuredInt value) {
			shopItemUnlockOfficeLevel = value;
		}
		
		/// <summary>
		/// Layout after the base data: two ints, length-prefixed name, four doubles, int room ID,
		/// three doubles, four ints, one long, two doubles, one int. With a 3-byte name that is 8 +
		/// (4 + 3) + 32 + 4 + 24 + 16 + 8 + 16 + 4 = 119 bytes.
		/// </summary>
		public override void serialize(System.IO.BinaryWriter writer){
			base.serialize(writer);
			writer.Write((int)shopItemID);
			writer.Write((int)shopItemLevel);
			// The output must match what deserialize reads: a 32-bit byte count followed by that
			// many UTF-8 bytes.
			putString(shopItemName,writer);
			writer.Write((double)shopItemStock);
			writer.Write((double)shopItemRate);
			writer.Write((double)shopItemCost);
			writer.Write((double)shopItemUpgradeCost);
			writer.Write((int)shopItemBelongRoomID);
			writer.Write((double)shopItemSuccessRate);
			writer.Write((double)shopItemGainXP);
			writer.Write((double)shopItemSalesPrice);
			writer.Write((int)shopItemRes1);
			writer.Write((int)shopItemRes1Value);
			writer.Write((int)shopItemRes2);
			writer.Write((int)shopItemRes2Value);
			// No cast is needed here, because the long overload writes 8 bytes, matched by
			// ReadInt64 in deserialize.
			writer.Write(shopItemTotalTime);
			writer.Write((double)shopItemEndTime);
			writer.Write((double)shopItemLastCollectTime);
			writer.Write((int)shopItemUnlockOfficeLevel);
		}
		public override void deserialize(System.IO.BinaryReader reader){ 
			base.deserialize(reader);
			shopItemID=reader.ReadInt32();
			shopItemLevel=reader.ReadInt32();
			// This is a byte count, not a character count. A negative value makes ReadBytes throw.
			// A value past the end of the stream returns a short array, and the next ReadDouble
			// then throws EndOfStreamException.
			ObscuredInt shopItemNameLength= reader.ReadInt32();
			shopItemName=System.Text.Encoding.UTF8.GetString(reader.ReadBytes(shopItemNameLength));
			shopItemStock=reader.ReadDouble();
			shopItemRate=reader.ReadDouble();
			shopItemCost=reader.ReadDouble();
			shopItemUpgradeCost=reader.ReadDouble();
			shopItemBelongRoomID=reader.ReadInt32();
			shopItemSuccessRate=reader.ReadDouble();
			shopItemGainXP=reader.ReadDouble();
			shopItemSalesPrice=reader.ReadDouble();
			shopItemRes1=reader.ReadInt32();
			shopItemRes1Value=reader.ReadInt32();
			shopItemRes2=reader.ReadInt32();
			shopItemRes2Value=reader.ReadInt32();
			// This must stay ReadInt64. Reading only 4 bytes would shift the two doubles and the
			// final int that follow.
			shopItemTotalTime=reader.ReadInt64();
			shopItemEndTime=reader.ReadDouble();
			shopItemLastCollectTime=reader.ReadDouble();
			shopItemUnlockOfficeLevel=reader.ReadInt32();

		}
		public override IContent NewInstance(){
			return new UserShopItem();
		}
		/// <summary>
		/// This is separate from object.ToString. Values are joined with no separators, so ID 12
		/// followed by level 3 gives "123", and the field boundaries cannot be recovered.
		/// </summary>
		public string toString(){
			string toStr=string.Empty;
			toStr+=shopItemID;
			toStr+=shopItemLevel;
			toStr+=shopItemName;
			toStr+=shopItemStock;
			toStr+=shopItemRate;
			toStr+=shopItemCost;
			toStr+=shopItemUpgradeCost;
			toStr+=shopItemBelongRoomID;
			toStr+=shopItemSuccessRate;
			toStr+=shopItemGainXP;
			toStr+=shopItemSalesPrice;
			toStr+=shopItemRes1;
			toStr+=shopItemRes1Value;
			toStr+=shopItemRes2;
			toStr+=shopItemRes2Value;
			toStr+=shopItemTotalTime;
			toStr+=shopItemEndTime;
			toStr+=shopItemLastCollectTime;
			toStr+=shopItemUnlockOfficeLevel;
			return toStr;
		}
		/// <summary>
		/// Null or another type fails the is check and changes nothing. Otherwise the nineteen
		/// fields written by serialize are copied, and base-class data keeps its current values.
		/// </summary>
		public override void copyFrom(IContent copyTarget){
			if(copyTarget is UserShopItem){
				UserShopItem target =(UserShopItem)copyTarget;
				shopItemID=target.getShopItemID();
				shopItemLevel=target.getShopItemLevel();
				shopItemName=target.getShopItemName();
				shopItemStock=target.getShopItemStock();
				shopItemRate=target.getShopItemRate();
				shopItemCost=target.getShopItemCost();
				shopItemUpgradeCost=target.getShopItemUpgradeCost();
				shopItemBelongRoomID=target.getShopItemBelongRoomID();
				shopItemSuccessRate=target.getShopItemSuccessRate();
				shopItemGainXP=target.getShopItemGainXP();
				shopItemSalesPrice=target.getShopItemSalesPrice();
				shopItemRes1=target.getShopItemRes1();
				shopItemRes1Value=target.getShopItemRes1Value();
				shopItemRes2=target.getShopItemRes2();
				shopItemRes2Value=target.getShopItemRes2Value();
				shopItemTotalTime=target.getShopItemTotalTime();
				shopItemEndTime=target.getShopItemEndTime();
				shopItemLastCollectTime=target.getShopItemLastCollectTime();
				shopItemUnlockOfficeLevel=target.getShopItemUnlockOfficeLevel();
			}
		}
		
	}
}
