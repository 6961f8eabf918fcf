/*
 * Holds one question record of twelve ObscuredInt values, so none of them is stored in memory as a
 * plain number, with a get and set method for each. The three numbered effect, cost and bonus
 * values are grouped by kind rather than by number: all effects come first, then all costs, then
 * all bonuses, then answerId. That order holds in serialize, deserialize, toString and copyFrom
 * alike. NewInstance gives an empty record to fill and copyFrom fills this one from another
 * GameQuestion.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.IO;


namespace DataObject
{
	[System.Serializable]
	public class GameQuestion : AbstractContent
	{

		/// <summary>
		/// Every value defaults to zero through the implicit int conversion.
		/// </summary>
		private ObscuredInt questionTextId		= 0;
		private ObscuredInt questionImageId		= 0;
		private ObscuredInt effect1		= 0;
		private ObscuredInt effect2		= 0;
		private ObscuredInt effect3		= 0;
		private ObscuredInt cost1		= 0;
		private ObscuredInt cost2		= 0;
		private ObscuredInt cost3		= 0;
		private ObscuredInt bonus1		= 0;
		private ObscuredInt bonus2		= 0;
		private ObscuredInt bonus3		= 0;
		private ObscuredInt answerId		= 0;


		public GameQuestion (){}
		
		public ObscuredInt getQuestionTextId(){return this.questionTextId;}
		public void setQuestionTextId(ObscuredInt value){this.questionTextId = value;}
		
		public ObscuredInt getQuestionImageId(){return this.questionImageId;}
		public void setQuestionImageId(ObscuredInt value){this.questionImageId = value;}
		
		public ObscuredInt getEffect1(){return this.effect1;}
		public void setEffect1(ObscuredInt value){this.effect1 = value;}
		
		public ObscuredInt getEffect2(){return this.effect2;}
		public void setEffect2(ObscuredInt value){this.effect2 = value;}
		
		public ObscuredInt getEffect3(){return this.effect3;}
		public void setEffect3(ObscuredInt value){this.effect3 = value;}
		
		public ObscuredInt getCost1(){return this.cost1;}
		public void setCost1(ObscuredInt value){this.cost1 = value;}
		
		public ObscuredInt getCost2(){return this.cost2;}
		public void setCost2(ObscuredInt value){this.cost2 = value;}
		
		public ObscuredInt getCost3(){return this.cost3;}
		public void setCost3(ObscuredInt value){this.cost3 = value;}
		
		public ObscuredInt getBonus1(){return this.bonus1;}
		public void setBonus1(ObscuredInt value){this.bonus1 = value;}
		
		public ObscuredInt getBonus2(){return this.bonus2;}
		public void setBonus2(ObscuredInt value){this.bonus2 = value;}
		
		public ObscuredInt getBonus3(){return this.bonus3;}
		public void setBonus3(ObscuredInt value){this.bonus3 = value;}
		
		public ObscuredInt getAnswerId(){return this.answerId;}
		public void setAnswerId(ObscuredInt value){this.answerId = value;}

		
		/// <summary>
		/// Base part first, then twelve 4-byte ints, 48 bytes for this class; the grouping by kind,
		/// effect1 to effect3 before cost1, must stay the same in deserialize.
		/// </summary>
		public override void serialize (BinaryWriter writer)
		{
			base.serialize (writer);
			writer.Write (this.questionTextId);
			writer.Write (this.questionImageId);
			writer.Write (this.effect1);
			writer.Write (this.effect2);
			writer.Write (this.effect3);
			writer.Write (this.cost1);
			writer.Write (this.cost2);
			writer.Write (this.cost3);
			writer.Write (this.bonus1);
			writer.Write (this.bonus2);
			writer.Write (this.bonus3);
			writer.Write (this.answerId);

		}
		
		/// <summary>
		/// Reads back in serialize's order. A short stream throws EndOfStreamException from
		/// ReadInt32 after the earlier fields are already set.
		/// </summary>
		public override void deserialize (BinaryReader reader)
		{
			base.deserialize (reader);	
			this.questionTextId = reader.ReadInt32 ();
			this.questionImageId = reader.ReadInt32 ();
			this.effect1 = reader.ReadInt32 ();
			this.effect2 = reader.ReadInt32 ();
			this.effect3 = reader.ReadInt32 ();
			this.cost1 = reader.ReadInt32 ();
			this.cost2 = reader.ReadInt32 ();
			this.cost3 = reader.ReadInt32 ();
			this.bonus1 = reader.ReadInt32 ();
			this.bonus2 = reader.ReadInt32 ();
			this.bonus3 = reader.ReadInt32 ();
			this.answerId = reader.ReadInt32 ();
		}
		

		/// <summary>
		/// Returns a new GameQuestion with every value at zero.
		/// </summary>
		public override IContent NewInstance ()
		{
			return new GameQuestion ();
		}
		

		/// <summary>
		/// Does not override object.ToString because of its lower-case name. Values run together
		/// with no separator: questionTextId 4, questionImageId 10 and the rest zero give 410
		/// followed by ten zeros.
		/// </summary>
		public string toString ()
		{
			string s = string.Empty;
			s += this.questionTextId;
			s += this.questionImageId;
			s += this.effect1;
			s += this.effect2;
			s += this.effect3;
			s += this.cost1;
			s += this.cost2;
			s += this.cost3;
			s += this.bonus1;
			s += this.bonus2;
			s += this.bonus3;
			s += this.answerId;
			return s;
		}

		/// <summary>
		/// Changes nothing unless copyTarget is a GameQuestion; null fails the is test as well.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{	
			if (copyTarget is GameQuestion) {
				 GameQuestion copy = (GameQuestion)copyTarget; 
					this.questionTextId = copy.getQuestionTextId();
					this.questionImageId = copy.getQuestionImageId();
					this.effect1 = copy.getEffect1();
					this.effect2 = copy.getEffect2();
					this.effect3 = copy.getEffect3();
					this.cost1 = copy.getCost1();
					this.cost2 = copy.getCost2();
					this.cost3 = copy.getCost3();
					this.bonus1 = copy.getBonus1();
					this.bonus2 = copy.getBonus2();
					this.bonus3 = copy.getBonus3();
					this.answerId = copy.getAnswerId();
					}
			
		}

	}
}
