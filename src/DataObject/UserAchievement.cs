/*
 * Holds one achievement record as six ObscuredInt values and one ObscuredDouble goal. serialize
 * writes the base data and then the seven values in declaration order, and deserialize reads them
 * back in that order. copyFrom copies all seven from another UserAchievement. The goal is the only
 * 8-byte value, so this part of the stream is 32 bytes rather than 28.
 */
namespace DataObject
{
	using System;
	using CodeStage.AntiCheat.ObscuredTypes;
	
	[Serializable]
	public class UserAchievement : AbstractContent
	{
		private ObscuredInt achievementID = 0;
		private ObscuredInt achievementType = 0;
		/// <summary>
		/// The goal is a double, initialized from the float literal 0f, which converts to 0.0. It
		/// must be written with Write(double) and read with ReadDouble, or the stream falls out of
		/// alignment.
		/// </summary>
		private ObscuredDouble achievementGoal = 0f;
		private ObscuredInt achievementOpenID = 0;
		private ObscuredInt achievementGift = 0;
		private ObscuredInt achievementFriendPts = 0;
		private ObscuredInt achievementCash = 0;
		
		public ObscuredInt getAchievementID() {
			return achievementID;
		}
		
		public void setAchievementID(ObscuredInt value) {
			achievementID = value;
		}
		
		public ObscuredInt getAchievementType() {
			return achievementType;
		}
		
		public void setAchievementType(ObscuredInt value) {
			achievementType = value;
		}
		
		public ObscuredDouble getAchievementGoal() {
			return achievementGoal;
		}
		
		public void setAchievementGoal(ObscuredDouble value) {
			achievementGoal = value;
		}
		
		public ObscuredInt getAchievementOpenID() {
			return achievementOpenID;
		}
		
		public void setAchievementOpenID(ObscuredInt value) {
			achievementOpenID = value;
		}
		
		public ObscuredInt getAchievementGift() {
			return achievementGift;
		}
		
		public void setAchievementGift(ObscuredInt value) {
			achievementGift = value;
		}
		
		public ObscuredInt getAchievementFriendPts() {
			return achievementFriendPts;
		}
		
		public void setAchievementFriendPts(ObscuredInt value) {
			achievementFriendPts = value;
		}
		
		public ObscuredInt getAchievementCash() {
			return achievementCash;
		}
		
		public void setAchievementCash(ObscuredInt value) {
			achievementCash = value;
		}
		
		public override void serialize(System.IO.BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write((int)achievementID);
			writer.Write((int)achievementType);
			// The goal starts 8 bytes into this part, after two 4-byte ints, and takes 8 bytes
			// itself, so achievementOpenID starts at offset 16.
			writer.Write((double)achievementGoal);
			writer.Write((int)achievementOpenID);
			writer.Write((int)achievementGift);
			writer.Write((int)achievementFriendPts);
			writer.Write((int)achievementCash);
		}
		
		public override void deserialize (System.IO.BinaryReader reader)
		{
			base.deserialize(reader);
			this.achievementID = (ObscuredInt)reader.ReadInt32();
			this.achievementType = (ObscuredInt)reader.ReadInt32();
			// This ReadDouble must match the Write(double) in serialize. Reading the goal as an
			// int would shift every later field by 4 bytes.
			this.achievementGoal = (ObscuredDouble)reader.ReadDouble();
			this.achievementOpenID = (ObscuredInt)reader.ReadInt32();
			this.achievementGift = (ObscuredInt)reader.ReadInt32();
			this.achievementFriendPts = (ObscuredInt)reader.ReadInt32();
			this.achievementCash = (ObscuredInt)reader.ReadInt32();
		}
		
		public override IContent NewInstance()
		{
			return new UserAchievement();
		}
		
		public string toString()
		{
			// Values run together without separators. With a point as decimal mark, type 1, goal
			// 2.5 and open ID 7 give "12.57" in the middle of the result.
			string restr = string.Empty;
			
			restr += achievementID;
			restr += achievementType;
			restr += achievementGoal;
			restr += achievementOpenID;
			restr += achievementGift;
			restr += achievementFriendPts;
			restr += achievementCash;
			
			return restr;
		}
		
		public override void copyFrom (IContent copyTarget)
		{
			// Null or another IContent type leaves the record unchanged, and base class fields are
			// never copied here.
			if (copyTarget is UserAchievement) {
				UserAchievement targetItem = (UserAchievement)copyTarget;
				achievementID = targetItem.getAchievementID();
				achievementType = targetItem.getAchievementType();
				achievementGoal = targetItem.getAchievementGoal();
				achievementOpenID = targetItem.getAchievementOpenID();
				achievementGift = targetItem.getAchievementGift();
				achievementFriendPts = targetItem.getAchievementFriendPts();
				achievementCash = targetItem.getAchievementCash();
			}
		}
	}
}
