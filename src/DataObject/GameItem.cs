/*
 * Holds one item record of sixteen values, fourteen in ObscuredInt and two, itemEffect and
 * itemSalePrice, in ObscuredDouble, so none of them sits in memory as a plain number. Each value
 * has its own get and set method. serialize writes the base class's part and then every value in
 * one fixed order, and deserialize must read the same types in that same order. NewInstance hands
 * out a blank GameItem, copyFrom overwrites this record from another one, and toString runs the
 * values together into a single string.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.IO;


namespace DataObject
{
	[System.Serializable]
	public class GameItem : AbstractContent
	{

		/// <summary>
		/// All fields start at zero; the int literal 0 converts implicitly to ObscuredInt, and to
		/// ObscuredDouble for the two double fields.
		/// </summary>
		private ObscuredInt itemId		= 0;
		private ObscuredInt itemRarity	= 0;
		private ObscuredInt itemMapId		= 0;
		private ObscuredInt itemTabId		= 0;
		private ObscuredInt itemReplaceType		= 0;
		private ObscuredInt itemType		= 0;
		/// <summary>
		/// One of only two double fields; its position in the stream is fixed by serialize and
		/// deserialize, which treat it as 8 bytes where the int fields take 4.
		/// </summary>
		private ObscuredDouble itemEffect		= 0;
		private ObscuredInt itemPurchased	= 0;
		private ObscuredInt itemIsUsing		= 0;
		private ObscuredInt itemMaxPurchase		= 0;
		private ObscuredDouble itemSalePrice		= 0;
		private ObscuredInt itemUnlockLv		= 0;
		private ObscuredInt itemFameValue		= 0;
		private ObscuredInt itemSpeedValue		= 0;
		private ObscuredInt itemCharismaValue		= 0;
		private ObscuredInt itemProfitValue		= 0;


		public GameItem (){}
		
		public ObscuredInt getItemId(){return this.itemId;}
		public void setItemId(ObscuredInt value){this.itemId = value;}
		
		public ObscuredInt getItemRarity(){return this.itemRarity;}
		public void setItemRarity(ObscuredInt value){this.itemRarity = value;}
		
		public ObscuredInt getItemMapId(){return this.itemMapId;}
		public void setItemMapId(ObscuredInt value){this.itemMapId = value;}
		
		public ObscuredInt getItemTabId(){return this.itemTabId;}
		public void setItemTabId(ObscuredInt value){this.itemTabId = value;}
		
		public ObscuredInt getItemReplaceType(){return this.itemReplaceType;}
		public void setItemReplaceType(ObscuredInt value){this.itemReplaceType = value;}
		
		public ObscuredInt getItemType(){return this.itemType;}
		public void setItemType(ObscuredInt value){this.itemType = value;}
		
		public ObscuredDouble getItemEffect(){return this.itemEffect;}
		public void setItemEffect(ObscuredDouble value){this.itemEffect = value;}
		
		public ObscuredInt getItemPurchased(){return this.itemPurchased;}
		public void setItemPurchased(ObscuredInt value){this.itemPurchased = value;}
		
		public ObscuredInt getItemIsUsing(){return this.itemIsUsing;}
		public void setItemIsUsing(ObscuredInt value){this.itemIsUsing = value;}
		
		public ObscuredInt getItemMaxPurchase(){return this.itemMaxPurchase;}
		public void setItemMaxPurchase(ObscuredInt value){this.itemMaxPurchase = value;}
		
		public ObscuredDouble getItemSalePrice(){return this.itemSalePrice;}
		public void setItemSalePrice(ObscuredDouble value){this.itemSalePrice = value;}
		
		public ObscuredInt getItemUnlockLv(){return this.itemUnlockLv;}
		public void setItemUnlockLv(ObscuredInt value){this.itemUnlockLv = value;}
		
		public ObscuredInt getItemFameValue(){return this.itemFameValue;}
		public void setItemFameValue(ObscuredInt value){this.itemFameValue = value;}
		
		public ObscuredInt getItemSpeedValue(){return this.itemSpeedValue;}
		public void setItemSpeedValue(ObscuredInt value){this.itemSpeedValue = value;}
		
		public ObscuredInt getItemCharismaValue(){return this.itemCharismaValue;}
		public void setItemCharismaValue(ObscuredInt value){this.itemCharismaValue = value;}
		
		public ObscuredInt getItemProfitValue(){return this.itemProfitValue;}
		public void setItemProfitValue(ObscuredInt value){this.itemProfitValue = value;}

		
		/// <summary>
		/// After the base part, writes 14 ints of 4 bytes and 2 doubles of 8 bytes, 72 bytes in
		/// all. The ObscuredDouble fields convert to double so Write(double) is chosen; any reorder
		/// or type change here must be matched in deserialize.
		/// </summary>
		public override void serialize (BinaryWriter writer)
		{
			base.serialize (writer);
			writer.Write (this.itemId);
			writer.Write (this.itemRarity);
			writer.Write (this.itemMapId);
			writer.Write (this.itemTabId);
			writer.Write (this.itemReplaceType);
			writer.Write (this.itemType);
			writer.Write (this.itemEffect);
			writer.Write (this.itemPurchased);
			writer.Write (this.itemIsUsing);
			writer.Write (this.itemMaxPurchase);
			writer.Write (this.itemSalePrice);
			writer.Write (this.itemUnlockLv);
			writer.Write (this.itemFameValue);
			writer.Write (this.itemSpeedValue);
			writer.Write (this.itemCharismaValue);
			writer.Write (this.itemProfitValue);

		}
		
		/// <summary>
		/// Mirrors serialize field by field: ReadDouble sits exactly where serialize wrote a
		/// double. Reading an int there instead would take 4 of its 8 bytes and shift every later
		/// field. A stream that ends early makes the reader throw EndOfStreamException, leaving the
		/// fields already read changed.
		/// </summary>
		public override void deserialize (BinaryReader reader)
		{
			base.deserialize (reader);	
			this.itemId = reader.ReadInt32 ();
			this.itemRarity = reader.ReadInt32 ();
			this.itemMapId = reader.ReadInt32 ();
			this.itemTabId = reader.ReadInt32 ();
			this.itemReplaceType = reader.ReadInt32 ();
			this.itemType = reader.ReadInt32 ();
			this.itemEffect = reader.ReadDouble ();
			this.itemPurchased = reader.ReadInt32 ();
			this.itemIsUsing = reader.ReadInt32 ();
			this.itemMaxPurchase = reader.ReadInt32 ();
			this.itemSalePrice = reader.ReadDouble ();
			this.itemUnlockLv = reader.ReadInt32 ();
			this.itemFameValue = reader.ReadInt32 ();
			this.itemSpeedValue = reader.ReadInt32 ();
			this.itemCharismaValue = reader.ReadInt32 ();
			this.itemProfitValue = reader.ReadInt32 ();
		}
		

		/// <summary>
		/// Gives a fresh all-zero GameItem, not a copy of this one.
		/// </summary>
		public override IContent NewInstance ()
		{
			return new GameItem ();
		}
		

		/// <summary>
		/// Lower-case name, so object.ToString is not overridden. Values are appended with no
		/// separator, itemId first: itemId 5 and itemRarity 2 start the string with 52, the same
		/// start that itemId 52 and itemRarity 0 would give.
		/// </summary>
		public string toString ()
		{
			string s = string.Empty;
			s += this.itemId;
			s += this.itemRarity;
			s += this.itemMapId;
			s += this.itemTabId;
			s += this.itemReplaceType;
			s += this.itemType;
			s += this.itemEffect;
			s += this.itemPurchased;
			s += this.itemIsUsing;
			s += this.itemMaxPurchase;
			s += this.itemSalePrice;
			s += this.itemUnlockLv;
			s += this.itemFameValue;
			s += this.itemSpeedValue;
			s += this.itemCharismaValue;
			s += this.itemProfitValue;
			return s;
		}

		/// <summary>
		/// Acts only when copyTarget is a GameItem; null or another type fails the is test and
		/// nothing changes. The copy covers all sixteen values, doubles included, each through its
		/// getter.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{	
			if (copyTarget is GameItem) {
				 GameItem copy = (GameItem)copyTarget; 
					this.itemId = copy.getItemId();
					this.itemRarity = copy.getItemRarity();
					this.itemMapId = copy.getItemMapId();
					this.itemTabId = copy.getItemTabId();
					this.itemReplaceType = copy.getItemReplaceType();
					this.itemType = copy.getItemType();
					this.itemEffect = copy.getItemEffect();
					this.itemPurchased = copy.getItemPurchased();
					this.itemIsUsing = copy.getItemIsUsing();
					this.itemMaxPurchase = copy.getItemMaxPurchase();
					this.itemSalePrice = copy.getItemSalePrice();
					this.itemUnlockLv = copy.getItemUnlockLv();
					this.itemFameValue = copy.getItemFameValue();
					this.itemSpeedValue = copy.getItemSpeedValue();
					this.itemCharismaValue = copy.getItemCharismaValue();
					this.itemProfitValue = copy.getItemProfitValue();
					}
			
		}

	}
}
