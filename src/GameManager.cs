/*
 * Runs one delivery mission scene. Awake applies the weather, reads the mission values or test
 * overrides, builds the road maps and spawns the truck, dolly, start area and parking target, then
 * wires the camera and crash events. Start pushes the player's saved control and camera choices
 * into the car settings. StartGps begins the route and the delivery timer. ReachDestination pauses
 * play until SelectParkType or AutoPark resumes it, and GameSuccess turns crashes, traffic
 * penalties, the parking bonus and leftover time into the payout, which needs the timer that
 * StartGps creates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using DoozyUI;
using Newtonsoft.Json.Linq;
using Facebook;
using Facebook.Unity;
using xLib;
using xLib.Asset;
using Utility;

public class GameManager : Singleton<GameManager>
{
    [Header("Game Settings")]
    public RCC_Settings.ControllerType controllerType = RCC_Settings.ControllerType.Mobile;

    public bool liveTuneEnabled = true;
    
    [Header("Prices")]
    public ObscuredInt fuelPriceStation = 500;

    public ObscuredInt fuelPriceRoad = 1500;

    public ObscuredInt foodPrice = 50;

    public ObscuredInt sleepPrice = 100;

    public ObscuredInt tollPrice = 50;

    public ObscuredInt policePrice = 500;

    /// <summary>
    /// Parking bonus picked by SelectParkType: front gives this value and back gives backParkExtra.
    /// </summary>
    public ObscuredInt frontParkExtra = 1000;

    public ObscuredInt backParkExtra = 2500;

    /// <summary>
    /// Charged once per counted crash in GameSuccess, so 2 crashes cost 200 at the default.
    /// </summary>
    public ObscuredInt wageCutByDamage = 100;

    /// <summary>
    /// Charged once per traffic penalty in GameSuccess and shown at once by OnTrafficPenalty.
    /// </summary>
    public ObscuredInt trafficPenaltyPrice = 50;

    [Header("Fuel/Sleep/Eat Settings")]
    public float fuelDecreaseTime = 15f;
    public float eatDecreaseTime = 5f;
    public float eatDecreaseAmount = .9f;
    public float sleepDecreaseTime = 5f;
    public float sleepDecreaseAmount = .6f;

    public GameObject startAreaPrefab;
    public GameObject parkAreaPrefab;
    private GameObject startArea;
    private MapPoint mapPointStart;
    private MapPoint mapPointEnd;

    /// <summary>
    /// Editor test overrides: any id left at -1 means Awake uses the mission's own value.
    /// TestModeDevice resets them on Android and iOS while disableOnDevice is set.
    /// </summary>
    [System.Serializable]
    public class TestMode
    {
        public bool safeMode, speedMode, sampleTruck;
        public GameObject sampleTruckPrefab;
        public Transform carSpawnPoint;
        public bool disableStartSettings, dolyAutoSpawn; 
        public bool disableOnDevice = true, spawnPlayer = true;
        public int testMission = -1, testTruckId = -1, testTruckWheelId = -1, testDolyId = -1;
        public int testRoadId = -1, testStartMapId = -1, testEndMapId = -1, testMapIdEnter = -1, testMapIdExit = -1;
    }
    
    [Header("Test")]
    public TestMode testMode;

    [Header("Refferences")]
    public RCC_Settings RCCSettingsAsset;
    public bl_CameraOrbit orbitCamera;
    public GameObject touchArea;
    public RCC_UIDashboardButton headlightBtn;
    public GameObject safeModeObjects, weatherEffects;
    private DBM0 dbDoly;
    private DBM0 dbJobs;
    private ParkArea destination;
    /// <summary>
    /// These are counted during the drive and read in GameSuccess. parkExtra stays 0 unless
    /// SelectParkType runs, so AutoPark without a choice adds no bonus.
    /// </summary>
    private int crashed, trafficPenalty, parkExtra;
    private Utility.Timer timer;

    [HideInInspector]
    public float damage;
    [HideInInspector]
    public RCC_Camera carCamera; 
    [HideInInspector]
    public GameObject carObject;
    [HideInInspector]
    public RCC_CarControllerV3 carController;
    [HideInInspector]
    public EffectsBody effectsBody;
    [HideInInspector]
    public Player.Truck selectedTruck;
    [HideInInspector]
    public AssetBody assetBody;
    /// <summary>
    /// The original engine values are kept here while speed mode is on, so they can be put back.
    /// </summary>
    private bool speedMode = false;
    private float dTorque, dMaxSpeed;
    
    public override void Awake()
    {
        base.Awake();

        MnAnalytics.ins.LogScreen("Game - " + MissionManager.ins.workName);

        // This must run before any testMode field is read, so phone builds ignore the editor
        // overrides.
        TestModeDevice();

        SetWeather();
        
        // With spawnPlayer off, the car already in the scene is used and the mission setup is
        // skipped.
        if (testMode.spawnPlayer)
        {
            if (!testMode.disableStartSettings)
            {
                if (CurvedWorldAutoValue.ins != null)
                    CurvedWorldAutoValue.ins.Disable();
                
                if (TrafficSpawner.ins != null)
                    TrafficSpawner.ins.active = false;

                if (RoadManager.ins != null)
                    RoadManager.ins.active = false;
            }
            
            dbDoly = DBAsset.ins.GetDolys();
            dbJobs = DBAsset.ins.GetJobs();
            selectedTruck = Player.GetTruck(Player.GetSelectedTruck());
            
            #region Safe/Test Mode
            // Safe mode only spawns the truck at the world origin, without maps, dolly, start area
            // or destination.
            if (testMode.safeMode)
            {
                safeModeObjects.SetActive(true);

                int truckId = testMode.testTruckId == -1 ? Player.GetSelectedTruck() : testMode.testTruckId;
                assetBody = RM.GetCar(truckId);
                GameObject truckPrefab = assetBody.gameObject;
                carObject = Instantiate(testMode.sampleTruck ? testMode.sampleTruckPrefab : truckPrefab, new Vector3(0, 0, 0), Quaternion.identity);
                carController = carObject.GetComponent<RCC_CarControllerV3>();
            }
            else
            {
                #region Test Mode
                if (testMode.testMission != -1) //Change Mission if test mission is active
                {
                    AssetMission m = (AssetMission)dbJobs.GetByID(testMode.testMission);
                    MissionManager.ins.SetMission(m);
                }
                #endregion
                #region RoadManager Settings
                // Each id takes the test override unless it is -1; e.g. testRoadId 3 forces road 3
                // while the other ids still come from MissionManager.
                int startMapId = testMode.testStartMapId == -1 ? MissionManager.ins.startMapId : testMode.testStartMapId, 
                endMapId = testMode.testEndMapId == -1 ? MissionManager.ins.endMapId : testMode.testEndMapId, 
                mapIdEnter = testMode.testMapIdEnter == -1 ? MissionManager.ins.mapIdEnter : testMode.testMapIdEnter, 
                mapIdExit = testMode.testMapIdExit == -1 ? MissionManager.ins.mapIdExit : testMode.testMapIdExit,
                roadId = testMode.testRoadId == -1 ? MissionManager.ins.roadID : testMode.testRoadId,
                dolyId = testMode.testDolyId == -1 ? MissionManager.ins.dolyID : testMode.testDolyId;
                
                // SetMap has to run before startMap and endMap are read below.
                RoadManager.ins.SetMap(roadId, startMapId, endMapId);
                mapPointStart = RoadManager.ins.startMap.GetMapPoint(mapIdEnter);
                if (mapPointStart.dynamicObjects != null)
                    mapPointStart.EnableDynamicObjects();
                mapPointEnd = RoadManager.ins.endMap.GetMapPoint(mapIdExit);
                if (mapPointEnd.dynamicObjects != null)
                    mapPointEnd.EnableDynamicObjects();
                #endregion
                #region Player Settings
                int truckId = testMode.testTruckId == -1 ? Player.GetSelectedTruck() : testMode.testTruckId;
                assetBody = RM.GetCar(truckId);
                GameObject truckPrefab = assetBody.gameObject;
                // A test spawn point moves only the truck; the dolly still spawns at the map's
                // dolly point.
                if (testMode.carSpawnPoint != null)
                    carObject = Instantiate(truckPrefab, testMode.carSpawnPoint.position, testMode.carSpawnPoint.rotation);
                else
                    carObject = Instantiate(truckPrefab, mapPointStart.startPoint.position, mapPointStart.startPoint.rotation);

                carController = carObject.GetComponent<RCC_CarControllerV3>();
                GameObject dollyPrefab = dbDoly.GetByID(dolyId).gameObject;
                GameObject dolyObject = Instantiate(dollyPrefab, mapPointStart.dolyPoint.position, mapPointStart.dolyPoint.rotation);
                // The pivot is placed at the dolly's first child and the dolly is hung under it,
                // keeping its world pose. Zeroing the pivot's local position then shifts both, so
                // that child lands on dolyPoint and the spawn rotation is kept.
                GameObject dollyPivot = new GameObject("DolyPivot");
                dollyPivot.transform.position = dolyObject.transform.GetChild(0).position;
                dollyPivot.transform.parent = mapPointStart.dolyPoint;
                dolyObject.transform.parent = dollyPivot.transform;
                dollyPivot.transform.localPosition = new Vector3(0, 0, 0);

                startArea = Instantiate(startAreaPrefab, mapPointStart.dolyPoint.position, mapPointStart.dolyPoint.rotation, RoadManager.ins.transform);
                destination = Instantiate(parkAreaPrefab).GetComponent<ParkArea>();
                // Front stays the parking type until SelectParkType changes it.
                destination.parkType = ParkArea.ParkType.Front;
                destination.transform.SetParent(mapPointEnd.destination);
                // Reset(false) snaps the target onto mapPointEnd.destination's position and
                // rotation but keeps the prefab's scale.
                destination.transform.Reset(false);
                #endregion
                // Triggers and starting cars are set only after the maps and the truck exist.
                RoadManager.ins.SetMapEnterExitTrigers();
                RoadManager.ins.startMap.SetStartCars();
            }
            #endregion
        }
        else
        {
            UIGame.ins.enabled = false;
            RoadManager.ins.active = false;
            carController = FindObjectOfType<RCC_CarControllerV3>();
            carObject = carController.gameObject;
        }

        // Every branch above has set carObject by this point.
        effectsBody = carObject.GetComponent<EffectsBody>();

        carCamera = FindObjectOfType<RCC_Camera>();
        // The listeners read effectsBody only when the camera fires, after it has been assigned
        // just above.
        carCamera.OnEnableFPS.AddListener(()=> { effectsBody.SetFpsCamera(true); });
        carCamera.OnDisableFPS.AddListener(()=> { effectsBody.SetFpsCamera(false); });

        // The test dolly is spawned only when the truck doesn't spawn one by itself.
        if (testMode.dolyAutoSpawn && !effectsBody.dollyAutoSpawn)
            effectsBody.DollySpawn(testMode.testDolyId);

        if (testMode.speedMode)
            SpeedMode();
        
        // Each crash event from the controller increments crashed through OnCrash.
        carController.onCrash += OnCrash;
    }

    void Start()
    {
        RCC_SetControls();
        // The coroutine is started by name, so StopCoroutine with the same string can stop it.
        StartCoroutine("RCC_SetCamera");
    }

    private void SetWeather()
    {
        // The ambient day colour is replaced only when the mission asks for it, but the weather
        // call runs in every case.
        if (MissionManager.ins.setGradient)
            TOD_Sky.Instance.Day.AmbientColor = MissionManager.ins.dayGradient;

        TOD_WeatherManager.ins.SetWeather(MissionManager.ins.atmosphere, MissionManager.ins.cloud, MissionManager.ins.rain, MissionManager.ins.randomChange);
    }

    private void TestModeDevice()
    {
        // On Android or iOS with disableOnDevice set, every override goes back to neutral: mobile
        // controls, player spawned, ids -1 and no spawn point.
        if (testMode.disableOnDevice == true && (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
        {
            controllerType = RCC_Settings.ControllerType.Mobile;
            
            testMode.spawnPlayer = true;
            testMode.safeMode = false;
            testMode.sampleTruck = false;
            testMode.speedMode = false;
            testMode.testMission = -1;
            testMode.testTruckId = -1;
            testMode.testTruckWheelId = -1;
            testMode.dolyAutoSpawn = false;
            testMode.testDolyId = -1;
            testMode.testRoadId = -1;
            testMode.testStartMapId = -1;
            testMode.testEndMapId = -1;
            testMode.testMapIdEnter = -1;
            testMode.testMapIdExit = -1;
            testMode.disableStartSettings = false;
            testMode.carSpawnPoint = null;
        }
    }

    /// <summary>
    /// Writes go into the shared settings asset. 0 turns off both tilt and wheel steering, 1 and 2
    /// turn one of them on and the other off, and other values leave the asset as it is.
    /// </summary>
    void RCC_SetControls()
    {
        RCCSettingsAsset.controllerType = controllerType;

        if (Player.Instance.SelectedControl == 0)
        {
            RCCSettingsAsset.useAccelerometerForSteering = false;
            RCCSettingsAsset.useSteeringWheelForSteering = false;
        }
        else if (Player.Instance.SelectedControl == 1)
        {
            RCCSettingsAsset.useAccelerometerForSteering = true;
            RCCSettingsAsset.useSteeringWheelForSteering = false;
        }
        else if (Player.Instance.SelectedControl == 2)
        {
            RCCSettingsAsset.useAccelerometerForSteering = false;
            RCCSettingsAsset.useSteeringWheelForSteering = true;
        }
    }

    IEnumerator RCC_SetCamera()
    {
        // The mode changes 0.1 s after Start. Values 1, 2 and 3 pick FPS, TOP and FRONT, and any
        // other value leaves the current mode.
        yield return new WaitForSeconds(.1f);

        if (Player.Instance.SelectedCamera == 1)
        {
            carCamera.ChangeCamera(RCC_Camera.CameraMode.FPS);
        }
        else if (Player.Instance.SelectedCamera == 2)
        {
            carCamera.ChangeCamera(RCC_Camera.CameraMode.TOP);
        }
        else if (Player.Instance.SelectedCamera == 3)
        {
            carCamera.ChangeCamera(RCC_Camera.CameraMode.FRONT);
        }
    }

    public void StartGps()
    {
        // The map points, start area and destination are built only when the player spawns, so
        // nothing starts otherwise.
        if (!testMode.spawnPlayer) return;

        // The start map and start road pass false, and the end road and end map pass true.
        StartCoroutine(RoadManager.ins.startMap.SetWaypoints(mapPointStart, false));
        StartCoroutine(RoadManager.ins.startRoad.SetWaypoints(false, .5f));
        StartCoroutine(RoadManager.ins.endRoad.SetWaypoints(true, .5f));
        StartCoroutine(RoadManager.ins.endMap.SetWaypoints(mapPointEnd, true, 1));
        // Every pooled road gets waypoints, then the roads past the exit have theirs turned off;
        // this order decides which roads keep guidance.
        foreach (Transform pooledObject in RoadManager.ins.pool)
            pooledObject.GetComponent<Road>().SetWaypoints();
        foreach (Road road in RoadManager.ins.RoadsAfterExit)
            road.WaypointsOff();

        MiniMap.ins.StartGps(3);
        startArea.SetActive(false);
        UIGame.ins.MissionStart();
        // A new Timer component is added on each call and counts down the delivery time into the
        // remaining-time label. GameSuccess reads it later.
        timer = gameObject.AddComponent<Timer>();
        timer.StartTimer(MissionManager.ins.deliveryTime, UIGame.ins.txtRemainingTime, false, string.Empty);
    }

    public void ReachDestination()
    {
        AudioManager.ins.Play("click");
        // Stopping here fixes the leftover time paid out later. PauseToggle is toggled back by
        // SelectParkType or AutoPark.
        timer.StopTimer(true);
        UIGame.ins.PauseToggle();
        UIManager.ShowUiElement("Delivery", "GamePlay");
    }
    
    private void SelectFrontPark()
    {
        SelectParkType(true);
    }

    public void SelectParkType(bool front)
    {
        if (front)
        {
            destination.SetParkType(ParkArea.ParkType.Front);
            // GameSuccess adds parkExtra to the profit; at the defaults front gives 1000 and back
            // gives 2500.
            parkExtra = frontParkExtra;
        }
        else
        {
            destination.SetParkType(ParkArea.ParkType.Back);
            parkExtra = backParkExtra;
        }
        UIGame.ins.PauseToggle();
        UIManager.HideUiElement("Delivery", "GamePlay");
    }

    public void AutoPark()
    {
        UIGame.ins.PauseToggle();
        UIManager.HideUiElement("Delivery", "GamePlay");
        // Skips manual parking and pays out at once.
        GameSuccess();
    }

    public void GameSuccess()
    {
        // timer stays null until StartGps runs, and then no payout is made.
        if (timer != null)
        {
            // The timer is stopped only if it is still running, since ReachDestination may have
            // stopped it already.
            if (timer.GetStatus())
            {
                timer.StopTimer(true);
            }

            // The penalties come out negative: 2 crashes and 3 traffic penalties at 100 and 50
            // give -200 + -150 = -350.
            int damageCut = -crashed * wageCutByDamage + -trafficPenalty * trafficPenaltyPrice;
            // Traffic penalties are folded into crashed only after the cut is computed, so the
            // success screen shows the combined count, 5 in the example.
            crashed += trafficPenalty;
            // The remaining time is divided by 1000 and paid one unit per result, so 90000 becomes
            // 90.
            int remainingTime = Number.ToInt(timer.GetRemainingTime() / 1000);
            // A charge of 1000, front bonus 1000, cut -350 and 90 left give 1740. A large cut can
            // push the sum negative, so it is floored at 0.
            int profit = MissionManager.ins.deliveryCharge + parkExtra + damageCut + remainingTime;
            if (profit < 0)
                profit = 0;

            string remainingTimeText = timer.GetRemainingTimeToString();
            Player.UpdateTruck(selectedTruck);
            Player.AddMoney(profit);
            Player.SetGameSuccess(Number.ToInt(MiniMap.ins.GetTotalDistance()));
            // The score reported is the player's total money after this payout.
            SocialHelper.ins.ReportScore(Player.Instance.Money);
            UIGame.ins.DisableCar();
            carController.KillEngine();
            AudioManager.ins.PlayBackgroundMusic();
            UIGame.ins.ShowSuccess(MissionManager.ins.deliveryCharge, parkExtra, damageCut, remainingTime, profit, crashed, remainingTimeText);
        }
        else
        {
            Debug.Log("Yuk alinmadi!!!");
        }
    }
    
    public void OrbitCamera(bool active)
    {
        // Turning on targets the truck and shows the touch area. Turning off clears the target and
        // also zeroes the orbit camera's local position and angles.
        if (active) 
        {
            orbitCamera.Target = carController.transform;
            orbitCamera.enabled = true;
            touchArea.SetActive(active);
        }
        else 
        {
            orbitCamera.Target = null;
            orbitCamera.enabled = active;
            touchArea.SetActive(active);
            orbitCamera.transform.localPosition = new Vector3(0,0,0);
            orbitCamera.transform.localEulerAngles = new Vector3(0,0,0);
        }
    }

    public bool SpeedMode()
    {
        // Torque and top speed are saved only when leaving normal mode, so turning off restores
        // the values from before the boost.
        if (!speedMode)
        {
            dTorque = carController.engineTorque;
            dMaxSpeed = carController.maxspeed;
        }
        speedMode = !speedMode;
        if (speedMode)
        {
            // A truck at 3000 torque and 120 max speed runs at 25000 and 300 here, and the next
            // call puts back 3000 and 120. The new state is returned.
            carController.engineTorque = 25000;
            carController.maxspeed = 300;
        }
        else
        {
            carController.engineTorque = dTorque;
            carController.maxspeed = dMaxSpeed;
        }

        return speedMode;
    }

    public void OnCrash()
    {
        // Each crash is shown in the UI and adds one wage cut to the payout.
        UIGame.ins.OnCrash(.05f);
        crashed++;
    }

    public void OnTrafficPenalty()
    {
        UIGame.ins.ShowPrice(trafficPenaltyPrice);
        trafficPenalty++;
    }

    public void DisableVehicleLights()
    {
        carController.lowBeamHeadLightsOn = false;
        carController.highBeamHeadLightsOn = false;
        // The button is refreshed after both beams are cleared on the controller.
        headlightBtn.Check();
    }
}
