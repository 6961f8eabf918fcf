/*
 * Holds one position record of five anti-cheat typed integers and moves it through a binary
 * stream. serialize writes the base header and then the five values in a fixed order, and
 * deserialize reads them back in that same order. NewInstance gives a blank object for deserialize
 * or copyFrom to fill, and copyFrom copies the five values from another UserPosition.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
    [Serializable]
    public class UserPosition : AbstractContent
    {

        /// <summary>
        /// All five fields are written as 4-byte ints, so the body after the base header is 20
        /// bytes.
        /// </summary>
        ObscuredInt positionId = (ObscuredInt)0;
        ObscuredInt positionEffect = 0;
        ObscuredInt positionEffectValue = 0;
        ObscuredInt positionUnlockLevel = 0;
        ObscuredInt positionUnlockCost = 0;

        public UserPosition() : base()
        {

        }

        public ObscuredInt getPositionId()
        {
            return positionId;
        }

        public void setPositionId(ObscuredInt value)
        {
            positionId = value;
        }

        public ObscuredInt getPositionEffect()
        {
            return positionEffect;
        }

        public void setPositionEffect(ObscuredInt value)
        {
            positionEffect = value;
        }

        public ObscuredInt getPositionEffectValue()
        {
            return positionEffectValue;
        }

        public void setPositionEffectValue(ObscuredInt value)
        {
            positionEffectValue = value;
        }

        public ObscuredInt getPositionUnlockLevel()
        {
            return positionUnlockLevel;
        }

        public void setPositionUnlockLevel(ObscuredInt value)
        {
            positionUnlockLevel = value;
        }

        public ObscuredInt getPositionUnlockCost()
        {
            return positionUnlockCost;
        }

        public void setPositionUnlockCost(ObscuredInt value)
        {
            positionUnlockCost = value;
        }

        public override void serialize(BinaryWriter writer)
        {
            //시리얼 헤더
            base.serialize(writer);

            // This order is the contract with deserialize. Any new field has to be added at the
            // same position in both methods, or every later value would be read from the wrong
            // offset.
            writer.Write((int)positionId);
            writer.Write((int)positionEffect);
            writer.Write((int)positionEffectValue);
            writer.Write((int)positionUnlockLevel);
            writer.Write((int)positionUnlockCost);
        }

        public override void deserialize(BinaryReader reader)
        {
            //디시리얼 헤더
            base.deserialize(reader);

            // Each ReadInt32 consumes exactly 4 bytes. A stream that ends early makes BinaryReader
            // throw partway through, leaving the earlier fields already overwritten.
            positionId = (ObscuredInt)reader.ReadInt32();
            positionEffect = (ObscuredInt)reader.ReadInt32();
            positionEffectValue = (ObscuredInt)reader.ReadInt32();
            positionUnlockLevel = (ObscuredInt)reader.ReadInt32();
            positionUnlockCost = (ObscuredInt)reader.ReadInt32();
            
        }
        

        /// <summary>
        /// Returns a fresh instance with every field zero.
        /// </summary>
        public override IContent NewInstance()
        {
            return new UserPosition();
        }

        /// <summary>
        /// Not an override of object.ToString. Values are concatenated with no separator, so ID 4,
        /// effect 1, value 20, level 5 and cost 300 give "41205300".
        /// </summary>
        public String toString()
        {
            String description = string.Empty;

            description += positionId;
            description += positionEffect;
            description += positionEffectValue;
            description += positionUnlockLevel;
            description += positionUnlockCost;

            return description;
        }

        public override void copyFrom(IContent copyTarget)
        {
            // Null or a different IContent type is ignored without error. base.copyFrom is not
            // called, so only the five position values change.
            if (copyTarget is UserPosition)
            {
                UserPosition From = (UserPosition)copyTarget;

                this.positionId = From.getPositionId();
                this.positionEffect = From.getPositionEffect();
                this.positionEffectValue = From.getPositionEffectValue();
                this.positionUnlockLevel = From.getPositionUnlockLevel();
                this.positionUnlockCost = From.getPositionUnlockCost();
            }
        }
    }
}
