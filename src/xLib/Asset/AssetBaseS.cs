/*
 * ScriptableObject record of a byte id and a name, searched by DBS0.
 */
using UnityEngine;

namespace xLib.Asset
{
    public class AssetBaseS : ScriptableObject
    {
        public byte id;
        public string assetName;
    }
}
