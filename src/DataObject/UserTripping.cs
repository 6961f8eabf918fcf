/*
 * Holds one trip record as anti-cheat obscured numbers plus a map of item entries, and turns it
 * into and out of a binary stream. serialize writes the base data, then each field in a fixed
 * order with the map as a count followed by key and item pairs, and deserialize reads the same
 * order back, so the two must change together. copyFrom deep-copies another trip record's fields
 * and items, and NewInstance supplies a blank one.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.IO;

namespace DataObject
{
    [Serializable]
    public class UserTripping : AbstractContent
    {

        /// <summary>
        /// Every numeric field is an ObscuredInt or ObscuredDouble from the anti-cheat library,
        /// which keeps the value encoded in memory and converts implicitly to int or double.
        /// </summary>
        private ObscuredInt userTripPageIndex = 0;
        private ObscuredInt userTripEmployeeIndex = 0;
        private ObscuredInt userTripEmployeeIndex2 = 0;
        private ObscuredInt userTripEmployeeIndex3 = 0;
        private ObscuredInt userTripSuccessRate = 0;
        private ObscuredDouble userTripStartTime = 0;
        private ObscuredDouble userTripBackEndTime = 0;
        /// <summary>
        /// Item entries keyed by number; the getter hands out this live dictionary and the setter
        /// stores the caller's dictionary itself, so edits on either side are shared.
        /// </summary>
        private Dictionary<ObscuredInt, GameItem> userTripItemMap = new Dictionary<ObscuredInt, GameItem>();
        private ObscuredInt userTripDestination = 0;
        private ObscuredInt userTripCoinReward = 0;
        private ObscuredInt userTripFriendPtReward = 0;
        private ObscuredInt userTripRequiredCP = 0;
        private ObscuredInt userTripOpenedSlot = 0;
        private ObscuredInt userTripDuration = 0;


        public UserTripping() { }

        /// <summary>
        /// Getters and setters pass values through unchanged; nothing checks ranges, so negative
        /// indices or rates are stored as given.
        /// </summary>
        public ObscuredInt getUserTripPageIndex() { return userTripPageIndex; }
        public void setUserTripPageIndex(ObscuredInt value) { userTripPageIndex = value; }

        public ObscuredInt getUserTripEmployeeIndex() { return userTripEmployeeIndex; }
        public void setUserTripEmployeeIndex(ObscuredInt value) { userTripEmployeeIndex = value; }

        public ObscuredInt getUserTripEmployeeIndex2() { return userTripEmployeeIndex2; }
        public void setUserTripEmployeeIndex2(ObscuredInt value) { userTripEmployeeIndex2 = value; }

        public ObscuredInt getUserTripEmployeeIndex3() { return userTripEmployeeIndex3; }
        public void setUserTripEmployeeIndex3(ObscuredInt value) { userTripEmployeeIndex3 = value; }

        public ObscuredInt getUserTripSuccessRate() { return userTripSuccessRate; }
        public void setUserTripSuccessRate(ObscuredInt value) { userTripSuccessRate = value; }

        public ObscuredDouble getUserTripStartTime() { return userTripStartTime; }
        public void setUserTripStartTime(ObscuredDouble value) { userTripStartTime = value; }

        public ObscuredDouble getUserTripBackEndTime() { return userTripBackEndTime; }
        public void setUserTripBackEndTime(ObscuredDouble value) { userTripBackEndTime = value; }

        public Dictionary<ObscuredInt, GameItem> getUserTripItemMap() { return userTripItemMap; }
        public void setUserTripItemMap(Dictionary<ObscuredInt, GameItem> value) { userTripItemMap = value; }

        public ObscuredInt getUserTripDestination() { return userTripDestination; }
        public void setUserTripDestination(ObscuredInt value) { userTripDestination = value; }

        public ObscuredInt getUserTripCoinReward() { return userTripCoinReward; }
        public void setUserTripCoinReward(ObscuredInt value) { userTripCoinReward = value; }

        public ObscuredInt getUserTripFriendPtReward() { return userTripFriendPtReward; }
        public void setUserTripFriendPtReward(ObscuredInt value) { userTripFriendPtReward = value; }

        public ObscuredInt getUserTripRequiredCP() { return userTripRequiredCP; }
        public void setUserTripRequiredCP(ObscuredInt value) { userTripRequiredCP = value; }

        public ObscuredInt getUserTripOpenedSlot() { return userTripOpenedSlot; }
        public void setUserTripOpenedSlot(ObscuredInt value) { userTripOpenedSlot = value; }

        public ObscuredInt getUserTripDuration() { return userTripDuration; }
        public void setUserTripDuration(ObscuredInt value) { userTripDuration = value; }


        public override void serialize(BinaryWriter writer)
        {
            base.serialize(writer);
            // Each ObscuredInt is written as a 4-byte int and each ObscuredDouble as an 8-byte
            // double, so with an empty map the bytes after the base data come to 20 + 16 + 4 for
            // the count + 24 = 64.
            writer.Write(userTripPageIndex);
            writer.Write(userTripEmployeeIndex);
            writer.Write(userTripEmployeeIndex2);
            writer.Write(userTripEmployeeIndex3);
            writer.Write(userTripSuccessRate);
            writer.Write(userTripStartTime);
            writer.Write(userTripBackEndTime);
            // The count goes first so deserialize knows how many key and item pairs to read; a
            // null item in the map makes serialize throw at its serialize call.
            writer.Write(userTripItemMap.Count);
            IEnumerator<KeyValuePair<ObscuredInt, GameItem>> enumerator0 = userTripItemMap.GetEnumerator();
            while (enumerator0.MoveNext())
            {
                KeyValuePair<ObscuredInt, GameItem> keyPair = enumerator0.Current;
                writer.Write(keyPair.Key);
                // Each item writes its own bytes right after its 4-byte key, so GameItem's format
                // sets where the next field starts.
                keyPair.Value.serialize(writer);
            }
            enumerator0.Dispose();
            writer.Write(userTripDestination);
            writer.Write(userTripCoinReward);
            writer.Write(userTripFriendPtReward);
            writer.Write(userTripRequiredCP);
            writer.Write(userTripOpenedSlot);
            writer.Write(userTripDuration);
        }

        public override void deserialize(BinaryReader reader)
        {
            // Reads must match serialize field for field; one swapped Int32 and Double would
            // misread every later value.
            base.deserialize(reader);
            userTripPageIndex = reader.ReadInt32();
            userTripEmployeeIndex = reader.ReadInt32();
            userTripEmployeeIndex2 = reader.ReadInt32();
            userTripEmployeeIndex3 = reader.ReadInt32();
            userTripSuccessRate = reader.ReadInt32();
            userTripStartTime = reader.ReadDouble();
            userTripBackEndTime = reader.ReadDouble();
            // A count of zero or less reads no entries.
            ObscuredInt requestMapSize = reader.ReadInt32();
            // Cleared first so a reused object keeps only the entries from this stream; a key
            // repeated in the stream makes Dictionary.Add throw.
            userTripItemMap.Clear();
            for (ObscuredInt i = 0; i < requestMapSize; i++)
            {
                ObscuredInt key = reader.ReadInt32();
                GameItem gameItem = new GameItem();
                gameItem.deserialize(reader);
                userTripItemMap.Add(key, gameItem);
            }
            userTripDestination = reader.ReadInt32();
            userTripCoinReward = reader.ReadInt32();
            userTripFriendPtReward = reader.ReadInt32();
            userTripRequiredCP = reader.ReadInt32();
            userTripOpenedSlot = reader.ReadInt32();
            userTripDuration = reader.ReadInt32();
        }

        /// <summary>
        /// Returns an empty record that deserialize or copyFrom can fill.
        /// </summary>
        public override IContent NewInstance()
        {
            return new UserTripping();
        }

        /// <summary>
        /// Values are joined with no separator and the item map is left out, so page 1 then
        /// employee 23 gives the same leading text, 123, as page 12 then employee 3.
        /// </summary>
        public string toString()
        {
            string info = string.Empty;
            info += userTripPageIndex;
            info += userTripEmployeeIndex;
            info += userTripEmployeeIndex2;
            info += userTripEmployeeIndex3;
            info += userTripSuccessRate;
            info += userTripStartTime;
            info += userTripBackEndTime;
            info += userTripDestination;
            info += userTripCoinReward;
            info += userTripFriendPtReward;
            info += userTripRequiredCP;
            info += userTripOpenedSlot;
            info += userTripDuration;
            return info;
        }

        /// <summary>
        /// Any object that is not a UserTripping is ignored and leaves this one unchanged.
        /// </summary>
        public override void copyFrom(IContent copyTarget)
        {
            if (copyTarget is UserTripping)
            {
                UserTripping copyObj = (UserTripping)copyTarget;
                userTripPageIndex = copyObj.getUserTripPageIndex();
                userTripEmployeeIndex = copyObj.getUserTripEmployeeIndex();
                userTripEmployeeIndex2 = copyObj.getUserTripEmployeeIndex2();
                userTripEmployeeIndex3 = copyObj.getUserTripEmployeeIndex3();
                userTripSuccessRate = copyObj.getUserTripSuccessRate();
                userTripStartTime = copyObj.getUserTripStartTime();
                userTripBackEndTime = copyObj.getUserTripBackEndTime();
                // The map is cleared first so a copy into a non-empty object holds only the
                // copied entries.
                userTripItemMap.Clear();
                // Keys are ObscuredInt values and are copied as values; enumeration order does not
                // matter because entries are added by key.
                IEnumerator<KeyValuePair<ObscuredInt, GameItem>> enumerator0 = copyObj.getUserTripItemMap().GetEnumerator();
                while (enumerator0.MoveNext())
                {
                    KeyValuePair<ObscuredInt, GameItem> keyPair = enumerator0.Current;
                    // Each item is copied into a new GameItem, so later edits to the source's
                    // items do not reach this record.
                    GameItem gameItem = new GameItem();
                    gameItem.copyFrom(keyPair.Value);
                    userTripItemMap.Add(keyPair.Key, gameItem);
                }
                userTripDestination = copyObj.getUserTripDestination();
                userTripCoinReward = copyObj.getUserTripCoinReward();
                userTripFriendPtReward = copyObj.getUserTripFriendPtReward();
                userTripRequiredCP = copyObj.getUserTripRequiredCP();
                userTripOpenedSlot = copyObj.getUserTripOpenedSlot();
                userTripDuration = copyObj.getUserTripDuration();
            }
        }
    }
}
