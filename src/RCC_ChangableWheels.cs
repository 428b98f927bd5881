/*
 * Stores pairs of front and back wheel prefabs in one ScriptableObject asset, reached through a
 * static property.
 */
using UnityEngine;

[System.Serializable]
public class RCC_ChangableWheels : ScriptableObject {

    public static RCC_ChangableWheels instance;
    public static RCC_ChangableWheels Instance {
        get {
            // Loads the asset from Resources on first use; if none is found, the as-cast gives
            // null and the next access tries again.
            if(instance == null) { instance = Resources.Load("RCCAssets/RCC_ChangableWheels") as RCC_ChangableWheels; }
            return instance;
        }
    }

    [System.Serializable]
    public class ChangableWheels {
        public GameObject wheel;
        public GameObject backWheel;
    }

    public ChangableWheels[] wheels;

}
