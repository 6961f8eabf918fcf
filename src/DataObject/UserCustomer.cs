using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
	/// <summary>
	/// One kind of customer: its id, type, level, the unlock it waits for, the cash it carries,
	/// and its gender and picture.
	/// </summary>
	[Serializable]
	public class UserCustomer : AbstractContent
	{
		private ObscuredInt userCustomerId = 0;
		private ObscuredInt userCustomerType = 0;
		private ObscuredInt userCustomerLevel = 0;
		private ObscuredInt userCustomerUnlockId = 0;
		private ObscuredDouble userCustomerCash = 0;
		private ObscuredInt userCustomerGender = 0;
		private ObscuredInt userCustomerPicture = 0;

		public UserCustomer() { }

		public ObscuredInt getUserCustomerId() { return userCustomerId; }
		public void setUserCustomerId(ObscuredInt value) { userCustomerId = value; }

		public ObscuredInt getUserCustomerType() { return userCustomerType; }
		public void setUserCustomerType(ObscuredInt value) { userCustomerType = value; }

		public ObscuredInt getUserCustomerLevel() { return userCustomerLevel; }
		public void setUserCustomerLevel(ObscuredInt value) { userCustomerLevel = value; }

		public ObscuredInt getUserCustomerUnlockId() { return userCustomerUnlockId; }
		public void setUserCustomerUnlockId(ObscuredInt value) { userCustomerUnlockId = value; }

		public ObscuredDouble getUserCustomerCash() { return userCustomerCash; }
		public void setUserCustomerCash(ObscuredDouble value) { userCustomerCash = value; }

		public void setUserCustomerGender(ObscuredInt value) { userCustomerGender = value; }

		public void setUserCustomerPicture(ObscuredInt value) { userCustomerPicture = value; }

		/// <summary>
		/// Base part, four ints, the cash as a double, then gender and picture. deserialize reads
		/// the same order.
		/// </summary>
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write((int)userCustomerId);
			writer.Write((int)userCustomerType);
			writer.Write((int)userCustomerLevel);
			writer.Write((int)userCustomerUnlockId);
			writer.Write((double)userCustomerCash);
			writer.Write((int)userCustomerGender);
			writer.Write((int)userCustomerPicture);
		}

		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			userCustomerId = reader.ReadInt32();
			userCustomerType = reader.ReadInt32();
			userCustomerLevel = reader.ReadInt32();
			userCustomerUnlockId = reader.ReadInt32();
			userCustomerCash = reader.ReadDouble();
			userCustomerGender = reader.ReadInt32();
			userCustomerPicture = reader.ReadInt32();
		}

		public override IContent NewInstance()
		{
			return new UserCustomer();
		}

		/// <summary>
		/// Copies only from another UserCustomer; other types are ignored. Gender and picture have
		/// no getters, so the private fields of the same class are read.
		/// </summary>
		public override void copyFrom(IContent copyTarget)
		{
			if (copyTarget is UserCustomer) {
				UserCustomer target = (UserCustomer)copyTarget;
				userCustomerId = target.getUserCustomerId();
				userCustomerType = target.getUserCustomerType();
				userCustomerLevel = target.getUserCustomerLevel();
				userCustomerUnlockId = target.getUserCustomerUnlockId();
				userCustomerCash = target.getUserCustomerCash();
				userCustomerGender = target.userCustomerGender;
				userCustomerPicture = target.userCustomerPicture;
			}
		}
	}
}
