/*
 * Holds eleven integer values as ObscuredInt and moves them to and from a binary stream. serialize
 * and deserialize first hand off to the base class and then handle the eleven fields in one fixed
 * order. A record written by one can be read back by the other only while both lists stay in step.
 * NewInstance returns a fresh all-zero record, and copyFrom fills this record from another of the
 * same type.
 */
namespace DataObject
{
	using System;
	using CodeStage.AntiCheat.ObscuredTypes;
	
	[Serializable]
	public class GameRoomUpgrade : AbstractContent
	{
		/// <summary>
		/// Every field starts at zero. Zero is what NewInstance hands out, and what serialize
		/// writes for any field that no setter or deserialize has changed.
		/// </summary>
		private ObscuredInt reqCoin = 0;
		private ObscuredInt reqFdPt = 0;
		/// <summary>
		/// reqRes1, reqRes2 and reqRes3 are each followed by their own Value field, and the stream
		/// keeps each pair side by side in that order.
		/// </summary>
		private ObscuredInt reqRes1 = 0;
		private ObscuredInt reqRes1Value = 0;
		private ObscuredInt reqRes2 = 0;
		private ObscuredInt reqRes2Value = 0;
		private ObscuredInt reqRes3 = 0;
		private ObscuredInt reqRes3Value = 0;
		private ObscuredInt profitInc = 0;
		private ObscuredInt speedInc = 0;
		private ObscuredInt visitorInc = 0;
		
		public ObscuredInt getReqCoin() {
			return reqCoin;
		}
		
		public void setReqCoin(ObscuredInt value) {
			reqCoin = value;
		}
		
		public ObscuredInt getReqFdPt() {
			return reqFdPt;
		}
		
		public void setReqFdPt(ObscuredInt value) {
			reqFdPt = value;
		}
		
		public ObscuredInt getReqRes1() {
			return reqRes1;
		}
		
		public void setReqRes1(ObscuredInt value) {
			reqRes1 = value;
		}
		
		public ObscuredInt getReqRes1Value() {
			return reqRes1Value;
		}
		
		public void setReqRes1Value(ObscuredInt value) {
			reqRes1Value = value;
		}
		
		public ObscuredInt getReqRes2() {
			return reqRes2;
		}
		
		public void setReqRes2(ObscuredInt value) {
			reqRes2 = value;
		}
		
		public ObscuredInt getReqRes2Value() {
			return reqRes2Value;
		}
		
		public void setReqRes2Value(ObscuredInt value) {
			reqRes2Value = value;
		}
		
		public ObscuredInt getReqRes3() {
			return reqRes3;
		}
		
		public void setReqRes3(ObscuredInt value) {
			reqRes3 = value;
		}
		
		public ObscuredInt getReqRes3Value() {
			return reqRes3Value;
		}
		
		public void setReqRes3Value(ObscuredInt value) {
			reqRes3Value = value;
		}
		
		public ObscuredInt getProfitInc() {
			return profitInc;
		}
		
		public void setProfitInc(ObscuredInt value) {
			profitInc = value;
		}
		
		public ObscuredInt getSpeedInc() {
			return speedInc;
		}
		
		public void setSpeedInc(ObscuredInt value) {
			speedInc = value;
		}
		
		public ObscuredInt getVisitorInc() {
			return visitorInc;
		}
		
		public void setVisitorInc(ObscuredInt value) {
			visitorInc = value;
		}
		
		public override void serialize(System.IO.BinaryWriter writer)
		{
			base.serialize(writer);
			// Each cast to int yields the plain value, which BinaryWriter writes as 4 bytes. These
			// eleven writes add 44 bytes after whatever base.serialize wrote.
			writer.Write((int)reqCoin);
			writer.Write((int)reqFdPt);
			writer.Write((int)reqRes1);
			writer.Write((int)reqRes1Value);
			writer.Write((int)reqRes2);
			writer.Write((int)reqRes2Value);
			writer.Write((int)reqRes3);
			writer.Write((int)reqRes3Value);
			writer.Write((int)profitInc);
			writer.Write((int)speedInc);
			writer.Write((int)visitorInc);
		}
		
		public override void deserialize (System.IO.BinaryReader reader)
		{
			// base.deserialize must run first because serialize wrote the base data before these
			// fields. The reads then follow the write order exactly. If fewer than 44 bytes
			// remain, ReadInt32 throws EndOfStreamException, and the fields read before that point
			// have already been replaced.
			base.deserialize(reader);
			this.reqCoin = (ObscuredInt)reader.ReadInt32();
			this.reqFdPt = (ObscuredInt)reader.ReadInt32();
			this.reqRes1 = (ObscuredInt)reader.ReadInt32();
			this.reqRes1Value = (ObscuredInt)reader.ReadInt32();
			this.reqRes2 = (ObscuredInt)reader.ReadInt32();
			this.reqRes2Value = (ObscuredInt)reader.ReadInt32();
			this.reqRes3 = (ObscuredInt)reader.ReadInt32();
			this.reqRes3Value = (ObscuredInt)reader.ReadInt32();
			this.profitInc = (ObscuredInt)reader.ReadInt32();
			this.speedInc = (ObscuredInt)reader.ReadInt32();
			this.visitorInc = (ObscuredInt)reader.ReadInt32();
		}
		
		public override IContent NewInstance()
		{
			return new GameRoomUpgrade();
		}
		
		/// <summary>
		/// Appends each value's text with no separator, so reqCoin 12 and reqFdPt 3 start the
		/// result as "123", just as 1 and 23 would. It is a separate method, not an override of
		/// Object.ToString.
		/// </summary>
		public string toString()
		{
			string restr = string.Empty;
			
			restr += reqCoin;
			restr += reqFdPt;
			restr += reqRes1;
			restr += reqRes1Value;
			restr += reqRes2;
			restr += reqRes2Value;
			restr += reqRes3;
			restr += reqRes3Value;
			restr += profitInc;
			restr += speedInc;
			restr += visitorInc;
			
			return restr;
		}
		
		public override void copyFrom (IContent copyTarget)
		{
			// The is test is false for null and for any other IContent type, so such calls leave
			// this object unchanged. Only the fields declared in this class are copied, and base
			// class state is not touched here.
			if (copyTarget is GameRoomUpgrade) {
				GameRoomUpgrade targetItem = (GameRoomUpgrade)copyTarget;
				reqCoin = targetItem.getReqCoin();
				reqFdPt = targetItem.getReqFdPt();
				reqRes1 = targetItem.getReqRes1();
				reqRes1Value = targetItem.getReqRes1Value();
				reqRes2 = targetItem.getReqRes2();
				reqRes2Value = targetItem.getReqRes2Value();
				reqRes3 = targetItem.getReqRes3();
				reqRes3Value = targetItem.getReqRes3Value();
				profitInc = targetItem.getProfitInc();
				speedInc = targetItem.getSpeedInc();
				visitorInc = targetItem.getVisitorInc();
			}
		}
	}
}
