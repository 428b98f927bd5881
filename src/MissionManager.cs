/*
 * Holds the delivery being played as plain fields that SetMission copies from an AssetMission job,
 * so other code reads one place, MissionManager.ins, as EffectsBody does for dolyID.
 */
using UnityEngine;

/// <summary>
/// The delivery being played. deliveryTime is in seconds.
/// </summary>
public class MissionManager : Singleton<MissionManager>
{
    public string workName;
    /// <summary>
    /// When the truck hitches its trailer, dolyID is looked up among DBAsset's dolys.
    /// </summary>
    public int startMapId, endMapId, mapIdEnter, mapIdExit, roadID, dolyID;
    public float deliveryTime;
    public int deliveryCharge;
    public bool setGradient;
    public Gradient dayGradient;
    public TOD_WeatherManager.Atmosphere atmosphere;
    public TOD_WeatherManager.Clouds cloud;
    public TOD_WeatherManager.Rain rain;
    public bool randomChange;

    /// <summary>
    /// Copies each field at the time of the call, so later edits to the job are not seen here.
    /// Gradient is a class, so dayGradient refers to the job's own object.
    /// </summary>
    public void SetMission(AssetMission mission)
    {
        workName = mission.workName;
        startMapId = mission.startMapId;
        endMapId = mission.endMapId;
        mapIdEnter = mission.mapIdEnter;
        mapIdExit = mission.mapIdExit;
        roadID = mission.roadID;
        dolyID = mission.dolyID;
        deliveryTime = mission.deliveryTime;
        deliveryCharge = mission.deliveryCharge;
        setGradient = mission.setGradient;
        dayGradient = mission.dayGradient;
        atmosphere = mission.atmosphere;
        cloud = mission.cloud;
        rain = mission.rain;
        randomChange = mission.randomChange;
    }
}
