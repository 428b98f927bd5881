// Stand-in for the Time of Day sky (TOD_Sky): a sky renderer that keeps the values the game sets
// (ambient gradient, clock, cloud coverage, fogginess); nothing is drawn.
using System;
using UnityEngine;

public class TOD_Sky : MonoBehaviour
{
    public static TOD_Sky Instance { get { return FindObjectOfType<TOD_Sky>(); } }

    public TOD_DayParameters Day = new TOD_DayParameters();
    public TOD_CycleParameters Cycle = new TOD_CycleParameters();
    public TOD_CloudParameters Clouds = new TOD_CloudParameters();
    public TOD_AtmosphereParameters Atmosphere = new TOD_AtmosphereParameters();
}

[Serializable] public class TOD_DayParameters { public Gradient AmbientColor; }
[Serializable] public class TOD_CycleParameters { public DateTime DateTime = new DateTime(2000, 1, 1, 12, 0, 0); }
[Serializable] public class TOD_CloudParameters { public float Coverage; }
[Serializable] public class TOD_AtmosphereParameters { public float Fogginess; }
