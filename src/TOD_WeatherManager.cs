using UnityEngine;

/// <summary>
/// Puts a trip's weather on the sky and sets the rain state that the cockpit follows.
/// </summary>
public class TOD_WeatherManager : Singleton<TOD_WeatherManager>
{
    public enum Atmosphere { Clear, Fog }
    public enum Clouds { None, Few, Broken, Overcast }
    public enum Rain { None, Light, Heavy }

    /// <summary>
    /// With randomChange each of the three is picked at random instead.
    /// </summary>
    public void SetWeather(Atmosphere atmosphere, Clouds cloud, Rain rain, bool randomChange)
    {
        if (randomChange)
        {
            atmosphere = (Atmosphere)Random.Range(0, 2);
            cloud = (Clouds)Random.Range(0, 4);
            rain = (Rain)Random.Range(0, 3);
        }

        TOD_Sky.Instance.Atmosphere.Fogginess = atmosphere == Atmosphere.Fog ? 1 : 0;
        TOD_Sky.Instance.Clouds.Coverage = (float)cloud / (float)Clouds.Overcast;
        TOD_EventManager.ins.isRaining = rain != Rain.None;
    }
}
