/*
 * Groups DBS0 databases and forwards each lookup to one of them, chosen by array position or by a
 * matching key. Each chosen DBS0 keeps its own indexCurrent, so stepping with GetByOrder is
 * tracked separately per database.
 */
using UnityEngine;

namespace xLib.Asset
{
    public class DBS1 : ScriptableObject
    {
        public string key;
        public DBS0[] db;

        public DBS0 GetDB(byte value)
        {
            // Direct array index with no wrapping, unlike DBS0.GetByIndex.
            return db[value];
        }
        public DBS0 GetDB(string value)
        {
            // Linear scan that returns the first DBS0 with an exactly equal key, or null if there
            // is none.
            for (int i = 0; i < db.Length; i++)
            {
                if (db[i].key == value)
                {
                    return db[i];
                }
            }
            return null;
        }
        public AssetBaseS GetByIndex(byte dbValue, byte value)
        {
            // The byte argument widens to int and is wrapped by DBS0.GetByIndex.
            return GetDB(dbValue).GetByIndex(value);
        }
        public AssetBaseS GetByIndex(string dbValue, byte value)
        {
            return GetDB(dbValue).GetByIndex(value);
        }
        public AssetBaseS GetByOrder(byte dbValue, int value)
        {
            return GetDB(dbValue).GetByOrder(value);
        }
        public AssetBaseS GetByOrder(string dbValue, int value)
        {
            return GetDB(dbValue).GetByOrder(value);
        }
        public AssetBaseS GetByID(byte dbValue, byte value)
        {
            return GetDB(dbValue).GetByID(value);
        }
        public AssetBaseS GetByID(string dbValue, byte value)
        {
            return GetDB(dbValue).GetByID(value);
        }

        public AssetBaseS GetByName(byte dbValue, string value)
        {
            return GetDB(dbValue).GetByName(value);
        }
        public AssetBaseS GetByName(string dbValue, string value)
        {
            return GetDB(dbValue).GetByName(value);
        }

    }
}
