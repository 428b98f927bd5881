using System;
using UnityEngine;

namespace xLib.Asset
{
    /// <summary>
    /// Table of AssetBaseM, the components of the game's asset prefabs, with a cursor like DB0.
    /// </summary>
    public class DBM0 : ScriptableObject
    {
        public string key;
        [NonSerialized]
        public int indexCurrent;
        public AssetBaseM[] asset;

        public AssetBaseM GetByIndex(int value)
        {
            indexCurrent = (int)Mathf.Repeat(value, asset.Length);
            return asset[indexCurrent];
        }
        /// <summary>
        /// An id that matches nothing falls back to entry 0.
        /// </summary>
        public AssetBaseM GetByID(int value)
        {
            indexCurrent = asset.FindIndex(x => x.id == value);
            if (indexCurrent == -1)
            {
                indexCurrent = 0;
            }
            return GetByIndex(indexCurrent);
        }
    }
}
