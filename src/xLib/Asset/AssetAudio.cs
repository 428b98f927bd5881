/*
 * Serializable asset entry that adds an audio clip, volume and pitch to AssetBaseM.
 */
using System;
using UnityEngine;

namespace xLib.Asset
{
    [Serializable]
    public class AssetAudio : AssetBaseM
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
    }
}
