using UnityEngine;
using xLib.Asset;

/// <summary>
/// A job of DBAsset's jobs table: the route, trailer, time, pay and weather of one delivery.
/// </summary>
public class AssetMission : AssetBaseM
{
    public string workName;
    public int startMapId, endMapId, mapIdEnter, mapIdExit, roadID, dolyID;
    public float deliveryTime;
    public int deliveryCharge;
    public bool setGradient;
    public Gradient dayGradient;
    public TOD_WeatherManager.Atmosphere atmosphere;
    public TOD_WeatherManager.Clouds cloud;
    public TOD_WeatherManager.Rain rain;
    public bool randomChange;
}
