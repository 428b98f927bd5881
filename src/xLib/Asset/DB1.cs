/*
 * Groups DB0 databases and forwards each lookup to one of them, chosen by array position or by a
 * matching key. The chosen DB0 updates its own indexCurrent just as a direct call would, so
 * GetByOrder continues from that database's last result.
 */
using UnityEngine;

namespace xLib.Asset
{
    public class DB1 : ScriptableObject
    {
        public string key;
        public DB0[] db;

        public DB0 GetDB(byte value)
        {
            // The byte is used directly as an array index, without the wrapping that
            // DB0.GetByIndex applies.
            return db[value];
        }
        public DB0 GetDB(string value)
        {
            // Returns the first DB0 whose key matches exactly, or null when none does.
            for (int i = 0; i < db.Length; i++)
            {
                if(db[i].key == value)
                {
                    return db[i];
                }
            }
            return null;
        }
        public AssetBase GetByIndex(byte dbValue, byte value)
        {
            // The byte widens to int, so DB0.GetByIndex still wraps it into that database's range.
            return GetDB(dbValue).GetByIndex(value);
        }
        public AssetBase GetByIndex(string dbValue, byte value)
        {
            return GetDB(dbValue).GetByIndex(value);
        }
        public AssetBase GetByOrder(byte dbValue, int value)
        {
            return GetDB(dbValue).GetByOrder(value);
        }
        public AssetBase GetByOrder(string dbValue, int value)
        {
            return GetDB(dbValue).GetByOrder(value);
        }
        public AssetBase GetByID(byte dbValue, byte value)
        {
            return GetDB(dbValue).GetByID(value);
        }
        public AssetBase GetByID(string dbValue, byte value)
        {
            return GetDB(dbValue).GetByID(value);
        }

        public AssetBase GetByName(byte dbValue, string value)
        {
            return GetDB(dbValue).GetByName(value);
        }
        public AssetBase GetByName(string dbValue, string value)
        {
            return GetDB(dbValue).GetByName(value);
        }

    }
}
