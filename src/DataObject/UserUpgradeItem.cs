/*
 * Holds one upgrade item record, mostly as anti-cheat obscured numbers, and moves it to and from a
 * binary stream and between objects. serialize writes the base data and then the fields in a fixed
 * order that deserialize reads back, so both must change together; copyFrom copies every field
 * from another upgrade item, and NewInstance supplies a blank one.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.IO;
using System.Text;

namespace DataObject
{
    [Serializable]
    public class UserUpgradeItem : AbstractContent
    {

        private ObscuredInt upgradeItemID = 0;
        private string upgradeItemName = string.Empty;
        private ObscuredDouble upgradeItemXP = 0;
        private ObscuredInt upgradeItemAbilityType = 0;
        private ObscuredDouble upgradeItemAbilityPlus = 0;
        private ObscuredDouble upgradeItemCost = 0;
        private ObscuredDouble upgradeItemUnlockLevel = 0;
        private ObscuredDouble upgradeItemUnlockOfficeLevel = 0;
        private bool upgradeItemUnlocked = false;


        public UserUpgradeItem() { }

        public ObscuredInt getUpgradeItemID() { return upgradeItemID; }
        public void setUpgradeItemID(ObscuredInt value) { upgradeItemID = value; }

        public string getUpgradeItemName() { return upgradeItemName; }
        public void setUpgradeItemName(string value) { upgradeItemName = value; }

        public ObscuredDouble getUpgradeItemXP() { return upgradeItemXP; }
        public void setUpgradeItemXP(ObscuredDouble value) { upgradeItemXP = value; }

        public ObscuredInt getUpgradeItemAbilityType() { return upgradeItemAbilityType; }
        public void setUpgradeItemAbilityType(ObscuredInt value) { upgradeItemAbilityType = value; }

        public ObscuredDouble getUpgradeItemAbilityPlus() { return upgradeItemAbilityPlus; }
        public void setUpgradeItemAbilityPlus(ObscuredDouble value) { upgradeItemAbilityPlus = value; }

        public ObscuredDouble getUpgradeItemCost() { return upgradeItemCost; }
        public void setUpgradeItemCost(ObscuredDouble value) { upgradeItemCost = value; }

        public ObscuredDouble getUpgradeItemUnlockLevel() { return upgradeItemUnlockLevel; }
        public void setUpgradeItemUnlockLevel(ObscuredDouble value) { upgradeItemUnlockLevel = value; }

        public ObscuredDouble getUpgradeItemUnlockOfficeLevel() { return upgradeItemUnlockOfficeLevel; }
        public void setUpgradeItemUnlockOfficeLevel(ObscuredDouble value) { upgradeItemUnlockOfficeLevel = value; }

        public bool getUpgradeItemUnlocked() { return upgradeItemUnlocked; }
        public void setUpgradeItemUnlocked(bool value) { upgradeItemUnlocked = value; }


        public override void serialize(BinaryWriter writer)
        {
            base.serialize(writer);
            // Besides the base data and the name, the fixed fields take 4 + 8 + 4 + 4 × 8 + 1 = 49
            // bytes: an int, a double, an int, four doubles and a one-byte bool.
            writer.Write(upgradeItemID);
            // deserialize reads the name back as an Int32 byte count followed by that many UTF-8
            // bytes, so putString has to write it in that form for the two to line up.
            putString(upgradeItemName, writer);
            writer.Write(upgradeItemXP);
            writer.Write(upgradeItemAbilityType);
            writer.Write(upgradeItemAbilityPlus);
            writer.Write(upgradeItemCost);
            writer.Write(upgradeItemUnlockLevel);
            writer.Write(upgradeItemUnlockOfficeLevel);
            writer.Write(upgradeItemUnlocked);
        }

        public override void deserialize(BinaryReader reader)
        {
            base.deserialize(reader);
            upgradeItemID = reader.ReadInt32();
            // The count is bytes, not characters: a name whose only character is é takes 2 bytes.
            // A negative count makes ReadBytes throw, and a stream that ends early yields a
            // shorter array and so a cut-off name.
            ObscuredInt len32 = reader.ReadInt32();
            upgradeItemName = Encoding.UTF8.GetString(reader.ReadBytes(len32));
            upgradeItemXP = reader.ReadDouble();
            upgradeItemAbilityType = reader.ReadInt32();
            upgradeItemAbilityPlus = reader.ReadDouble();
            upgradeItemCost = reader.ReadDouble();
            upgradeItemUnlockLevel = reader.ReadDouble();
            upgradeItemUnlockOfficeLevel = reader.ReadDouble();
            // ReadBoolean treats any nonzero byte as true.
            upgradeItemUnlocked = reader.ReadBoolean();
        }

        /// <summary>
        /// Returns an empty record that deserialize or copyFrom can fill.
        /// </summary>
        public override IContent NewInstance()
        {
            return new UserUpgradeItem();
        }

        /// <summary>
        /// Values are joined with no separator, so ID 1 with name 23 starts the same as ID 12 with
        /// name 3, and the flag appears as True or False.
        /// </summary>
        public string toString()
        {
            string info = string.Empty;
            info += upgradeItemID;
            info += upgradeItemName;
            info += upgradeItemXP;
            info += upgradeItemAbilityType;
            info += upgradeItemAbilityPlus;
            info += upgradeItemCost;
            info += upgradeItemUnlockLevel;
            info += upgradeItemUnlockOfficeLevel;
            info += upgradeItemUnlocked;
            return info;
        }

        /// <summary>
        /// Any object that is not a UserUpgradeItem is ignored and leaves this one unchanged.
        /// </summary>
        public override void copyFrom(IContent copyTarget)
        {
            if (copyTarget is UserUpgradeItem)
            {
                UserUpgradeItem copyObj = (UserUpgradeItem)copyTarget;
                upgradeItemID = copyObj.getUpgradeItemID();
                // Strings cannot be changed in place, so sharing the source's name string needs no
                // copy.
                upgradeItemName = copyObj.getUpgradeItemName();
                upgradeItemXP = copyObj.getUpgradeItemXP();
                upgradeItemAbilityType = copyObj.getUpgradeItemAbilityType();
                upgradeItemAbilityPlus = copyObj.getUpgradeItemAbilityPlus();
                upgradeItemCost = copyObj.getUpgradeItemCost();
                upgradeItemUnlockLevel = copyObj.getUpgradeItemUnlockLevel();
                upgradeItemUnlockOfficeLevel = copyObj.getUpgradeItemUnlockOfficeLevel();
                upgradeItemUnlocked = copyObj.getUpgradeItemUnlocked();
            }
        }
    }
}
