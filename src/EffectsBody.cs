using UnityEngine;

/// <summary>
/// On the truck: the cockpit of the FPS view (its prefab is on the truck's CocpitPrefab), the mirrors
/// and the trailer hitch.
/// </summary>
public class EffectsBody : MonoBehaviour
{
    public Camera cockpitCamera;
    /// <summary>
    /// Recorded by HelperCockpit.SetCameraPosition.
    /// </summary>
    [HideInInspector]
    public HelperCockpit cockpitHelper;
    public GameObject[] mirrors;
    /// <summary>
    /// The hitch: the trailer's first child (its kingpin) is put on it.
    /// </summary>
    public Transform dollyPoint;
    /// <summary>
    /// The truck hitches the mission's trailer by itself when it starts.
    /// </summary>
    public bool dollyAutoSpawn;
    [HideInInspector]
    public GameObject dolly;

    GameObject cockpit;

    void Start()
    {
        if (dollyAutoSpawn)
            DollySpawn(MissionManager.ins.dolyID);
    }

    /// <summary>
    /// Hitches the trailer with that id from DBAsset's dolys to the truck.
    /// </summary>
    public void DollySpawn(int dolyId)
    {
        GameObject dollyPrefab = ((Component)DBAsset.ins.GetDolys().GetByID(dolyId)).gameObject;
        dolly = Instantiate(dollyPrefab, dollyPoint.position, dollyPoint.rotation);
        dolly.transform.position += dollyPoint.position - dolly.transform.GetChild(0).position;
    }

    /// <summary>
    /// On: shows the cockpit (made under the truck the first time) and puts the cockpit camera at
    /// its inner camera. Off: hides it.
    /// </summary>
    public void SetFpsCamera(bool on)
    {
        if (on && cockpit == null)
        {
            cockpit = Instantiate(GetComponent<CocpitPrefab>().prefab);
            cockpit.transform.SetParent(transform, false);
        }
        if (cockpit == null)
            return;

        cockpit.SetActive(on);
        if (on)
            cockpit.GetComponent<HelperCockpit>().SetCameraPosition();
    }

    public void SetMirror(int index, bool on)
    {
        mirrors[index].SetActive(on);
    }
}
