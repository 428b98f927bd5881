/*
 * Holds a serialized array of AssetBase entries and returns one by wrapped position, by a step
 * from the last result, at random, by id or by name. Every lookup ends in GetByIndex, which wraps
 * the position into the array range and records it in indexCurrent. That field is not saved with
 * the asset, so stepping restarts from its default after a load.
 */
using System;
using UnityEngine;

namespace xLib.Asset
{
    public class DB0 : ScriptableObject
    {
        public string key;
        [NonSerialized]
        public int indexCurrent;
        public AssetBase[] asset;

        public AssetBase GetByIndex(int value)
        {
            // Mathf.Repeat also wraps negative values. With 4 assets, 5 gives 1 and -1 gives 3.
            indexCurrent = (int)Mathf.Repeat(value, asset.Length);
            return asset.Get(indexCurrent);
        }
        public AssetBase GetByOrder(int value)
        {
            // The step is relative to the last stored position. For example, current 3 of 4 assets
            // plus 1 wraps to 0.
            return GetByIndex(indexCurrent + value);
        }
        public AssetBase GetRandom()
        {
            // The integer overload of Random.Range excludes its maximum, so the pick stays within
            // 0 to Length-1.
            return GetByIndex(UnityEngine.Random.Range(0, asset.Length));
        }
        public AssetBase GetByID(byte value)
        {
            if (asset != null)
            {
                // Id 255 sets the index to -1, which GetByIndex wraps to the last entry.
                if (value == 255)
                { indexCurrent = -1; }
                else
                {
                    if (asset.Length > 0)
                    {
                        indexCurrent = -1;
                        try
                        {
                            indexCurrent = asset.FindIndex(x => x.id == value);
                        }
                        catch (System.Exception e)
                        {
                            UnityEngine.Debug.Log(e);
                        }
                        // An id that no entry has falls back to the first entry.
                        if (indexCurrent == -1)
                        {
                            indexCurrent = 0;
                        }
                    }
                    else
                    {
                        indexCurrent = 0;
                    }
                }
            }

            return GetByIndex(indexCurrent);
        }
        public AssetBase GetByName(string value)
        {
            if (asset != null)
            {
                // An empty name behaves like id 255: -1 wraps to the last entry, and a name that
                // is not found gives entry 0.
                if (value == string.Empty)
                { indexCurrent = -1; }
                else
                {
                    if (asset.Length > 0)
                    {
                        indexCurrent = -1;
                        try
                        {
                            indexCurrent = asset.FindIndex(x => x.assetName == value);
                        }
                        catch (System.Exception e)
                        {
                            UnityEngine.Debug.Log(e);
                        }
                        if (indexCurrent == -1)
                        {
                            indexCurrent = 0;
                        }
                    }
                    else
                    {
                        indexCurrent = 0;
                    }
                }
            }

            return GetByIndex(indexCurrent);
        }
    }
}
