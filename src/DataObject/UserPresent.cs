/*
 * Holds one present record, made of three anti-cheat typed integers and three doubles, and moves
 * it through a binary stream. serialize writes the base header and then the six values, and
 * deserialize must read them back with the same types in the same order. NewInstance supplies a
 * blank object, and copyFrom fills one from another UserPresent. The three time values are only
 * stored and returned; this class computes no relation among them.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
    [Serializable]
    public class UserPresent : AbstractContent
    {

        /// <summary>
        /// The three ints take 4 bytes each and the three doubles 8 bytes each, so the body after
        /// the base header is 12 + 24 = 36 bytes.
        /// </summary>
        ObscuredInt userPresentID = (ObscuredInt)0;
        ObscuredInt userPresentBoxRarity = 0;
        ObscuredInt userPresentBoxLevel = 0;
        /// <summary>
        /// Start, total and finish are kept exactly as set or read. Nothing here checks that finish
        /// equals start plus total.
        /// </summary>
        ObscuredDouble userPresentStartTime = 0;
        ObscuredDouble userPresentTotalTime = 0;
        ObscuredDouble userPresentFinishTime = 0;

        public UserPresent() : base()
        {

        }

        public ObscuredInt getUserPresentID()
        {
            return userPresentID;
        }

        public void setUserPresentID(ObscuredInt value)
        {
            userPresentID = value;
        }

        public ObscuredInt getUserPresentBoxRarity()
        {
            return userPresentBoxRarity;
        }

        public void setUserPresentBoxRarity(ObscuredInt value)
        {
            userPresentBoxRarity = value;
        }


        public ObscuredInt getUserPresentBoxLevel()
        {
            return userPresentBoxLevel;
        }

        public void setUserPresentBoxLevel(ObscuredInt value)
        {
            userPresentBoxLevel = value;
        }

        public ObscuredDouble getUserPresentStartTime()
        {
            return userPresentStartTime;
        }

        public void setUserPresentStartTime(ObscuredDouble value)
        {
            userPresentStartTime = value;
        }

        public ObscuredDouble getUserPresentTotalTime()
        {
            return userPresentTotalTime;
        }

        public void setUserPresentTotalTime(ObscuredDouble value)
        {
            userPresentTotalTime = value;
        }

        public ObscuredDouble getUserPresentFinishTime()
        {
            return userPresentFinishTime;
        }

        public void setUserPresentFinishTime (ObscuredDouble value)
        {
            userPresentFinishTime = value;
        }

        public override void serialize(BinaryWriter writer)
        {
            //시리얼 헤더
            base.serialize(writer);

            // The ints must come before the doubles here and in deserialize. Reading a double
            // where an int was written would shift every later value by 4 bytes.
            writer.Write((int)userPresentID);
            writer.Write((int)userPresentBoxRarity);
            writer.Write((int)userPresentBoxLevel);
            writer.Write((double)userPresentStartTime);
            writer.Write((double)userPresentTotalTime);
            writer.Write((double)userPresentFinishTime);
        }

        public override void deserialize(BinaryReader reader)
        {
            //디시리얼 헤더
            base.deserialize(reader);

            // Mirrors serialize field for field: three ReadInt32 calls and then three ReadDouble
            // calls.
            userPresentID = (ObscuredInt)reader.ReadInt32();
            userPresentBoxRarity = (ObscuredInt)reader.ReadInt32();
            userPresentBoxLevel = (ObscuredInt)reader.ReadInt32();
            userPresentStartTime = (ObscuredDouble)reader.ReadDouble();
            userPresentTotalTime = (ObscuredDouble)reader.ReadDouble();
            userPresentFinishTime = (ObscuredDouble)reader.ReadDouble();
        }
        

        /// <summary>
        /// Returns a new instance with all six values zero.
        /// </summary>
        public override IContent NewInstance()
        {
            return new UserPresent();
        }

        /// <summary>
        /// Not object.ToString. Values are joined with no separator, so ID 7, rarity 2, level 1,
        /// start 100, total 60 and finish 160 give "72110060160".
        /// </summary>
        public String toString()
        {
            String description = string.Empty;

            description += userPresentID;
            description += userPresentBoxRarity;
            description += userPresentBoxLevel;
            description += userPresentStartTime;
            description += userPresentTotalTime;
            description += userPresentFinishTime;

            return description;
        }

        public override void copyFrom(IContent copyTarget)
        {
            // A null or mismatched argument leaves this object untouched. base.copyFrom is not
            // called, so only these six fields are copied.
            if (copyTarget is UserPresent)
            {
                UserPresent From = (UserPresent)copyTarget;

                this.userPresentID = From.getUserPresentID();
                this.userPresentBoxRarity = From.getUserPresentBoxRarity();
                this.userPresentBoxLevel = From.getUserPresentBoxLevel();
                this.userPresentStartTime = From.getUserPresentStartTime();
                this.userPresentTotalTime = From.getUserPresentTotalTime();
                this.userPresentFinishTime = From.getUserPresentFinishTime();
            }
        }
    }
}
