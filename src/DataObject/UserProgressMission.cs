using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
	/// <summary>
	/// A progress mission: its task type and goal, the prize (currency type, amount and exp) and
	/// the items it unlocks, as settings keyed by item id.
	/// </summary>
	[Serializable]
	public class UserProgressMission : AbstractContent
	{
		private ObscuredInt userMissionID = 0;
		private ObscuredInt userMissionType = 0;
		private ObscuredDouble userMissionGoal = 0;
		private ObscuredDouble userMissionPrizeType = 0;
		private ObscuredDouble userMissionPrizeAmount = 0;
		private ObscuredDouble userMissionPrizeExp = 0;
		private Dictionary<ObscuredInt, UserSetting> userMissionUnlockMap = new Dictionary<ObscuredInt, UserSetting>();

		public UserProgressMission() { }

		public ObscuredInt getUserMissionID() { return userMissionID; }
		public void setUserMissionID(ObscuredInt value) { userMissionID = value; }

		public ObscuredInt getUserMissionType() { return userMissionType; }
		public void setUserMissionType(ObscuredInt value) { userMissionType = value; }

		public ObscuredDouble getUserMissionGoal() { return userMissionGoal; }
		public void setUserMissionGoal(ObscuredDouble value) { userMissionGoal = value; }

		public ObscuredDouble getUserMissionPrizeType() { return userMissionPrizeType; }
		public void setUserMissionPrizeType(ObscuredDouble value) { userMissionPrizeType = value; }

		public ObscuredDouble getUserMissionPrizeAmount() { return userMissionPrizeAmount; }
		public void setUserMissionPrizeAmount(ObscuredDouble value) { userMissionPrizeAmount = value; }

		public ObscuredDouble getUserMissionPrizeExp() { return userMissionPrizeExp; }
		public void setUserMissionPrizeExp(ObscuredDouble value) { userMissionPrizeExp = value; }

		public Dictionary<ObscuredInt, UserSetting> getUserMissionUnlockMap() { return userMissionUnlockMap; }

		/// <summary>
		/// Base part, two ints, four doubles, then the unlock map as an int count followed by an
		/// int key and the setting's own fields per entry. deserialize reads the same order.
		/// </summary>
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write((int)userMissionID);
			writer.Write((int)userMissionType);
			writer.Write((double)userMissionGoal);
			writer.Write((double)userMissionPrizeType);
			writer.Write((double)userMissionPrizeAmount);
			writer.Write((double)userMissionPrizeExp);
			writer.Write(userMissionUnlockMap.Count);
			foreach (KeyValuePair<ObscuredInt, UserSetting> entry in userMissionUnlockMap) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
		}

		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			userMissionID = reader.ReadInt32();
			userMissionType = reader.ReadInt32();
			userMissionGoal = reader.ReadDouble();
			userMissionPrizeType = reader.ReadDouble();
			userMissionPrizeAmount = reader.ReadDouble();
			userMissionPrizeExp = reader.ReadDouble();
			ObscuredInt count = reader.ReadInt32();
			userMissionUnlockMap.Clear();
			for (ObscuredInt i = 0; i < count; i++) {
				ObscuredInt key = reader.ReadInt32();
				UserSetting setting = new UserSetting();
				setting.deserialize(reader);
				userMissionUnlockMap.Add(key, setting);
			}
		}

		public override IContent NewInstance()
		{
			return new UserProgressMission();
		}

		/// <summary>
		/// Copies only from another UserProgressMission; other types are ignored. The unlock map
		/// is emptied first and refilled with new copies, so the copy shares no settings with the
		/// mission table.
		/// </summary>
		public override void copyFrom(IContent copyTarget)
		{
			if (copyTarget is UserProgressMission) {
				UserProgressMission target = (UserProgressMission)copyTarget;
				userMissionID = target.getUserMissionID();
				userMissionType = target.getUserMissionType();
				userMissionGoal = target.getUserMissionGoal();
				userMissionPrizeType = target.getUserMissionPrizeType();
				userMissionPrizeAmount = target.getUserMissionPrizeAmount();
				userMissionPrizeExp = target.getUserMissionPrizeExp();
				userMissionUnlockMap.Clear();
				foreach (KeyValuePair<ObscuredInt, UserSetting> entry in target.getUserMissionUnlockMap()) {
					UserSetting setting = new UserSetting();
					setting.copyFrom(entry.Value);
					userMissionUnlockMap.Add(entry.Key, setting);
				}
			}
		}
	}
}
