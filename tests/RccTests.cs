/*
 * Tests three vehicle helpers. A camera config measures a car from its child renderers and hands a
 * distance and height to the camera. A wheels asset is looked up in resources through its Instance
 * getter. A factory builds audio sources under a single holder object and adds high-pass filters
 * to them.
 */
using UnityEngine;
using Xunit;

public class RccTests : SceneTest
{
    /// <summary>
    /// The car is built inactive and turned 45 degrees, and the parts are parented before it is
    /// activated, so the config can measure them when it wakes.
    /// </summary>
    static RCC_CameraConfig Config(params Renderer[] parts)
    {
        GameObject car = new GameObject("car");
        car.SetActive(false);
        car.transform.rotation = Quaternion.Euler(0, 45, 0);
        foreach (Renderer r in parts)
            r.transform.SetParent(car.transform);
        RCC_CameraConfig config = car.AddComponent<RCC_CameraConfig>();
        car.SetActive(true);
        return config;
    }

    /// <summary>
    /// Each part is size wide and deep and 1 unit tall, centred on the given point.
    /// </summary>
    static Renderer Part<T>(Vector3 center, float size) where T : Renderer
    {
        T r = new GameObject("part").AddComponent<T>();
        r.bounds = new Bounds(center, new Vector3(size, 1, size));
        return r;
    }

    [Fact]
    public void CameraConfigMeasuresTheCarAndSetsTheCamera()
    {
        RCC_CameraConfig config = Config(Part<MeshRenderer>(Vector3.zero, 8), Part<MeshRenderer>(new Vector3(0, 0, 5), 1),
            Part<TrailRenderer>(Vector3.zero, 99), Part<ParticleSystemRenderer>(Vector3.zero, 99));
        // The trail and particle parts are 99 units wide, and the asserted 5.7 treats them as left
        // out of the measure.
        Assert.Equal(5.7f, config.distance, 4);
        // Measuring must leave the car's 45 degree turn in place.
        Assert.True(config.transform.eulerAngles == new Vector3(0, 45, 0));
        RCC_Camera camera = new GameObject("camera").AddComponent<RCC_Camera>();
        config.SetCameraSettings();
        Assert.Equal(config.distance, camera.TPSDistance);
        Assert.Equal(2.375f, camera.TPSHeight, 4);
        // A single 1-unit mesh gives a height of 1.
        Assert.Equal(1f, Config(Part<MeshRenderer>(Vector3.zero, 1)).height);
    }

    [Fact]
    public void ChangableWheelsLoadFromResources()
    {
        // With the cached instance cleared and nothing registered, the getter finds nothing and
        // returns null. The cache is cleared again at the end so later tests start clean.
        RCC_ChangableWheels.instance = null;
        Assert.Null(RCC_ChangableWheels.Instance);
        RCC_ChangableWheels wheels = ScriptableObject.CreateInstance<RCC_ChangableWheels>();
        Host.Register("RCCAssets/RCC_ChangableWheels", wheels);
        Assert.Same(wheels, RCC_ChangableWheels.Instance);
        RCC_ChangableWheels.instance = null;
    }

    [Fact]
    public void NewAudioSourceBuildsTheSourceUnderOneHolder()
    {
        GameObject car = new GameObject("car");
        car.transform.position = new Vector3(3, 0, 0);
        // The clip is 44100 samples at 44100 Hz, which makes it one second long.
        AudioClip clip = AudioClip.Create("horn", 44100, 1, 44100, false);
        AudioSource engine = RCC_CreateAudioSource.NewAudioSource(car, "engine", 5, 50, 0.7f, clip, true, true, false);
        AudioSource ui = RCC_CreateAudioSource.NewAudioSource(car, "ui", 0, 0, 1, clip, false, false, true);
        AudioSource none = RCC_CreateAudioSource.NewAudioSource(car, "none", 1, 2, 1, null, false, false, true);
        Transform holder = car.transform.Find("All Audio Sources");
        Assert.Same(holder, ui.transform.parent);
        Assert.True(engine.transform.position == car.transform.position);
        Assert.True(engine.isPlaying && !ui.isPlaying);
        Assert.Equal(new[] { 1f, 0f }, new[] { engine.spatialBlend, ui.spatialBlend });
        // At 0.9 s the clipless source is already gone while the one-second ui source remains. By
        // 1.1 s only the engine source is left under the holder.
        Host.Run(0.9f);
        Assert.True(none == null && ui != null);
        Host.Run(0.2f);
        Assert.Equal(1, holder.childCount);
        RCC_CreateAudioSource.NewHighPassFilter(engine, 1200, 3);
        // A null source is accepted without throwing.
        RCC_CreateAudioSource.NewHighPassFilter(null, 1, 1);
        Assert.Equal(1200f, engine.GetComponent<AudioHighPassFilter>().cutoffFrequency);
    }
}
