/*
 * Keeps one setting entry (an ID, a value and a finish time) in obscured fields. serialize and
 * deserialize must keep the same field order, and copyFrom copies the three fields between
 * instances.
 */
using System;
using System.IO;

using CodeStage.AntiCheat.ObscuredTypes;
namespace DataObject{
	[System.Serializable]
	public  class UserSetting : AbstractContent {
		/// <summary>
		/// Setting keys read by name. Friend-point slot unlocks count in the friend sales slot
		/// setting (GameKey.UserSettingMapItem.FriendSalesSlotNum).
		/// </summary>
		public enum UserSettingNameType {
			UnlockingThroughFDpoints = 1200
		}
		private ObscuredInt itemId=0;
		private ObscuredDouble itemValue=0;
		private ObscuredDouble itemFinishTime=0;
		public UserSetting(){
			
		}

		public ObscuredInt getItemId() {
			return itemId;
		}

		public void setItemId(ObscuredInt value) {
			itemId = value;
		}

		public ObscuredDouble getItemValue() {
			return itemValue;
		}

		public void setItemValue(ObscuredDouble value) {
			itemValue = value;
		}

		public ObscuredDouble getItemFinishTime() {
			return itemFinishTime;
		}

		public void setItemFinishTime(ObscuredDouble value) {
			itemFinishTime = value;
		}

		/// <summary>
		/// After the base data this writes a 4-byte int and two 8-byte doubles, 20 bytes in all,
		/// which deserialize reads back in the same order.
		/// </summary>
		public override void serialize(System.IO.BinaryWriter writer){
			base.serialize(writer);
			writer.Write((int)itemId);
			writer.Write((double)itemValue);
			writer.Write((double)itemFinishTime);
		}
		public override void deserialize(System.IO.BinaryReader reader){ 
			base.deserialize(reader);
			itemId=reader.ReadInt32();
			itemValue=reader.ReadDouble();
			itemFinishTime=reader.ReadDouble();
		}
		public override IContent NewInstance(){
			return new UserSetting();
		}
		/// <summary>
		/// The values are concatenated with no separators, so the field boundaries are lost.
		/// </summary>
		public string toString(){
			string toStr=string.Empty;
			toStr+=itemId;
			toStr+=itemValue;
			toStr+=itemFinishTime;
			return toStr;
		}
		/// <summary>
		/// A null or non-UserSetting argument leaves this object unchanged. Base-class fields are
		/// not copied here.
		/// </summary>
		public override void copyFrom(IContent copyTarget){
			if(copyTarget is UserSetting){
				UserSetting target =(UserSetting)copyTarget;
				itemId=target.getItemId();
				itemValue=target.getItemValue();
				itemFinishTime=target.getItemFinishTime();
			}
		}
	}
}
