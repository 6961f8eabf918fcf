using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
	/// <summary>
	/// A guide mission: the icon of the character who gives it and its sub-missions, keyed from
	/// 1.
	/// </summary>
	[Serializable]
	public class UserGuideMission : AbstractContent
	{
		private ObscuredInt userMissionIconID = 0;
		private Dictionary<ObscuredInt, UserGuideSubMission> userGuideSubMissionMap = new Dictionary<ObscuredInt, UserGuideSubMission>();

		public UserGuideMission() { }

		public ObscuredInt getUserMissionIconID() { return userMissionIconID; }
		public void setUserMissionIconID(ObscuredInt value) { userMissionIconID = value; }

		public Dictionary<ObscuredInt, UserGuideSubMission> getUserGuideSubMissionMap() { return userGuideSubMissionMap; }

		/// <summary>
		/// Base part, the icon id, then the sub-missions as an int count followed by an int key and
		/// the sub-mission's own fields per entry. deserialize reads the same order.
		/// </summary>
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write((int)userMissionIconID);
			writer.Write(userGuideSubMissionMap.Count);
			foreach (KeyValuePair<ObscuredInt, UserGuideSubMission> entry in userGuideSubMissionMap) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
		}

		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			userMissionIconID = reader.ReadInt32();
			ObscuredInt count = reader.ReadInt32();
			userGuideSubMissionMap.Clear();
			for (ObscuredInt i = 0; i < count; i++) {
				ObscuredInt key = reader.ReadInt32();
				UserGuideSubMission subMission = new UserGuideSubMission();
				subMission.deserialize(reader);
				userGuideSubMissionMap.Add(key, subMission);
			}
		}

		public override IContent NewInstance()
		{
			return new UserGuideMission();
		}

		/// <summary>
		/// Copies only from another UserGuideMission; other types are ignored. The sub-missions
		/// are emptied first and refilled with new copies.
		/// </summary>
		public override void copyFrom(IContent copyTarget)
		{
			if (copyTarget is UserGuideMission) {
				UserGuideMission target = (UserGuideMission)copyTarget;
				userMissionIconID = target.getUserMissionIconID();
				userGuideSubMissionMap.Clear();
				foreach (KeyValuePair<ObscuredInt, UserGuideSubMission> entry in target.getUserGuideSubMissionMap()) {
					UserGuideSubMission subMission = new UserGuideSubMission();
					subMission.copyFrom(entry.Value);
					userGuideSubMissionMap.Add(entry.Key, subMission);
				}
			}
		}
	}
}
