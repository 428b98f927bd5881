using UnityEngine;

/// <summary>
/// A fuel station, restaurant or hotel by the road: the player's truck entering it opens the buy
/// panel for it.
/// </summary>
public class TriggerStation : MonoBehaviour
{
    public enum Station { fuel, restaurant, hotel }

    public Station station;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
            UIGame.ins.BuyPanel(station);
    }
}
