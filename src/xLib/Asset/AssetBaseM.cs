using UnityEngine;

namespace xLib.Asset
{
    /// <summary>
    /// MonoBehaviour entry, looked up by id or assetName like AssetBase and AssetBaseS.
    /// </summary>
    public class AssetBaseM : MonoBehaviour
    {
        public byte id;
        public string assetName;
    }
}
