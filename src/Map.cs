using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A start or end map of a trip: its map points, the exit where its road starts, the cars parked on
/// it at the start, and its enter and exit triggers.
/// </summary>
public class Map : MonoBehaviour
{
    public Transform exit;
    public GameObject startCars, enterTrigger, exitTrigger;
    /// <summary>The GPS waypoints set on this map, in driving order; empty while none are.</summary>
    [HideInInspector] public List<Transform> path;

    public MapPoint GetMapPoint(int id)
    {
        return GetComponentsInChildren<MapPoint>(true).FirstOrDefault(p => p.id == id);
    }

    public void SetStartCars()
    {
        if (startCars) startCars.SetActive(true);
    }

    /// <summary>After delay, turns on the waypoints between the map point and the exit; reverse drives them from the exit in.</summary>
    public IEnumerator SetWaypoints(MapPoint mapPoint, bool reverse, float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        path = Road.Path(mapPoint.waypoints, reverse);
    }

    public void SetTriggers(bool enter, bool exit)
    {
        if (enterTrigger) enterTrigger.SetActive(enter);
        if (exitTrigger) exitTrigger.SetActive(exit);
    }
}
