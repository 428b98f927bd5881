/*
 * Serializable asset entry that adds a prefab reference to AssetBaseM.
 */
using System;
using UnityEngine;

namespace xLib.Asset
{
    [Serializable]
    public class AssetMap : AssetBaseM
    {
        public GameObject prefab;
    }
}
