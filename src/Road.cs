using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A road piece: its GPS waypoints (the children of waypoints, from its start to its exit) and the
/// exit, where the next piece starts.
/// </summary>
public class Road : MonoBehaviour
{
    public Transform waypoints, exit;
    /// <summary>The waypoints set on this road, in driving order; none while off.</summary>
    [HideInInspector] public List<Transform> path;

    public IEnumerator SetWaypoints(bool reverse, float delay)
    {
        yield return new WaitForSeconds(delay);
        path = Path(waypoints, reverse);
    }

    public void SetWaypoints()
    {
        path = Path(waypoints, false);
    }

    public void WaypointsOff()
    {
        waypoints.gameObject.SetActive(false);
        path = null;
    }

    /// <summary>Turns the waypoints on and gives them in driving order.</summary>
    public static List<Transform> Path(Transform waypoints, bool reverse)
    {
        waypoints.gameObject.SetActive(true);
        List<Transform> path = waypoints.Cast<Transform>().ToList();
        if (reverse) path.Reverse();
        return path;
    }
}
