/*
 * Holds one floor record of eleven integer values, each kept in an ObscuredInt so the plain number
 * is not stored as is in memory, with a get and set method for each value. serialize and
 * deserialize move the record through a binary stream after the base class's part, writing and
 * reading the values in one fixed order that both methods must keep in step. NewInstance gives a
 * blank record of this type to fill, copyFrom takes every value from another GameFloor, and
 * toString joins the values into one string.
 */
using UnityEngine;
using System.IO;


namespace DataObject
{
	[System.Serializable]
	public class GameFloor : AbstractContent
	{
		/// <summary>
		/// Every value starts at zero through the implicit int conversion of ObscuredInt, so a
		/// record that is never filled reads back as all zeros.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt floor	= 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt expGain	= 0;	
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt reqCash	= 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt reqVisitor	= 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt reqTime	= 0;
		/// <summary>
		/// item1 to item3 each sit beside a matching Value field, and each pair is written, read
		/// and copied next to each other in every method below.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt item1	= 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt item1Value	= 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt item2	= 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt item2Value	= 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt item3	= 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt item3Value	= 0;

		public GameFloor (){}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getFloor(){return this.floor;}
		public void setFloor(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value){this.floor = value;}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getExpGain(){return this.expGain;}
		public void setExpGain(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value){this.expGain = value;}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getReqCash(){return this.reqCash;}
		public void setReqCash(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value){this.reqCash = value;}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getReqVisitor(){return this.reqVisitor;}
		public void setReqVisitor(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value){this.reqVisitor = value;}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getReqTime(){return this.reqTime;}
		public void setReqTime(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value){this.reqTime = value;}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getItem1(){return this.item1;}
		public void setItem1(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value){this.item1 = value;}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getItem1Value(){return this.item1Value;}
		public void setItem1Value(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value){this.item1Value = value;}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getItem2(){return this.item2;}
		public void setItem2(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value){this.item2 = value;}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getItem2Value(){return this.item2Value;}
		public void setItem2Value(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value){this.item2Value = value;}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getItem3(){return this.item3;}
		public void setItem3(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value){this.item3 = value;}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getItem3Value(){return this.item3Value;}
		public void setItem3Value(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value){this.item3Value = value;}

		
		/// <summary>
		/// Writes the base part first, then the eleven values as 4-byte integers through the
		/// implicit int conversion, 44 bytes in all for this class; changing the order or adding a
		/// field here needs the same change in deserialize, or every later value is read from the
		/// wrong bytes.
		/// </summary>
		public override void serialize (BinaryWriter writer)
		{
			base.serialize (writer);
			writer.Write (this.floor);
			writer.Write (this.expGain);
			writer.Write (this.reqCash);
			writer.Write (this.reqVisitor);
			writer.Write (this.reqTime);
			writer.Write (this.item1);
			writer.Write (this.item1Value);
			writer.Write (this.item2);
			writer.Write (this.item2Value);
			writer.Write (this.item3);
			writer.Write (this.item3Value);

		}
		
		/// <summary>
		/// Reads in exactly the order serialize writes, after the base part so the stream position
		/// lines up; if the stream ends early, ReadInt32 throws EndOfStreamException and the fields
		/// read before it keep their new values.
		/// </summary>
		public override void deserialize (BinaryReader reader)
		{
			base.deserialize (reader);	
			this.floor = reader.ReadInt32 ();
			this.expGain = reader.ReadInt32 ();
			this.reqCash = reader.ReadInt32 ();
			this.reqVisitor = reader.ReadInt32 ();
			this.reqTime = reader.ReadInt32 ();
			this.item1 = reader.ReadInt32 ();
			this.item1Value = reader.ReadInt32 ();
			this.item2 = reader.ReadInt32 ();
			this.item2Value = reader.ReadInt32 ();
			this.item3 = reader.ReadInt32 ();
			this.item3Value = reader.ReadInt32 ();
		}
		

		/// <summary>
		/// Returns a new all-zero GameFloor rather than a copy, so the caller gets an empty object
		/// of the right type to fill.
		/// </summary>
		public override IContent NewInstance ()
		{
			return new GameFloor ();
		}
		

		/// <summary>
		/// Named in lower case, so it does not override object.ToString and runs only when called
		/// by name. Values are joined with no separator: floor 1, expGain 23 and the rest zero give
		/// 123000000000, which cannot be split back into its values.
		/// </summary>
		public string toString ()
		{
			string s = string.Empty;
			s += this.floor;
			s += this.expGain;
			s += this.reqCash;
			s += this.reqVisitor;
			s += this.reqTime;
			s += this.item1;
			s += this.item1Value;
			s += this.item2;
			s += this.item2Value;
			s += this.item3;
			s += this.item3Value;
			return s;
		}

		/// <summary>
		/// Copies only when copyTarget is a GameFloor; for null or any other type the is test fails
		/// and this object is left unchanged.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{	
			if (copyTarget is GameFloor) {
				 GameFloor copy = (GameFloor)copyTarget; 
					this.floor = copy.getFloor();
					this.expGain = copy.getExpGain();
					this.reqCash = copy.getReqCash();
					this.reqVisitor = copy.getReqVisitor();
					this.reqTime = copy.getReqTime();
					this.item1 = copy.getItem1();
					this.item1Value = copy.getItem1Value();
					this.item2 = copy.getItem2();
					this.item2Value = copy.getItem2Value();
					this.item3 = copy.getItem3();
					this.item3Value = copy.getItem3Value();
					}
			
		}

	}
}
