/*
 * Holds a prefab reference set in the Inspector; Start does nothing.
 */
using UnityEngine;

public class CocpitPrefab : MonoBehaviour {

    public GameObject prefab;
    void Start()
    {
    }
}
