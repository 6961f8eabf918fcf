/*
 * Holds fourteen integer values as ObscuredInt: level, exp, six unlock slots, three bonus amounts
 * and three tool gift slots. The binary form is the base class data followed by these fourteen
 * values as 4-byte ints, 56 bytes in all, in declaration order. deserialize must read them back in
 * that same order. NewInstance returns a new all-zero record, and copyFrom copies the fourteen
 * fields from another GameUnlock.
 */
namespace DataObject
{
	using System;
	using CodeStage.AntiCheat.ObscuredTypes;
	
	[Serializable]
	public class GameUnlock : AbstractContent
	{
		/// <summary>
		/// All fields default to zero. A record that is never set or deserialized keeps zero in
		/// every slot, and serialize writes those zeros.
		/// </summary>
		private ObscuredInt level = 0;
		private ObscuredInt exp = 0;
		/// <summary>
		/// unlock1 to unlock6 are six separate fields with no array behind them. Adding a seventh
		/// means a new field plus a matching line in serialize, deserialize, toString and copyFrom,
		/// and it grows this part of the stream from 56 to 60 bytes.
		/// </summary>
		private ObscuredInt unlock1 = 0;
		private ObscuredInt unlock2 = 0;
		private ObscuredInt unlock3 = 0;
		private ObscuredInt unlock4 = 0;
		private ObscuredInt unlock5 = 0;
		private ObscuredInt unlock6 = 0;
		private ObscuredInt cashBonus = 0;
		private ObscuredInt friendPts = 0;
		private ObscuredInt gemsBonus = 0;
		private ObscuredInt toolGift1 = 0;
		private ObscuredInt toolGift2 = 0;
		private ObscuredInt toolGift3 = 0;
		
		public ObscuredInt getLevel() {
			return level;
		}
		
		public void setLevel(ObscuredInt value) {
			level = value;
		}
		
		public ObscuredInt getExp() {
			return exp;
		}
		
		public void setExp(ObscuredInt value) {
			exp = value;
		}
		
		public ObscuredInt getUnlock1() {
			return unlock1;
		}
		
		public void setUnlock1(ObscuredInt value) {
			unlock1 = value;
		}
		
		public ObscuredInt getUnlock2() {
			return unlock2;
		}
		
		public void setUnlock2(ObscuredInt value) {
			unlock2 = value;
		}
		
		public ObscuredInt getUnlock3() {
			return unlock3;
		}
		
		public void setUnlock3(ObscuredInt value) {
			unlock3 = value;
		}
		
		public ObscuredInt getUnlock4() {
			return unlock4;
		}
		
		public void setUnlock4(ObscuredInt value) {
			unlock4 = value;
		}
		
		public ObscuredInt getUnlock5() {
			return unlock5;
		}
		
		public void setUnlock5(ObscuredInt value) {
			unlock5 = value;
		}
		
		public ObscuredInt getUnlock6() {
			return unlock6;
		}
		
		public void setUnlock6(ObscuredInt value) {
			unlock6 = value;
		}
		
		public ObscuredInt getCashBonus() {
			return cashBonus;
		}
		
		public void setCashBonus(ObscuredInt value) {
			cashBonus = value;
		}
		
		public ObscuredInt getFriendPts() {
			return friendPts;
		}
		
		public void setFriendPts(ObscuredInt value) {
			friendPts = value;
		}
		
		public ObscuredInt getGemsBonus() {
			return gemsBonus;
		}
		
		public void setGemsBonus(ObscuredInt value) {
			gemsBonus = value;
		}
		
		public ObscuredInt getToolGift1() {
			return toolGift1;
		}
		
		public void setToolGift1(ObscuredInt value) {
			toolGift1 = value;
		}
		
		public ObscuredInt getToolGift2() {
			return toolGift2;
		}
		
		public void setToolGift2(ObscuredInt value) {
			toolGift2 = value;
		}
		
		public ObscuredInt getToolGift3() {
			return toolGift3;
		}
		
		public void setToolGift3(ObscuredInt value) {
			toolGift3 = value;
		}
		
		public override void serialize(System.IO.BinaryWriter writer)
		{
			base.serialize(writer);
			// The write order fixes the stream layout. level sits at offset 0 after the base data,
			// each later field sits 4 bytes further on, and toolGift3 lands at offset 52.
			writer.Write((int)level);
			writer.Write((int)exp);
			writer.Write((int)unlock1);
			writer.Write((int)unlock2);
			writer.Write((int)unlock3);
			writer.Write((int)unlock4);
			writer.Write((int)unlock5);
			writer.Write((int)unlock6);
			writer.Write((int)cashBonus);
			writer.Write((int)friendPts);
			writer.Write((int)gemsBonus);
			writer.Write((int)toolGift1);
			writer.Write((int)toolGift2);
			writer.Write((int)toolGift3);
		}
		
		public override void deserialize (System.IO.BinaryReader reader)
		{
			// Reading the base first keeps the stream position aligned with serialize. If fewer
			// than 56 bytes remain after the base data, ReadInt32 throws EndOfStreamException, and
			// the fields read so far have already been overwritten.
			base.deserialize(reader);
			this.level = (ObscuredInt)reader.ReadInt32();
			this.exp = (ObscuredInt)reader.ReadInt32();
			this.unlock1 = (ObscuredInt)reader.ReadInt32();
			this.unlock2 = (ObscuredInt)reader.ReadInt32();
			this.unlock3 = (ObscuredInt)reader.ReadInt32();
			this.unlock4 = (ObscuredInt)reader.ReadInt32();
			this.unlock5 = (ObscuredInt)reader.ReadInt32();
			this.unlock6 = (ObscuredInt)reader.ReadInt32();
			this.cashBonus = (ObscuredInt)reader.ReadInt32();
			this.friendPts = (ObscuredInt)reader.ReadInt32();
			this.gemsBonus = (ObscuredInt)reader.ReadInt32();
			this.toolGift1 = (ObscuredInt)reader.ReadInt32();
			this.toolGift2 = (ObscuredInt)reader.ReadInt32();
			this.toolGift3 = (ObscuredInt)reader.ReadInt32();
		}
		
		public override IContent NewInstance()
		{
			return new GameUnlock();
		}
		
		public string toString()
		{
			// Joins the fourteen values with no separator, so level 5 and exp 120 begin the text
			// as "5120". This is a plain method, not Object.ToString.
			string restr = string.Empty;
			
			restr += level;
			restr += exp;
			restr += unlock1;
			restr += unlock2;
			restr += unlock3;
			restr += unlock4;
			restr += unlock5;
			restr += unlock6;
			restr += cashBonus;
			restr += friendPts;
			restr += gemsBonus;
			restr += toolGift1;
			restr += toolGift2;
			restr += toolGift3;
			
			return restr;
		}
		
		public override void copyFrom (IContent copyTarget)
		{
			// The is test fails for null and for other IContent types, so such calls change
			// nothing. Base class state is left as it was.
			if (copyTarget is GameUnlock) {
				GameUnlock targetItem = (GameUnlock)copyTarget;
				level = targetItem.getLevel();
				exp = targetItem.getExp();
				unlock1 = targetItem.getUnlock1();
				unlock2 = targetItem.getUnlock2();
				unlock3 = targetItem.getUnlock3();
				unlock4 = targetItem.getUnlock4();
				unlock5 = targetItem.getUnlock5();
				unlock6 = targetItem.getUnlock6();
				cashBonus = targetItem.getCashBonus();
				friendPts = targetItem.getFriendPts();
				gemsBonus = targetItem.getGemsBonus();
				toolGift1 = targetItem.getToolGift1();
				toolGift2 = targetItem.getToolGift2();
				toolGift3 = targetItem.getToolGift3();
			}
		}
	}
}
