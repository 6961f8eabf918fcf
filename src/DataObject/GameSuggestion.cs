/*
 * Holds three integer values, market, product and dismotive, as ObscuredInt. It writes them after
 * the base class data in that order and reads them back in the same order.
 */
namespace DataObject
{
	using System;
	using CodeStage.AntiCheat.ObscuredTypes;
	
	[Serializable]
	public class GameSuggestion : AbstractContent
	{
		private ObscuredInt market = 0;
		private ObscuredInt product = 0;
		private ObscuredInt dismotive = 0;
		
		public ObscuredInt getMarket() {
			return market;
		}
		
		public void setMarket(ObscuredInt value) {
			market = value;
		}
		
		public ObscuredInt getProduct() {
			return product;
		}
		
		public void setProduct(ObscuredInt value) {
			product = value;
		}
		
		public ObscuredInt getDismotive() {
			return dismotive;
		}
		
		public void setDismotive(ObscuredInt value) {
			dismotive = value;
		}
		
		public override void serialize(System.IO.BinaryWriter writer)
		{
			// Adds 12 bytes after the base data, made of three 4-byte ints.
			base.serialize(writer);
			writer.Write((int)market);
			writer.Write((int)product);
			writer.Write((int)dismotive);
		}
		
		public override void deserialize (System.IO.BinaryReader reader)
		{
			// The reads must match the order in serialize. Swapping two lines would put each value
			// into the other's field without raising any error.
			base.deserialize(reader);
			this.market = (ObscuredInt)reader.ReadInt32();
			this.product = (ObscuredInt)reader.ReadInt32();
			this.dismotive = (ObscuredInt)reader.ReadInt32();
		}
		
		public override IContent NewInstance()
		{
			return new GameSuggestion();
		}
		
		public string toString()
		{
			// Joins the values with no separator, so 1, 20 and 3 give "1203".
			string restr = string.Empty;
			
			restr += market;
			restr += product;
			restr += dismotive;
			
			return restr;
		}
		
		public override void copyFrom (IContent copyTarget)
		{
			// Null or a different IContent type leaves all three fields unchanged.
			if (copyTarget is GameSuggestion) {
				GameSuggestion targetItem = (GameSuggestion)copyTarget;
				market = targetItem.getMarket();
				product = targetItem.getProduct();
				dismotive = targetItem.getDismotive();
			}
		}
	}
}
