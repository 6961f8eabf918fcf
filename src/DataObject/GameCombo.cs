using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
	/// <summary>
	/// A combo: an employee's passive skill (type and sub-type, effect) or a chance/fate card
	/// (effect or constant, chance), with its name and description text.
	/// </summary>
	[Serializable]
	public class GameCombo : AbstractContent
	{
		private ObscuredInt gameComboId = 0;
		private ObscuredInt gameComboType = 0;
		private ObscuredInt gameComboSubType = 0;
		private ObscuredDouble gameComboEffect = 0;
		private ObscuredDouble gameComboConstant = 0;
		private ObscuredDouble gameComboChance = 0;
		private string gameComboName = string.Empty;
		private string gameComboDesc = string.Empty;

		public GameCombo() { }

		public ObscuredInt getGameComboId() { return gameComboId; }
		public void setGameComboId(ObscuredInt value) { gameComboId = value; }

		public ObscuredInt getGameComboType() { return gameComboType; }
		public void setGameComboType(ObscuredInt value) { gameComboType = value; }

		public ObscuredInt getGameComboSubType() { return gameComboSubType; }
		public void setGameComboSubType(ObscuredInt value) { gameComboSubType = value; }

		public ObscuredDouble getGameComboEffect() { return gameComboEffect; }
		public void setGameComboEffect(ObscuredDouble value) { gameComboEffect = value; }

		public ObscuredDouble getGameComboConstant() { return gameComboConstant; }
		public void setGameComboConstant(ObscuredDouble value) { gameComboConstant = value; }

		public void setGameComboChance(ObscuredDouble value) { gameComboChance = value; }

		public string getGameComboName() { return gameComboName; }
		public void setGameComboName(string value) { gameComboName = value; }

		public string getGameComboDesc() { return gameComboDesc; }
		public void setGameComboDesc(string value) { gameComboDesc = value; }

		/// <summary>
		/// Base part, three ints, three doubles, then the name and the description, each as an
		/// Int32 byte count and its UTF-8 bytes. deserialize reads the same order.
		/// </summary>
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write((int)gameComboId);
			writer.Write((int)gameComboType);
			writer.Write((int)gameComboSubType);
			writer.Write((double)gameComboEffect);
			writer.Write((double)gameComboConstant);
			writer.Write((double)gameComboChance);
			putString(gameComboName, writer);
			putString(gameComboDesc, writer);
		}

		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			gameComboId = reader.ReadInt32();
			gameComboType = reader.ReadInt32();
			gameComboSubType = reader.ReadInt32();
			gameComboEffect = reader.ReadDouble();
			gameComboConstant = reader.ReadDouble();
			gameComboChance = reader.ReadDouble();
			ObscuredInt length = reader.ReadInt32();
			gameComboName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(length));
			length = reader.ReadInt32();
			gameComboDesc = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(length));
		}

		public override IContent NewInstance()
		{
			return new GameCombo();
		}

		/// <summary>
		/// Copies only from another GameCombo; other types are ignored.
		/// </summary>
		public override void copyFrom(IContent copyTarget)
		{
			if (copyTarget is GameCombo) {
				GameCombo target = (GameCombo)copyTarget;
				gameComboId = target.getGameComboId();
				gameComboType = target.getGameComboType();
				gameComboSubType = target.getGameComboSubType();
				gameComboEffect = target.getGameComboEffect();
				gameComboConstant = target.getGameComboConstant();
				// No getter for the chance: the private field of the same class is read.
				gameComboChance = target.gameComboChance;
				gameComboName = target.getGameComboName();
				gameComboDesc = target.getGameComboDesc();
			}
		}
	}
}
