using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The HUD map's GPS: the route that the route's maps and roads have set their waypoints on.
/// </summary>
public class MiniMap : Singleton<MiniMap>
{
    /// <summary>The route the GPS shows, in driving order; empty until it starts.</summary>
    [HideInInspector] public List<Transform> route;

    /// <summary>Starts the GPS after delay seconds, once the pieces have set their waypoints.</summary>
    public void StartGps(float delay)
    {
        Invoke("ShowRoute", delay);
    }

    void ShowRoute()
    {
        route = Route();
    }

    /// <summary>The route's length, waypoint to waypoint.</summary>
    public float GetTotalDistance()
    {
        List<Transform> r = Route();
        float distance = 0;
        for (int i = 1; i < r.Count; i++)
            distance += Vector3.Distance(r[i - 1].position, r[i].position);
        return distance;
    }

    static List<Transform> Route()
    {
        RoadManager rm = RoadManager.ins;
        List<List<Transform>> paths = new List<List<Transform>> { rm.startMap.path, rm.startRoad.path };
        foreach (Transform road in rm.pool)
            paths.Add(road.GetComponent<Road>().path);
        paths.Add(rm.endRoad.path);
        paths.Add(rm.endMap.path);
        return paths.Where(p => p != null).SelectMany(p => p).ToList();
    }
}
