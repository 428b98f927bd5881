/*
 * Serializable record pairing a byte id with a name, searched by DB0.
 */
using System;
using UnityEngine;

namespace xLib.Asset
{
    [Serializable]
    public class AssetBase
    {
        public byte id;
        public string assetName;
    }
}
