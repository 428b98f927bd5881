using UnityEngine;

/// <summary>
/// A place on a map where trips start or end: the truck's start point, the trailer's point, the
/// park area's point, objects shown only for a trip here, and the GPS waypoints from here to the
/// map's exit.
/// </summary>
public class MapPoint : MonoBehaviour
{
    public int id;
    public Transform startPoint, dolyPoint, destination, waypoints;
    public GameObject dynamicObjects;

    public void EnableDynamicObjects()
    {
        dynamicObjects.SetActive(true);
    }
}
