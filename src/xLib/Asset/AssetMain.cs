/*
 * Serializable plain record holding a byte id and an asset name.
 */
using System;

namespace xLib.Asset
{
    [Serializable]
    public class AssetMain
    {
        public byte id;
        public string assetName;
    }
}
