using UnityEngine;

namespace xLib.Asset
{
    /// <summary>
    /// MonoBehaviour with the same id and name fields as AssetMain.
    /// </summary>
    public class AssetMainM : MonoBehaviour
    {
        public byte id;
        public string assetName;
    }
}
