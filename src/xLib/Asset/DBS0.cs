/*
 * Same lookup database as DB0, but over ScriptableObject AssetBaseS entries. Every lookup funnels
 * through GetByIndex, which wraps the requested position with Mathf.Repeat and stores it in the
 * unsaved indexCurrent field. GetByOrder steps from that stored position, and GetRandom picks one
 * uniformly.
 */
using System;
using UnityEngine;

namespace xLib.Asset
{
    public class DBS0 : ScriptableObject
    {
        public string key;
        [NonSerialized]
        public int indexCurrent;
        public AssetBaseS[] asset;

        public AssetBaseS GetByIndex(int value)
        {
            // Wraps into range on both sides. With 3 assets, 7 gives 1 and -2 gives 1.
            indexCurrent = (int)Mathf.Repeat(value, asset.Length);
            return asset.Get(indexCurrent);
        }
        public AssetBaseS GetByOrder(int value)
        {
            // For example, from stored index 0 with a step of -1 and 3 assets, the result is index
            // 2.
            return GetByIndex(indexCurrent + value);
        }
        public AssetBaseS GetRandom()
        {
            return GetByIndex(UnityEngine.Random.Range(0, asset.Length));
        }
        public AssetBaseS GetByID(byte value)
        {
            if (asset != null)
            {
                // Id 255 stores -1, so the later wrap selects the last asset.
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
                        // An unmatched id resets to the first asset rather than failing.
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
        public AssetBaseS GetByName(string value)
        {
            if (asset != null)
            {
                // An empty name selects the last asset through the -1 wrap, and an unmatched name
                // selects the first.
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
                            // Only an exception thrown during the search is logged; the fallback
                            // to index 0 below still applies.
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
