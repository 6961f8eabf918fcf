/*
 * Keeps one project entry's values in anti-cheat obscured fields and moves them through a binary
 * stream or between instances. serialize writes the base-class data first, then each field in a
 * fixed order and width. deserialize must read them back in exactly that order and width, or every
 * later field is misread. NewInstance returns an empty object for a reader to fill. copyFrom
 * overwrites this object's own fields from another UserProjectItem.
 */
using System;
using System.IO;

using CodeStage.AntiCheat.ObscuredTypes;
namespace DataObject{
	[System.Serializable]
	public  class UserProjectItem : AbstractContent {
		/// <summary>
		/// ObscuredInt and ObscuredDouble keep their values encoded in memory and convert
		/// implicitly to and from int and double, which the casts in serialize and the plain
		/// assignments in deserialize rely on.
		/// </summary>
		private ObscuredInt projectItemID= 0;
		private string projectItemName= string.Empty;
		private ObscuredInt projectItemDone=0;
		private ObscuredInt projectItemHighestScore=0;
		private ObscuredDouble projectItemExp=0;
		private ObscuredDouble projectItemRate=0;
		private ObscuredDouble projectItemCostTime=0;
		private ObscuredDouble projectItemProfit=0;
		private ObscuredInt projectItemTeamCap=0;
		private ObscuredInt projectOpenConditionID= 0;
		private ObscuredInt projectOpenConditionScore= 0;
		
		public UserProjectItem(){

		}

		public ObscuredInt getProjectItemID() {
			return projectItemID;
		}

		public void setProjectItemID(ObscuredInt value) {
			projectItemID = value;
		}

		public string getProjectItemName() {
			return projectItemName;
		}

		public void setProjectItemName(string value) {
			projectItemName = value;
		}

		public ObscuredInt getProjectItemDone() {
			return projectItemDone;
		}

		public void setProjectItemDone(ObscuredInt value) {
			projectItemDone = value;
		}

		public ObscuredInt getProjectItemHighestScore() {
			return projectItemHighestScore;
		}

		public void setProjectItemHighestScore(ObscuredInt value) {
			projectItemHighestScore = value;
		}

		public ObscuredDouble getProjectItemExp() {
			return projectItemExp;
		}

		public void setProjectItemExp(ObscuredDouble value) {
			projectItemExp = value;
		}

		public ObscuredDouble getProjectItemRate() {
			return projectItemRate;
		}

		public void setProjectItemRate(ObscuredDouble value) {
			projectItemRate = value;
		}

		public ObscuredDouble getProjectItemCostTime() {
			return projectItemCostTime;
		}

		public void setProjectItemCostTime(ObscuredDouble value) {
			projectItemCostTime = value;
		}

		public ObscuredDouble getProjectItemProfit() {
			return projectItemProfit;
		}

		public void setProjectItemProfit(ObscuredDouble value) {
			projectItemProfit = value;
		}

		public ObscuredInt getProjectItemTeamCap() {
			return projectItemTeamCap;
		}

		public void setProjectItemTeamCap(ObscuredInt value) {
			projectItemTeamCap = value;
		}

		public ObscuredInt getProjectOpenConditionID() {
			return projectOpenConditionID;
		}

		public void setProjectOpenConditionID(ObscuredInt value) {
			projectOpenConditionID = value;
		}

		public ObscuredInt getProjectOpenConditionScore() {
			return projectOpenConditionScore;
		}

		public void setProjectOpenConditionScore(ObscuredInt value) {
			projectOpenConditionScore = value;
		}

		/// <summary>
		/// Layout after the base data, as deserialize reads it: int ID, length-prefixed name, int
		/// done, int highest score, four doubles, then three ints. With a 2-byte name that is 4 +
		/// (4 + 2) + 8 + 32 + 12 = 62 bytes.
		/// </summary>
		public override void serialize(System.IO.BinaryWriter writer){
			base.serialize(writer);
			writer.Write((int)projectItemID);
			// putString must produce what deserialize expects here: a 32-bit byte count followed
			// by that many UTF-8 bytes.
			putString(projectItemName,writer);
			writer.Write((int)projectItemDone);
			writer.Write((int)projectItemHighestScore);
			writer.Write((double)projectItemExp);
			writer.Write((double)projectItemRate);
			writer.Write((double)projectItemCostTime);
			writer.Write((double)projectItemProfit);
			writer.Write((int)projectItemTeamCap);
			writer.Write((int)projectOpenConditionID);
			writer.Write((int)projectOpenConditionScore);
		}
		public override void deserialize(System.IO.BinaryReader reader){ 
			// The base part is read first for the same reason serialize writes it first, which
			// keeps both sides aligned.
			base.deserialize(reader);
			projectItemID=reader.ReadInt32();
			// The count is in bytes, not characters, so a one-letter name like "é" has a count of
			// 2. A negative count makes ReadBytes throw. A count past the end of the stream
			// returns a short array, and the next ReadInt32 then throws EndOfStreamException.
			ObscuredInt projectItemNameLength= reader.ReadInt32();
			projectItemName=System.Text.Encoding.UTF8.GetString(reader.ReadBytes(projectItemNameLength));
			projectItemDone=reader.ReadInt32();
			projectItemHighestScore=reader.ReadInt32();
			projectItemExp=reader.ReadDouble();
			projectItemRate=reader.ReadDouble();
			projectItemCostTime=reader.ReadDouble();
			projectItemProfit=reader.ReadDouble();
			projectItemTeamCap=reader.ReadInt32();
			projectOpenConditionID=reader.ReadInt32();
			projectOpenConditionScore=reader.ReadInt32();
		}
		public override IContent NewInstance(){
			return new UserProjectItem();
		}
		/// <summary>
		/// This is not an override of object.ToString. It joins the values with no separators, so
		/// ID 12 followed by name "ab" starts "12ab", and the result cannot be split back into
		/// fields.
		/// </summary>
		public string toString(){
			string toStr=string.Empty;
			toStr+=projectItemID;
			toStr+=projectItemName;
			toStr+=projectItemDone;
			toStr+=projectItemHighestScore;
			toStr+=projectItemExp;
			toStr+=projectItemRate;
			toStr+=projectItemCostTime;
			toStr+=projectItemProfit;
			toStr+=projectItemTeamCap;
			toStr+=projectOpenConditionID;
			toStr+=projectOpenConditionScore;
			return toStr;
		}
		/// <summary>
		/// A null argument or one of another type fails the is check, so nothing changes. Otherwise
		/// only the fields declared here are copied, and base-class data keeps its current values.
		/// </summary>
		public override void copyFrom(IContent copyTarget){
			if(copyTarget is UserProjectItem){
				UserProjectItem target =(UserProjectItem)copyTarget;
				projectItemID=target.getProjectItemID();
				projectItemName=target.getProjectItemName();
				projectItemDone=target.getProjectItemDone();
				projectItemHighestScore=target.getProjectItemHighestScore();
				projectItemExp=target.getProjectItemExp();
				projectItemRate=target.getProjectItemRate();
				projectItemCostTime=target.getProjectItemCostTime();
				projectItemProfit=target.getProjectItemProfit();
				projectItemTeamCap=target.getProjectItemTeamCap();
				projectOpenConditionID=target.getProjectOpenConditionID();
				projectOpenConditionScore=target.getProjectOpenConditionScore();
			}
		}
		
	}
}
