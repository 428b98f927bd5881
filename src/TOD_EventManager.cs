using UnityEngine;

/// <summary>
/// The scene's rain state, which the cockpit's wipers and glasses follow. TOD_WeatherManager sets it.
/// </summary>
public class TOD_EventManager : Singleton<TOD_EventManager>
{
    public bool isRaining;
}
