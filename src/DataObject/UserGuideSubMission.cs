/*
 * Holds one sub-mission record as four anti-cheat typed numbers and moves it through a binary
 * stream. serialize writes the base header and then the four values, and deserialize must read
 * them back in the same order and widths. copyFrom fills an existing object from another of the
 * same type.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
    [Serializable]
    public class UserGuideSubMission : AbstractContent
    {

        /// <summary>
        /// ID and type go to the stream as 4-byte ints, and goal and finished as 8-byte doubles, so
        /// the body after the base header is 24 bytes.
        /// </summary>
        ObscuredInt userSubMissionID = (ObscuredInt)0;
        ObscuredInt userSubMissionType = 0;
        ObscuredDouble userSubMissionGoal = 0;
        ObscuredDouble userSubMissionFinished = 0;

        public UserGuideSubMission() : base()
        {

        }

        public ObscuredInt getUserSubMissionID()
        {
            return userSubMissionID;
        }

        public void setUserSubMissionID(ObscuredInt value)
        {
            userSubMissionID = value;
        }

        public ObscuredInt getUserSubMissionType()
        {
            return userSubMissionType;
        }

        public void setUserSubMissionType(ObscuredInt value)
        {
            userSubMissionType = value;
        }

        public ObscuredDouble getUserSubMissionGoal()
        {
            return userSubMissionGoal;
        }

        public void setUserSubMissionGoal(ObscuredDouble value)
        {
            userSubMissionGoal = value;
        }

        public ObscuredDouble getUserSubMissionFinished()
        {
            return userSubMissionFinished;
        }

        public void setUserSubMissionFinished (ObscuredDouble value)
        {
            userSubMissionFinished = value;
        }

        public override void serialize(BinaryWriter writer)
        {
            //시리얼 헤더
            base.serialize(writer);

            // Each Obscured value is cast to its plain type first, so the stream holds ordinary
            // BinaryWriter ints and doubles.
            writer.Write((int)userSubMissionID);
            writer.Write((int)userSubMissionType);
            writer.Write((double)userSubMissionGoal);
            writer.Write((double)userSubMissionFinished);
        }

        public override void deserialize(BinaryReader reader)
        {
            //디시리얼 헤더
            base.deserialize(reader);

            // These reads must match serialize in order and width. Swapping two of them would load
            // the wrong bytes into a field without raising any error.
            userSubMissionID = (ObscuredInt)reader.ReadInt32();
            userSubMissionType = (ObscuredInt)reader.ReadInt32();
            userSubMissionGoal = (ObscuredDouble)reader.ReadDouble();
            userSubMissionFinished = (ObscuredDouble)reader.ReadDouble();
        }
        

        /// <summary>
        /// Returns a blank instance with all four values zero, which deserialize or copyFrom can
        /// then fill.
        /// </summary>
        public override IContent NewInstance()
        {
            return new UserGuideSubMission();
        }

        /// <summary>
        /// The lowercase name makes this a separate method from object.ToString. Values are joined
        /// with no separator, so ID 3, type 12, goal 5 and finished 2 give "31252".
        /// </summary>
        public String toString()
        {
            String description = string.Empty;

            description += userSubMissionID;
            description += userSubMissionType;
            description += userSubMissionGoal;
            description += userSubMissionFinished;

            return description;
        }

        public override void copyFrom(IContent copyTarget)
        {
            // Null or any other IContent type leaves this object unchanged. base.copyFrom is not
            // called here, so only these four fields are copied.
            if (copyTarget is UserGuideSubMission)
            {
                UserGuideSubMission From = (UserGuideSubMission)copyTarget;

                this.userSubMissionID = From.getUserSubMissionID();
                this.userSubMissionType = From.getUserSubMissionType();
                this.userSubMissionGoal = From.getUserSubMissionGoal();
                this.userSubMissionFinished = From.getUserSubMissionFinished();
            }
        }
    }
}
