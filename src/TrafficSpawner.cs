/// <summary>
/// The scene's traffic switch; a trip's GameManager turns it off.
/// </summary>
public class TrafficSpawner : Singleton<TrafficSpawner>
{
    public bool active = true;
}
