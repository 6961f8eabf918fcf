/*
 * Holds one project's saved state in obscured fields and moves it three ways: serialize writes it
 * to a BinaryWriter in a fixed order, deserialize reads that order back into this instance, and
 * copyFrom fills it from another project. In both stream methods the base part comes first, and
 * each collection is preceded by its count. The item map and the job list are cleared and rebuilt
 * with new objects on every read or copy, so none of their earlier entries survive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
	/// <summary>
	/// A project: its id, name and type, the team and queue slot running it, the four abilities
	/// put into it, its profit, its timing (java-long times, total seconds) and its state, with
	/// the items it unlocks (keyed from 1) and the jobs it unlocks (employees carrying only a job
	/// type).
	/// </summary>
	[Serializable]
	public class UserProject : AbstractContent
	{
		/// <summary>
		/// serialize casts each obscured field to int or double, so the stream holds plain 32-bit
		/// ints and 64-bit doubles.
		/// </summary>
		private ObscuredInt userProjectID = 0;
		private string userProjectName = string.Empty;
		private ObscuredInt userProjectType = 0;
		private ObscuredInt userTeamID = 0;
		private ObscuredInt userProjectQueneID = 0;
		private ObscuredInt userProjectDone = 0;
		private ObscuredDouble userProjectAbilityCharisma = 0;
		private ObscuredDouble userProjectAbilityTech = 0;
		private ObscuredDouble userProjectAbilityCooking = 0;
		private ObscuredDouble userProjectAbilityAthlete = 0;
		private ObscuredDouble userProjectProfit = 0;
		private ObscuredDouble userProjectCurrentProfit = 0;
		private ObscuredDouble userProjectTotalTime = 0;
		private ObscuredDouble userProjectEndTime = 0;
		private ObscuredDouble userProjectLastcollectedTime = 0;
		/// <summary>
		/// deserialize and copyFrom keep the keys exactly as given, and a key repeated in the
		/// stream makes Dictionary.Add throw, leaving the read half done.
		/// </summary>
		private Dictionary<ObscuredInt, UserProjectItem> userItemMap = new Dictionary<ObscuredInt, UserProjectItem>();
		/// <summary>
		/// This is a list, not a map: employees are written without keys, so their position is the
		/// only order kept, and deserialize appends them back in that order.
		/// </summary>
		private List<UserEmployee> userUnlockJobMap = new List<UserEmployee>();

		public UserProject() { }

		public ObscuredInt getUserProjectID() { return userProjectID; }
		public void setUserProjectID(ObscuredInt value) { userProjectID = value; }

		public string getUserProjectName() { return userProjectName; }
		public void setUserProjectName(string value) { userProjectName = value; }

		/// <summary>
		/// There is no setter, so the type changes only through deserialize or copyFrom; the
		/// current profit below is the same.
		/// </summary>
		public ObscuredInt getUserProjectType() { return userProjectType; }

		public ObscuredInt getUserTeamID() { return userTeamID; }
		public void setUserTeamID(ObscuredInt value) { userTeamID = value; }

		public ObscuredInt getUserProjectQueneID() { return userProjectQueneID; }
		public void setUserProjectQueneID(ObscuredInt value) { userProjectQueneID = value; }

		public ObscuredInt getUserProjectDone() { return userProjectDone; }
		public void setUserProjectDone(ObscuredInt value) { userProjectDone = value; }

		public ObscuredDouble getUserProjectAbilityCharisma() { return userProjectAbilityCharisma; }
		public void setUserProjectAbilityCharisma(ObscuredDouble value) { userProjectAbilityCharisma = value; }

		public ObscuredDouble getUserProjectAbilityTech() { return userProjectAbilityTech; }
		public void setUserProjectAbilityTech(ObscuredDouble value) { userProjectAbilityTech = value; }

		public ObscuredDouble getUserProjectAbilityCooking() { return userProjectAbilityCooking; }
		public void setUserProjectAbilityCooking(ObscuredDouble value) { userProjectAbilityCooking = value; }

		public ObscuredDouble getUserProjectAbilityAthlete() { return userProjectAbilityAthlete; }
		public void setUserProjectAbilityAthlete(ObscuredDouble value) { userProjectAbilityAthlete = value; }

		public ObscuredDouble getUserProjectProfit() { return userProjectProfit; }
		public void setUserProjectProfit(ObscuredDouble value) { userProjectProfit = value; }

		public ObscuredDouble getUserProjectCurrentProfit() { return userProjectCurrentProfit; }

		public ObscuredDouble getUserProjectTotalTime() { return userProjectTotalTime; }
		public void setUserProjectTotalTime(ObscuredDouble value) { userProjectTotalTime = value; }

		public ObscuredDouble getUserProjectEndTime() { return userProjectEndTime; }
		public void setUserProjectEndTime(ObscuredDouble value) { userProjectEndTime = value; }

		public ObscuredDouble getUserProjectLastcollectedTime() { return userProjectLastcollectedTime; }
		public void setUserProjectLastcollectedTime(ObscuredDouble value) { userProjectLastcollectedTime = value; }

		/// <summary>
		/// Returns the live map, not a copy, so changes made through it are what the next serialize
		/// or copyFrom sees; the job list getter below behaves the same.
		/// </summary>
		public Dictionary<ObscuredInt, UserProjectItem> getUserItemMap() { return userItemMap; }

		public List<UserEmployee> getUserUnlockJobMap() { return userUnlockJobMap; }

		/// <summary>
		/// Base part, the id, the name as an Int32 byte count and its UTF-8 bytes, four ints, nine
		/// doubles, the item map as an int count followed by an int key and the item per entry,
		/// and the job list as an int count followed by each employee. deserialize reads the same
		/// order.
		/// </summary>
		public override void serialize(BinaryWriter writer)
		{
			// The base part must come first in both methods, or every later field is read from the
			// wrong offset. With an empty name and empty collections, this project takes 104 bytes
			// after the base part: 4 for the id, 4 for the name count, 16 for four ints, 72 for
			// nine doubles and 8 for two zero counts.
			base.serialize(writer);
			writer.Write((int)userProjectID);
			// A name such as Cafe takes a 4-byte count of 4 and then 4 bytes of text; deserialize
			// reads the count back to know how many bytes to take.
			putString(userProjectName, writer);
			writer.Write((int)userProjectType);
			writer.Write((int)userTeamID);
			writer.Write((int)userProjectQueneID);
			writer.Write((int)userProjectDone);
			writer.Write((double)userProjectAbilityCharisma);
			writer.Write((double)userProjectAbilityTech);
			writer.Write((double)userProjectAbilityCooking);
			writer.Write((double)userProjectAbilityAthlete);
			writer.Write((double)userProjectProfit);
			writer.Write((double)userProjectCurrentProfit);
			writer.Write((double)userProjectTotalTime);
			writer.Write((double)userProjectEndTime);
			writer.Write((double)userProjectLastcollectedTime);
			// Items go out in the dictionary's enumeration order, which need not be key order;
			// each entry carries its key, so deserialize does not depend on that order.
			writer.Write(userItemMap.Count);
			foreach (KeyValuePair<ObscuredInt, UserProjectItem> entry in userItemMap) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			writer.Write(userUnlockJobMap.Count);
			foreach (UserEmployee job in userUnlockJobMap) {
				job.serialize(writer);
			}
		}

		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			userProjectID = reader.ReadInt32();
			// ReadBytes throws on a negative length, and near the end of the stream it returns
			// fewer bytes than asked, giving a shorter name.
			ObscuredInt length = reader.ReadInt32();
			userProjectName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(length));
			userProjectType = reader.ReadInt32();
			userTeamID = reader.ReadInt32();
			userProjectQueneID = reader.ReadInt32();
			userProjectDone = reader.ReadInt32();
			userProjectAbilityCharisma = reader.ReadDouble();
			userProjectAbilityTech = reader.ReadDouble();
			userProjectAbilityCooking = reader.ReadDouble();
			userProjectAbilityAthlete = reader.ReadDouble();
			userProjectProfit = reader.ReadDouble();
			userProjectCurrentProfit = reader.ReadDouble();
			userProjectTotalTime = reader.ReadDouble();
			userProjectEndTime = reader.ReadDouble();
			userProjectLastcollectedTime = reader.ReadDouble();
			// A count of 0 or less skips the loop and leaves the map empty. Clear runs only after
			// the count is read, so a reused instance keeps none of its earlier items.
			ObscuredInt count = reader.ReadInt32();
			userItemMap.Clear();
			for (ObscuredInt i = 0; i < count; i++) {
				ObscuredInt key = reader.ReadInt32();
				UserProjectItem item = new UserProjectItem();
				item.deserialize(reader);
				userItemMap.Add(key, item);
			}
			count = reader.ReadInt32();
			userUnlockJobMap.Clear();
			for (ObscuredInt i = 0; i < count; i++) {
				UserEmployee job = new UserEmployee();
				job.deserialize(reader);
				userUnlockJobMap.Add(job);
			}
		}

		public override IContent NewInstance()
		{
			return new UserProject();
		}

		/// <summary>
		/// Copies only from another UserProject; other types are ignored. The item map and the job
		/// list are emptied first and refilled with new copies.
		/// </summary>
		public override void copyFrom(IContent copyTarget)
		{
			// A null argument or any other type fails the is test and leaves this project
			// unchanged.
			if (copyTarget is UserProject) {
				UserProject target = (UserProject)copyTarget;
				userProjectID = target.getUserProjectID();
				// The name string is shared by reference with the source; since strings are
				// immutable, setting a new name on either project does not change the other.
				userProjectName = target.getUserProjectName();
				userProjectType = target.getUserProjectType();
				userTeamID = target.getUserTeamID();
				userProjectQueneID = target.getUserProjectQueneID();
				userProjectDone = target.getUserProjectDone();
				userProjectAbilityCharisma = target.getUserProjectAbilityCharisma();
				userProjectAbilityTech = target.getUserProjectAbilityTech();
				userProjectAbilityCooking = target.getUserProjectAbilityCooking();
				userProjectAbilityAthlete = target.getUserProjectAbilityAthlete();
				userProjectProfit = target.getUserProjectProfit();
				userProjectCurrentProfit = target.getUserProjectCurrentProfit();
				userProjectTotalTime = target.getUserProjectTotalTime();
				userProjectEndTime = target.getUserProjectEndTime();
				userProjectLastcollectedTime = target.getUserProjectLastcollectedTime();
				userItemMap.Clear();
				// Each item is rebuilt through its own copyFrom into a new object under the same
				// key, so edits to the source's items after the copy do not reach this project.
				foreach (KeyValuePair<ObscuredInt, UserProjectItem> entry in target.getUserItemMap()) {
					UserProjectItem item = new UserProjectItem();
					item.copyFrom(entry.Value);
					userItemMap.Add(entry.Key, item);
				}
				userUnlockJobMap.Clear();
				// Employees are copied the same way and keep the source's list order.
				foreach (UserEmployee entry in target.getUserUnlockJobMap()) {
					UserEmployee job = new UserEmployee();
					job.copyFrom(entry);
					userUnlockJobMap.Add(job);
				}
			}
		}
	}
}
