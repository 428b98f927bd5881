using UnityEngine;

/// <summary>
/// The trip's destination. The player's truck entering it reaches the destination once; after a
/// park type is chosen, the truck stopped on that type's spot ends the trip once.
/// </summary>
public class ParkArea : MonoBehaviour
{
    public enum ParkType { Front, Back }

    public ParkType parkType;
    public Transform frontSpot, backSpot;
    /// <summary>How far from a spot's centre the truck may stop.</summary>
    public float spotRadius = 1.5f;
    bool reached, chosen, parked;

    /// <summary>Chooses the type and shows only its spot.</summary>
    public void SetParkType(ParkType type)
    {
        parkType = type;
        chosen = true;
        frontSpot.gameObject.SetActive(type == ParkType.Front);
        backSpot.gameObject.SetActive(type == ParkType.Back);
    }

    void OnTriggerEnter(Collider other)
    {
        if (reached || !other.CompareTag("Player")) return;
        reached = true;
        GameManager.ins.ReachDestination();
    }

    void Update()
    {
        if (!chosen || parked) return;
        RCC_CarControllerV3 car = GameManager.ins.carController;
        Transform spot = parkType == ParkType.Front ? frontSpot : backSpot;
        if (Mathf.Abs(car.speed) < 1 && Vector3.Distance(car.transform.position, spot.position) < spotRadius)
        {
            parked = true;
            GameManager.ins.GameSuccess();
        }
    }
}
