/*
 * ScriptableObject holding a byte id and an asset name as serialized fields.
 */
using System;
using UnityEngine;

namespace xLib.Asset
{
    [Serializable]
    public class AssetMainS : ScriptableObject
    {
        public byte id;
        public string assetName;
    }
}
