/*
 * Tests the truck cockpit: Truck builds a turned truck whose EffectsBody, on SetFpsCamera(true),
 * attaches a cockpit built from an inactive prefab, and the tests then work HelperCockpit's glass
 * fade, wipers, emission colours and hands, and EffectsBody's mirrors and dolly trailer. Host.Run
 * and Host.Step advance frames, so timed effects are read at chosen points.
 */
using System;
using UnityEngine;
using xLib.Asset;
using Xunit;

public class CockpitTests : SceneTest
{
    static GameObject Child(GameObject parent, string name, Vector3 local = default(Vector3))
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = local;
        return go;
    }

    static MeshRenderer Mesh(GameObject parent, params string[] materials)
    {
        MeshRenderer mesh = Child(parent, "Mesh").AddComponent<MeshRenderer>();
        // One new material per shader name, so a mesh can carry several materials for the emission
        // test.
        mesh.sharedMaterials = Array.ConvertAll(materials, m => new Material(Shader.Find(m)));
        return mesh;
    }

    /// <summary>A truck at (10, 0, 0) turned 90 degrees, with its cockpit prefab as the host builds it.</summary>
    static EffectsBody Truck()
    {
        GameObject prefab = new GameObject("Cockpit");
        prefab.SetActive(false);
        HelperCockpit h = prefab.AddComponent<HelperCockpit>();
        h.innerCam = Child(prefab, "InnerCam", new Vector3(0, 1, 2)).transform;
        h.weatherEffect = Child(prefab, "Rain");
        h.fadeSpeed = 0.5f;
        h.wiperEffect = prefab.AddComponent<AudioSource>();
        h.wipers = new[] { Child(prefab, "W").transform, Child(prefab, "W").transform, Child(prefab, "W").transform };
        h.glasses = new[] { Mesh(prefab, "Glass").gameObject };
        // hands sits two levels down, under Body, so the hands test needs FindChild to search
        // below direct children.
        Child(Child(prefab, "Body"), "hands");
        h.cockpitEmissions = Array.ConvertAll(new[] { Mesh(prefab, "Dash"), Mesh(prefab, "A", "B") },
            m => new HelperCockpit.EmissionChange { mesh = m, colorNight = Color.red, colorDay = Color.white });

        GameObject truck = new GameObject("Truck");
        // Turned 90 degrees about y, the truck's local +z points along world +x and its local +x
        // along world -z.
        truck.transform.position = new Vector3(10, 0, 0);
        truck.transform.rotation = Quaternion.Euler(0, 90, 0);
        truck.AddComponent<CocpitPrefab>().prefab = prefab;
        EffectsBody e = truck.AddComponent<EffectsBody>();
        e.cockpitCamera = Child(truck, "Camera").AddComponent<Camera>();
        e.mirrors = new[] { Child(truck, "MirrorL"), Child(truck, "MirrorR") };
        // The hitch at local (0, 1, -3) lands at world (7, 1, 0): the turn maps it to (-3, 1, 0),
        // then the truck's (10, 0, 0) is added.
        e.dollyPoint = Child(truck, "Hitch", new Vector3(0, 1, -3)).transform;
        return e;
    }

    static HelperCockpit Cockpit()
    {
        EffectsBody e = Truck();
        e.SetFpsCamera(true);
        return e.cockpitHelper;
    }

    static float Alpha(HelperCockpit h) { return h.glasses[0].GetComponent<Renderer>().material.color.a; }

    [Fact]
    public void FpsViewBringsTheCockpitWithItsCameraAndTurnsMirrors()
    {
        EffectsBody e = Truck();
        e.SetFpsCamera(true);
        HelperCockpit h = e.cockpitHelper;
        Assert.Same(e.transform, h.transform.parent);
        // InnerCam's local (0, 1, 2) turns into (2, 1, 0) and adds to (10, 0, 0), so the cockpit
        // camera is expected at InnerCam's world point (12, 1, 0), facing the truck's forward.
        Assert.Equal(new Vector3(12, 1, 0), e.cockpitCamera.transform.position);
        Assert.True(e.cockpitCamera.transform.rotation * Vector3.forward == new Vector3(1, 0, 0));
        e.SetFpsCamera(false);
        Assert.False(h.gameObject.activeSelf);
        e.SetFpsCamera(true);
        Assert.True(h.gameObject.activeSelf);
        e.SetMirror(1, false);
        Assert.False(e.mirrors[1].activeSelf);
        Assert.True(e.mirrors[0].activeSelf);
    }

    [Fact]
    public void GlassesStartClearAndFadeAtFadeSpeedOnlyWhileTheCockpitIsActive()
    {
        HelperCockpit h = Cockpit();
        Assert.Equal(0, Alpha(h));
        h.GlassEfect(true);
        Assert.True(h.weatherEffect.activeSelf);
        // At fadeSpeed 0.5 per second, one second of rain takes the glass alpha from 0 to about
        // 0.5.
        Host.Run(1);
        Assert.InRange(Alpha(h), 0.48f, 0.52f);
        // Another 1.2 s would reach 1.1, so the fade has to stop at 1; one second of fading back
        // then leaves about 0.5 again.
        Host.Run(1.2f);
        h.GlassEfect(false);
        Assert.False(h.weatherEffect.activeSelf);
        Host.Run(1);
        Assert.InRange(Alpha(h), 0.48f, 0.52f);
        h.GetComponentInParent<EffectsBody>().SetFpsCamera(false);
        // With the cockpit switched off, the rain effect is not turned on.
        h.GlassEfect(true);
        Assert.False(h.weatherEffect.activeSelf);
    }

    [Fact]
    public void WiperControlFollowsTheRainAtOnce()
    {
        HelperCockpit h = Cockpit();
        TOD_EventManager weather = new GameObject("Weather").AddComponent<TOD_EventManager>();
        weather.isRaining = true;
        // WiperControl reads the weather's isRaining and sets rain and glass alpha straight to 1
        // or 0, with no fade.
        h.WiperControl();
        Assert.True(h.weatherEffect.activeSelf);
        Assert.Equal(1, Alpha(h));
        weather.isRaining = false;
        h.WiperControl();
        Assert.Equal(0, Alpha(h));
    }

    [Fact]
    public void TwoWipersSweepNinetyDegreesAndBackUntilStoppedAndRewound()
    {
        HelperCockpit h = Cockpit();
        h.WiperStart();
        h.WiperStart();
        Assert.True(h.wiperEffect.isPlaying);
        // One 0.56 s stroke brings the second wiper to about 90 degrees while the third stays
        // still; the next stroke brings the first back near 0.
        Host.Run(0.56f);
        Assert.InRange(h.wipers[1].localEulerAngles.y, 89, 90.1f);
        Assert.Equal(0, h.wipers[2].localEulerAngles.y);
        Host.Run(0.56f);
        Assert.InRange(h.wipers[0].localEulerAngles.y, 0, 1);
        Host.Run(0.3f);
        // Stopped mid-stroke, the wiper sound ends at once and the wipers are back at 0 within the
        // next second.
        h.WiperStop();
        Assert.False(h.wiperEffect.isPlaying);
        Host.Run(1);
        Assert.Equal(0, h.wipers[0].localEulerAngles.y);
    }

    [Fact]
    public void EmissionTakesNightColoursForAPositiveValueOnEveryMaterial()
    {
        HelperCockpit h = Cockpit();
        // The second mesh has two materials, A and B, so panel[1] shows the colour reaching a
        // material after the first.
        Material[] panel = h.cockpitEmissions[1].mesh.materials;
        h.SetEmission(1);
        Assert.Equal(Color.red, h.cockpitEmissions[0].mesh.material.GetColor("_EmissionColor"));
        Assert.Equal(Color.red, panel[1].GetColor("_EmissionColor"));
        h.SetEmission(0);
        Assert.Equal(Color.white, panel[1].GetColor("_EmissionColor"));
    }

    [Fact]
    public void HandsHideUnlessDriverHandIsOne()
    {
        // With no DriverHand saved the hands stay shown; saving 2 hides them on the next cockpit
        // built.
        Assert.True(Cockpit().gameObject.FindChild("hands").activeSelf);
        PlayerPrefs.SetInt("DriverHand", 2);
        Assert.False(Cockpit().gameObject.FindChild("hands").activeSelf);
    }

    static AssetBaseM Trailer(byte id)
    {
        GameObject t = new GameObject("Trailer");
        // The trailer template is inactive and its first child, Kingpin, sits at local (0, 1, 5);
        // the spawn test expects that child's world point to meet the truck's hitch.
        t.SetActive(false);
        Child(t, "Kingpin", new Vector3(0, 1, 5));
        AssetBaseM asset = t.AddComponent<AssetBaseM>();
        asset.id = id;
        return asset;
    }

    [Fact]
    public void DollySpawnHitchesTheTrailerWithTheIdAskedFor()
    {
        DBAsset db = new GameObject("DB").AddComponent<DBAsset>();
        db.dolys = ScriptableObject.CreateInstance<DBM0>();
        db.dolys.asset = new[] { Trailer(3), Trailer(7) };
        // The mission asks for trailer id 7, which the auto spawn uses, while DollySpawn(3) takes
        // the id passed in.
        new GameObject("Mission").AddComponent<MissionManager>().dolyID = 7;
        EffectsBody e = Truck();
        e.DollySpawn(3);
        Assert.Equal(3, e.dolly.GetComponent<AssetBaseM>().id);
        Assert.Equal(e.dollyPoint.position, e.dolly.transform.GetChild(0).position);
        e.dollyAutoSpawn = true;
        Host.Step();
        Assert.Equal(7, e.dolly.GetComponent<AssetBaseM>().id);
    }
}
