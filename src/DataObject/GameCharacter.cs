using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
	/// <summary>
	/// One entry of the diamond shop lists: an id, a display name, an amount (hp), a bonus
	/// (attack) and a price (base cost).
	/// </summary>
	[Serializable]
	public class GameCharacter : AbstractContent
	{
		private ObscuredInt characterId = 0;
		private string characterDisplayName = string.Empty;
		private ObscuredInt hp = 0;
		private ObscuredInt attack = 0;
		private ObscuredDouble baseCost = 0;

		public GameCharacter() { }

		public ObscuredInt getCharacterId() { return characterId; }
		public void setCharacterId(ObscuredInt value) { characterId = value; }

		public string getCharacterDisplayName() { return characterDisplayName; }
		public void setCharacterDisplayName(string value) { characterDisplayName = value; }

		public ObscuredInt getHp() { return hp; }
		public void setHp(ObscuredInt value) { hp = value; }

		public ObscuredInt getAttack() { return attack; }
		public void setAttack(ObscuredInt value) { attack = value; }

		public ObscuredDouble getBaseCost() { return baseCost; }
		public void setBaseCost(ObscuredDouble value) { baseCost = value; }

		/// <summary>
		/// Base part, the id, the name as an Int32 byte count and its UTF-8 bytes, hp, attack and
		/// the cost as a double. deserialize reads the same order.
		/// </summary>
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write((int)characterId);
			putString(characterDisplayName, writer);
			writer.Write((int)hp);
			writer.Write((int)attack);
			writer.Write((double)baseCost);
		}

		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			characterId = reader.ReadInt32();
			ObscuredInt length = reader.ReadInt32();
			characterDisplayName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(length));
			hp = reader.ReadInt32();
			attack = reader.ReadInt32();
			baseCost = reader.ReadDouble();
		}

		public override IContent NewInstance()
		{
			return new GameCharacter();
		}

		/// <summary>
		/// Copies only from another GameCharacter; other types are ignored.
		/// </summary>
		public override void copyFrom(IContent copyTarget)
		{
			if (copyTarget is GameCharacter) {
				GameCharacter target = (GameCharacter)copyTarget;
				characterId = target.getCharacterId();
				characterDisplayName = target.getCharacterDisplayName();
				hp = target.getHp();
				attack = target.getAttack();
				baseCost = target.getBaseCost();
			}
		}
	}
}
