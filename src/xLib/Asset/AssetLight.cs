/*
 * Serializable asset type that adds no fields of its own to AssetMainM.
 */
using System;
using UnityEngine;

namespace xLib.Asset
{
    [Serializable]
    public class AssetLight : AssetMainM
    {
    }
}
