/*
 * Plays whole delivery trips in a built scene. The tests cover setup placement, test-mode
 * overrides, control and camera choices, the GPS clock, arrival and parking, payment, crash
 * damage, traffic penalties, the orbit camera, speed mode and lights. Each test builds the scene
 * through Trip, optionally changing it first, and moves simulated time forward in 0.1 s steps
 * through Run. The expected figures follow from the scene values noted above the class.
 */
using System.Linq;
using DoozyUI;
using UnityEngine;
using Xunit;
using static RCC_Camera.CameraMode;

// Scene: charge 3000, 120 s, route 480 m.
public class TripTests : SceneTest
{
    TripScene s;
    GameManager gm => s.gm;
    UIGame ui => s.ui;
    static Player p => Player.Instance;
    /// <summary>
    /// Counts the interstitial ads shown so far by the advert helper.
    /// </summary>
    static int ads => xLib.Singleton<xLib.libAdvert.HelperAdvert>.ins.interstitials;
    static void Run(float t) => Host.Run(t, .1f);
    /// <summary>
    /// Sends the collision message straight to the car, just as a crash would.
    /// </summary>
    void Crash() => s.car.SendMessage("OnCollisionEnter", new Collision());
    /// <summary>
    /// Returns null when no transform has the name, and throws if two or more do.
    /// </summary>
    static Transform Find(string n) => Object.FindObjectsOfType<Transform>().SingleOrDefault(t => t.name == n);
    /// <summary>
    /// Two positions count as equal when they are within 0.01 of each other.
    /// </summary>
    static void Near(Vector3 v, Transform t) => Assert.True(Vector3.Distance(v, t.position) < .01f);

    void Trip(System.Action<TripScene> setup = null)
    {
        // The setup callback is applied before the scene starts, so its changes reach start-up.
        // The 0.2 s run then lets start-up finish.
        s = TripScene.Build(setup);
        Run(.2f);
    }

    void Gps()
    {
        gm.StartGps();
        Run(3.5f);
    }

    [Fact]
    public void SetupLaysRouteTruckTrailerAndParkArea()
    {
        Trip();
        ParkArea park = Object.FindObjectOfType<ParkArea>();
        Assert.Equal(("Game - Steel to the port", true, ParkArea.ParkType.Front), (MnAnalytics.ins.screens.Single(), TOD_EventManager.ins.isRaining, park.parkType));
        // None of the world bend, traffic spawning or road streaming runs after this setup.
        Assert.False(CurvedWorldAutoValue.ins.bend || TrafficSpawner.ins.active || RoadManager.ins.active);
        Near(new Vector3(0, 0, 490), park.transform);
        Near(new Vector3(3, 0, 10), s.car.transform);
        Near(new Vector3(3, 0, 0), Find("Trailer(Clone)").GetChild(0));
        Near(new Vector3(3, 0, 0), Find("StartArea(Clone)"));
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, false, true)]
    [InlineData(RuntimePlatform.IPhonePlayer, true, false)]
    public void TestOverridesHoldUnlessAPhoneDropsThem(RuntimePlatform os, bool disable, bool kept)
    {
        Trip(t =>
        {
            Host.platform = os;
            t.job.deliveryCharge = 4000;
            t.gm.testMode = new GameManager.TestMode { disableOnDevice = disable, testMission = 1, carSpawnPoint = new GameObject().transform };
        });
        // On Android the overrides hold: the charge is 4000 and the car sits at the new spawn
        // point at the origin. On iPhone with disableOnDevice set, the overrides are dropped and
        // the charge stays at 3000.
        Assert.Equal((kept ? 4000 : 3000, kept), (MissionManager.ins.deliveryCharge, s.car.transform.position == Vector3.zero));
    }

    [Fact]
    public void SafeModeSpawnsTheSampleTruckAtTheOrigin()
    {
        Trip(t =>
        {
            GameObject sample = new GameObject("Sample");
            sample.SetActive(false);
            sample.AddComponent<RCC_CarControllerV3>();
            t.gm.testMode = new GameManager.TestMode { safeMode = true, sampleTruck = true, sampleTruckPrefab = sample };
        });
        Assert.Equal(("Sample(Clone)", true, true), (gm.carObject.name, s.car.transform.position == Vector3.zero, gm.safeModeObjects.activeSelf));
    }

    [Fact]
    public void WithoutSpawnPlayerTheScenesCarIsUsed()
    {
        Trip(t => { new GameObject("SceneCar").AddComponent<RCC_CarControllerV3>(); t.gm.testMode.spawnPlayer = false; });
        // With spawnPlayer off, the car already in the scene is used and the game UI and road
        // manager stay off. StartGps then leaves the clock text empty.
        Assert.Equal(("SceneCar", false, false), (gm.carObject.name, ui.enabled, RoadManager.ins.active));
        gm.StartGps();
        Assert.Equal("", ui.txtRemainingTime.text);
    }

    [Theory]
    [InlineData(0, 0, true, false, false, TPS)]
    [InlineData(1, 1, true, true, false, FPS)]
    [InlineData(2, 2, true, false, true, TOP)]
    [InlineData(3, 3, true, true, true, FRONT)]
    public void ControlsAndCameraFollowThePlayer(int control, int camera, bool preset, bool tilt, bool wheel, RCC_Camera.CameraMode mode)
    {
        p.SelectedControl = control;
        p.SelectedCamera = camera;
        // The preset is true in every case, yet the control index alone sets steering: 0 gives
        // neither, 1 tilt, 2 wheel and 3 both. Camera indexes 0 to 3 map to TPS, FPS, TOP and
        // FRONT.
        Trip(t => t.gm.RCCSettingsAsset.useAccelerometerForSteering = t.gm.RCCSettingsAsset.useSteeringWheelForSteering = preset);
        RCC_Settings r = gm.RCCSettingsAsset;
        Assert.Equal((RCC_Settings.ControllerType.Mobile, tilt, wheel, mode), (r.controllerType, r.useAccelerometerForSteering, r.useSteeringWheelForSteering, gm.carCamera.cameraMode));
    }

    [Fact]
    public void StartGpsLaysRouteAndRunsTheClock()
    {
        Trip();
        gm.StartGps();
        // The 120 s limit shows as 02:00.
        Assert.Equal(("02:00", true), (ui.txtRemainingTime.text, ui.remainingTime.activeSelf));
        Assert.Null(Find("StartArea(Clone)"));
        Run(10.5f);
        Assert.Equal(16, MiniMap.ins.route.Count);
        Assert.Null(s.roads.RoadsAfterExit[0].path);
        // Traced: 120 − 10.5 = 109.5 s shows as 01:49, so the fraction is dropped. The clock
        // object is hidden by then.
        Assert.Equal(("01:49", false), (ui.txtRemainingTime.text, ui.remainingTime.activeSelf));
    }

    [Theory]
    [InlineData(true, "+1000")]
    [InlineData(false, "+2500")]
    [InlineData(null, "")]
    public void ArrivalStopsTheClockAndParkingEndsTheTrip(bool? front, string extra)
    {
        Trip();
        Gps();
        ParkArea park = Object.FindObjectOfType<ParkArea>();
        s.car.transform.position = park.transform.position;
        park.SendMessage("OnTriggerEnter", s.car.GetComponent<Collider>());
        Run(.5f);
        string left = ui.txtRemainingTime.text;
        // Arrival nearly freezes time. The remaining time shown at that moment is kept in left.
        Assert.Equal(.0001f, Time.timeScale);
        // Auto-park gives no extra pay. Driving into the front spot gives +1000 and the back spot
        // +2500.
        if (front == null) gm.AutoPark();
        else
        {
            gm.SelectParkType(front.Value);
            s.DriveTo((front.Value ? park.frontSpot : park.backSpot).position, 3);
        }
        Run(9);
        // The delivery time line shows the time that was left at arrival.
        Assert.Equal((extra, left), (ui.txtParkExtra.text, ui.txtDeliveryTimeString.text));
    }

    [Fact]
    public void GameSuccessPaysRecordsAndTallies()
    {
        Trip();
        Gps();
        Crash();
        Crash();
        gm.selectedTruck.fuel = .4f;
        gm.GameSuccess();
        // Traced: 3000 charge − 200 for two crashes + 116 time bonus = 2916. The fuel of .4 is
        // saved, 480 is recorded as the delivery, the engine stops and music plays.
        Assert.Equal((2916, .4f, 480, 2916L, false, true), (p.Money, p.Trucks[0].fuel, p.Deliveries.Single(), SocialHelper.ins.lastScore, s.car.engineRunning, s.audio.music.isPlaying));
        Run(8);
        // The tally texts are checked only after 8 s have passed.
        Assert.Equal(("+3000", "-200", "+116", "+2916", "2"), (ui.txtDelivery.text, ui.txtDamage.text, ui.txtDeliveryTime.text, ui.txtTotal.text, ui.txtCrashCount.text));
        Assert.Equal((true, 1), (ui.buttonsSuccess.activeSelf, ads));
    }

    [Fact]
    public void CrashesDamageAndEndTheGameOnce()
    {
        Trip();
        Crash();
        Run(3);
        Crash();
        Run(3.5f);
        // The damage bar is still up 3.5 s after the second crash and gone 1 s later.
        Assert.Equal(.1f, gm.damage, 3);
        Assert.True(ui.damageBar.gameObject.activeSelf);
        Run(1);
        Assert.False(ui.damageBar.gameObject.activeSelf);
        // Twenty more crashes end the game. One game-over screen and one ad follow, and the
        // game-over buttons appear between 1.4 and 1.6 s.
        for (int i = 0; i < 20; i++) Crash();
        Run(1.4f);
        Assert.Equal((true, 1, false), (UIManager.shown.Contains("GamePlay/GameOver"), ads, ui.buttonsGameOver.activeSelf));
        Run(.2f);
        Assert.True(ui.buttonsGameOver.activeSelf);
    }

    [Theory]
    [InlineData(1000, 2113)]
    [InlineData(5000, 0)]
    public void PenaltyIsShownAndCutFromThePayOnceNeverBelowZero(int price, int pay)
    {
        Trip(t => t.gm.trafficPenaltyPrice = price);
        // A success before the GPS starts records no delivery.
        gm.GameSuccess();
        Assert.Empty(p.Deliveries);
        Gps();
        gm.OnTrafficPenalty();
        Run(2.9f);
        // The penalty is shown as a money line for about 3 s, and money is still 0 during that
        // time.
        Assert.Equal((0, "-" + price, true), (p.Money, ui.txtMoney.text, ui.moneyObject.activeSelf));
        Run(.2f);
        Assert.False(ui.moneyObject.activeSelf);
        gm.GameSuccess();
        Run(4);
        // Traced for 1000: 3000 − 1000 + 113 time bonus = 2113. For 5000 the pay stops at 0. The
        // damage line shows the penalty and the crash count is 1.
        Assert.Equal((pay, "-" + price, "1"), (p.Money, ui.txtDamage.text, ui.txtCrashCount.text));
    }

    [Fact]
    public void OrbitCameraSpeedModeAndLightsSwitch()
    {
        Trip();
        bl_CameraOrbit cam = gm.orbitCamera;
        gm.OrbitCamera(true);
        Run(1);
        Assert.True(cam.enabled && gm.touchArea.activeSelf && cam.Target == s.car.transform);
        gm.OrbitCamera(false);
        Assert.False(cam.enabled || gm.touchArea.activeSelf || cam.Target != null);
        Assert.Equal(Vector3.zero, cam.transform.localPosition);
        // SpeedMode toggles. The first call turns it on with torque 25000 and top speed 300, and
        // the second call restores 2000 and 220.
        Assert.Equal((true, 25000f, 300f), (gm.SpeedMode(), s.car.engineTorque, s.car.maxspeed));
        Assert.Equal((false, 2000f, 220f), (gm.SpeedMode(), s.car.engineTorque, s.car.maxspeed));
        s.car.lowBeamHeadLightsOn = s.car.highBeamHeadLightsOn = true;
        // The button is checked first so the assertion can show DisableVehicleLights clearing it
        // along with both beams.
        gm.headlightBtn.Check();
        gm.DisableVehicleLights();
        Assert.False(s.car.lowBeamHeadLightsOn || s.car.highBeamHeadLightsOn || gm.headlightBtn.isOn);
    }
}
