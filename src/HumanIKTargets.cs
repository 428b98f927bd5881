/*
 * Holds the hand and foot target transforms that HumanIK takes from a parent.
 */
using UnityEngine;

public class HumanIKTargets : MonoBehaviour
{
    public Transform[] handPoints, footPoints;
}
