using System.Collections.Generic;
using UnityEngine;
using xLib.Asset;

/// <summary>
/// Lays a trip's route: the start map with its road, the highway roads of the pool, and the end map
/// with its road, laid the same way but turned to face the start, so both are driven backwards.
/// </summary>
public class RoadManager : Singleton<RoadManager>
{
    /// <summary>Road streaming switch; a trip turns it off and lays its route with SetMap.</summary>
    public bool active = true;
    /// <summary>Map and road prefabs, AssetMaps looked up by id.</summary>
    public DBM0 maps, roads;
    /// <summary>The highway: its children are Roads, laid in order after the start road.</summary>
    public Transform pool;
    /// <summary>Pool roads past the exit to the end road, last in the pool.</summary>
    public List<Road> RoadsAfterExit = new List<Road>();

    [HideInInspector] public Map startMap, endMap;
    [HideInInspector] public Road startRoad, endRoad;

    public void SetMap(int roadId, int startMapId, int endMapId)
    {
        startMap = Spawn<Map>(maps, startMapId);
        startRoad = Spawn<Road>(roads, roadId);
        endRoad = Spawn<Road>(roads, roadId);
        endMap = Spawn<Map>(maps, endMapId);

        Transform at = Follow(startRoad, startMap.exit), exit = at;
        foreach (Transform child in pool)
        {
            Road road = child.GetComponent<Road>();
            at = Follow(road, at);
            if (!RoadsAfterExit.Contains(road))
                exit = at;
        }
        Join(endRoad.transform, endRoad.exit, exit.position, exit.rotation * Quaternion.Euler(0, 180, 0));
        Join(endMap.transform, endMap.exit, endRoad.transform.position, endRoad.transform.rotation);
    }

    /// <summary>The truck leaves the start map and enters the end map: only those two triggers are on.</summary>
    public void SetMapEnterExitTrigers()
    {
        startMap.SetTriggers(false, true);
        endMap.SetTriggers(true, false);
    }

    T Spawn<T>(DBM0 table, int id) where T : Component
    {
        GameObject prefab = ((AssetMap)table.GetByID(id)).prefab;
        return Instantiate(prefab, transform.position, transform.rotation, transform).GetComponent<T>();
    }

    /// <summary>Puts the road's start on at and gives its exit.</summary>
    static Transform Follow(Road road, Transform at)
    {
        Join(road.transform, road.transform, at.position, at.rotation);
        return road.exit;
    }

    /// <summary>Moves piece so that its joint lands on position, turned to rotation.</summary>
    static void Join(Transform piece, Transform joint, Vector3 position, Quaternion rotation)
    {
        Quaternion turn = rotation * Quaternion.Inverse(joint.rotation);
        Vector3 offset = turn * (piece.position - joint.position);
        piece.rotation = turn * piece.rotation;
        piece.position = position + offset;
    }
}
