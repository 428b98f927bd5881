// The host's part (Unity's part) for the trip scene: builds what the game's trip scene holds, as its
// scene file would, wakes it, and drives the truck as a player would, delivering the trigger
// messages that Unity's physics would. Tests of the trip build their scene with it.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DoozyUI;
using HardCodeLab.TutorialMaster;
using UnityEngine;
using UnityEngine.UI;
using xLib.Asset;

/// <summary>
/// Each object is created inactive and either registered as a root or parented under one, so
/// nothing wakes until Build switches the roots on. DriveTo takes the place of physics by sending
/// OnTriggerEnter to colliders within 4 units of the truck.
/// </summary>
public class TripScene
{
    public GameManager gm;
    public UIGame ui;
    public AssetMission job;
    public RoadManager roads;
    public AudioManager audio;
    public StartTutorial startTutorial;
    public GameObject truckPrefab;
    /// <summary>
    /// Every object made through Root, in creation order. Build activates them in this order.
    /// </summary>
    readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// Colliders that were already sent OnTriggerEnter and are still within reach. The set is kept
    /// across DriveTo calls so each entry fires only once.
    /// </summary>
    readonly HashSet<Collider> inside = new HashSet<Collider>();

    /// <summary>Builds the scene, lets setup change it as the inspector would, then wakes it.</summary>
    public static TripScene Build(System.Action<TripScene> setup = null)
    {
        Host.Clear();
        // DriveTo requires the shown set to be exactly GamePlay/Game, so entries from earlier
        // scenes are cleared before Create shows it.
        UIManager.shown.Clear();
        TripScene s = new TripScene();
        s.Create();
        // setup runs while everything is still inactive, so its changes are in place before any
        // Awake runs.
        if (setup != null) setup(s);
        foreach (GameObject go in s.roots) go.SetActive(true);
        return s;
    }

    public RCC_CarControllerV3 car { get { return gm.carController; } }

    void Create()
    {
        foreach (System.Type t in new[] { typeof(MnAnalytics), typeof(SocialHelper), typeof(xLib.libAdvert.HelperAdvert), typeof(TOD_Sky),
            typeof(TOD_WeatherManager), typeof(TOD_EventManager), typeof(CurvedWorldAutoValue), typeof(TrafficSpawner), typeof(MiniMap) })
            Root(t.Name).AddComponent(t);
        // roots.Last() is the LoadingScreen root just made, so the overlay is its child.
        Root("LoadingScreen").AddComponent<LoadingScreen>().overlay = Child(roots.Last().transform, "overlay", Vector3.zero).gameObject;
        AvatarManager avatars = Root("AvatarManager").AddComponent<AvatarManager>();
        // There is one sprite for each gender, so AvatarManager.GetAvatar finds avatar 0, the new
        // profile's value, for gender 0 or 1.
        avatars.male = new[] { new Sprite { name = "driver" } };
        avatars.female = new[] { new Sprite { name = "driverF" } };
        audio = Root("AudioManager").AddComponent<AudioManager>();
        // AudioManager.Awake makes one source per entry of sounds, so the array is set here before
        // Build wakes it. audio must be assigned first because Sound parents each asset under it.
        audio.sounds = new[] { "click", "warning", "hungry", "yawn", "fuel", "eat", "cash" }.Select(n => Sound(n)).ToArray();
        audio.backgroundMusic = Sound("music");
        GameObject camera = Root("RCCCamera");
        // Tagged MainCamera so that Camera.main finds it.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<RCC_Camera>().pivot = Child(camera.transform, "pivot", Vector3.zero).gameObject;

        TutorialMasterScript tm = Root("TutorialMaster").AddComponent<TutorialMasterScript>();
        // Tutorial indexes follow this order: Driving is 0 with three frames, Fuel is 1 with two,
        // and Parking is 2 with two. The enter trigger's tutorialIndex 2 therefore names Parking.
        foreach (var t in new[] { ("Driving", 3), ("Fuel", 2), ("Parking", 2) })
            tm.myTutorials.Add(new TutorialMasterScript.tutorialClass { tutorialName = t.Item1, myFrames = Enumerable.Range(0, t.Item2).Select(i => new TutorialMasterScript.frameClass()).ToList() });
        startTutorial = Root("Tutorial").AddComponent<StartTutorial>();
        startTutorial.localizationEnabled = true;
        startTutorial.btnTutorialSkip = Child(startTutorial.transform, "skip", Vector3.zero).gameObject.AddComponent<Button>();
        startTutorial.btnTutorialSkip.gameObject.SetActive(false);

        // The truck (id 0, the new profile's truck), its cockpit and a trailer (id 5).
        truckPrefab = Prefab("Truck");
        // ParkArea's OnTriggerEnter reacts only to a collider tagged Player.
        truckPrefab.tag = "Player";
        // DriveTo takes this collider as self. It is skipped in the scan and passed as the other
        // collider to each trigger.
        truckPrefab.AddComponent<Collider>();
        AssetBody body = truckPrefab.AddComponent<AssetBody>();
        // With 0.1, a full tank empties after ten fuel intervals, against fifty at the default
        // 0.02.
        body.fuelDecreaseAmount = .1f;
        truckPrefab.AddComponent<RCC_CarControllerV3>();
        EffectsBody effects = truckPrefab.AddComponent<EffectsBody>();
        // DollySpawn places the trailer so that its first child, the kingpin at local (0, 1, 5),
        // lands here. Unrotated, with the hitch at (0, 1, -3), the trailer is first put at (0, 1,
        // -3) with its kingpin at (0, 2, 2), then shifted by (0, -1, -5).
        effects.dollyPoint = Child(truckPrefab.transform, "hitch", new Vector3(0, 1, -3));
        effects.mirrors = new[] { Child(truckPrefab.transform, "mirrorL", Vector3.zero).gameObject, Child(truckPrefab.transform, "mirrorR", Vector3.zero).gameObject };
        effects.cockpitCamera = Child(truckPrefab.transform, "cockpitCamera", Vector3.zero).gameObject.AddComponent<Camera>();
        GameObject cockpit = Prefab("Cockpit");
        HelperCockpit helper = cockpit.AddComponent<HelperCockpit>();
        helper.innerCam = Child(cockpit.transform, "innerCam", new Vector3(-.5f, 2, 1));
        helper.weatherEffect = Child(cockpit.transform, "rain", Vector3.zero).gameObject;
        helper.wiperEffect = cockpit.AddComponent<AudioSource>();
        helper.wipers = new[] { Child(cockpit.transform, "wiperL", Vector3.zero), Child(cockpit.transform, "wiperR", Vector3.zero) };
        truckPrefab.AddComponent<CocpitPrefab>().prefab = cockpit;
        GameObject trailer = Prefab("Trailer");
        AssetBaseM trailerAsset = trailer.AddComponent<AssetBaseM>();
        // Matches job.dolyID, the id that EffectsBody.DollySpawn looks up in DBAsset's dolys.
        trailerAsset.id = 5;
        Child(trailer.transform, "kingpin", new Vector3(0, 1, 5));

        job = Root("Job").AddComponent<AssetMission>();
        job.id = 1;
        job.workName = "Steel to the port";
        // Map ids 1 and 2 and road id 3 match the MapAsset ids made for RoadManager below.
        job.startMapId = 1; job.endMapId = 2; job.mapIdEnter = 1; job.mapIdExit = 1; job.roadID = 3; job.dolyID = 5;
        job.deliveryTime = 120;
        job.deliveryCharge = 3000;
        job.cloud = TOD_WeatherManager.Clouds.Broken;
        job.rain = TOD_WeatherManager.Rain.Light;
        DBAsset db = Root("DBAsset").AddComponent<DBAsset>();
        db.trucks = Table(body);
        db.dolys = Table(trailerAsset);
        db.jobs = Table(job);
        // SetMission copies the job's fields now, so changes a setup makes to job reach
        // MissionManager only if it calls SetMission again.
        Root("MissionManager").AddComponent<MissionManager>().SetMission(job);

        // One town map for both ends, a road prefab, and a highway of three roads; the last is past the exit.
        GameObject town = Prefab("Town");
        Map map = town.AddComponent<Map>();
        // The exit and the exit trigger sit at z 50, and the enter trigger sits five units short
        // of them at z 45.
        map.exit = Child(town.transform, "exit", new Vector3(0, 0, 50));
        map.startCars = Child(town.transform, "parkedCars", Vector3.zero).gameObject;
        map.startCars.SetActive(false);
        map.exitTrigger = Child(town.transform, "exitTrigger", new Vector3(0, 0, 50)).gameObject;
        map.enterTrigger = Child(town.transform, "enterTrigger", new Vector3(0, 0, 45)).gameObject;
        // DriveTo's scan only sees triggers that have a Collider, and the exit trigger has none.
        map.enterTrigger.AddComponent<Collider>();
        TriggerTutorial parking = map.enterTrigger.AddComponent<TriggerTutorial>();
        parking.tutorialIndex = 2;
        parking.localizationEnabled = true;
        // Map.GetMapPoint finds id 1 even while it is inactive, since it searches inactive
        // children too.
        MapPoint point = Child(town.transform, "depot", new Vector3(0, 0, 10)).gameObject.AddComponent<MapPoint>();
        point.id = 1;
        point.startPoint = Child(point.transform, "start", new Vector3(3, 0, 0));
        point.dolyPoint = Child(point.transform, "doly", new Vector3(3, 0, -10));
        point.destination = Child(point.transform, "destination", Vector3.zero);
        point.dynamicObjects = Child(point.transform, "workers", Vector3.zero).gameObject;
        point.dynamicObjects.SetActive(false);
        // Waypoints at z 10 and 50 run from the depot to the exit.
        point.waypoints = Waypoints(town.transform, 10, 50);
        GameObject road = RoadPiece("Road", null).gameObject;
        // RoadPiece uses new GameObject, which is active, and this road has no inactive root above
        // it. It is switched off by hand so it stays a prefab.
        road.SetActive(false);
        roads = Root("RoadManager").AddComponent<RoadManager>();
        roads.maps = Table(MapAsset(1, town), MapAsset(2, town));
        roads.roads = Table(MapAsset(3, road));
        roads.pool = Child(roads.transform, "pool", Vector3.zero);
        // Three highway pieces, each with waypoints at z 0, 50 and 100. MiniMap joins their paths
        // in this child order.
        for (int i = 0; i < 3; i++) RoadPiece("highway" + i, roads.pool);
        // GetChild(2) is highway2, the last piece.
        roads.RoadsAfterExit.Add(roads.pool.GetChild(2).GetComponent<Road>());
        // The station sits two units to the side of highway0's z 50 waypoint, so a truck reaching
        // that waypoint is within DriveTo's 4-unit reach.
        GameObject station = Child(roads.pool.GetChild(0), "fuelStation", new Vector3(2, 0, 50)).gameObject;
        station.AddComponent<Collider>();
        station.AddComponent<TriggerStation>().station = TriggerStation.Station.fuel;
        station.AddComponent<TriggerTutorial>().localizationEnabled = true;

        GameObject park = Prefab("ParkArea");
        park.AddComponent<Collider>();
        ParkArea parkArea = park.AddComponent<ParkArea>();
        // The spots are 6 units either side of the area's centre, and each uses ParkArea's
        // 1.5-unit stopping radius.
        parkArea.frontSpot = Child(park.transform, "front", new Vector3(0, 0, 6));
        parkArea.backSpot = Child(park.transform, "back", new Vector3(0, 0, -6));

        ui = Root("UIGame").AddComponent<UIGame>();
        // Fill gives UIGame's empty object and component fields their own children. btnStartStop
        // and uiRadio below rely on it.
        Fill(ui);
        ui.btnStartStop.AddComponent<UIEngineStartStop>();
        ui.uiRadio.radio = ui.uiRadio.gameObject.AddComponent<AudioSource>();
        ui.uiRadio.radio.Play();
        // This makes the shown set GamePlay/Game, the only state in which DriveTo moves the truck.
        UIManager.ShowUiElement("Game", "GamePlay");
        // GameManager is the last root, so Build wakes it after every other root.
        gm = Root("GameManager").AddComponent<GameManager>();
        gm.startAreaPrefab = Prefab("StartArea");
        gm.parkAreaPrefab = park;
        gm.RCCSettingsAsset = ScriptableObject.CreateInstance<RCC_Settings>();
        // Fill skips fields that are already set, so the prefabs and settings assigned above keep
        // their values.
        Fill(gm);
        gm.orbitCamera.enabled = false;
        gm.safeModeObjects.SetActive(false);
        gm.touchArea.SetActive(false);
    }

    /// <summary>Drives the truck to target at speed, firing the triggers it enters, until it is there or a panel stops it.</summary>
    public void DriveTo(Vector3 target, float speed)
    {
        Transform truck = car.transform;
        // The loop stops within 0.01 units of target, when control is taken from the truck, or
        // when the shown set is anything other than GamePlay/Game alone.
        while (Vector3.Distance(truck.position, target) > .01f && car.canControl && UIManager.shown.SetEquals(new[] { "GamePlay/Game" }))
        {
            // Set on every step so that code reading car.speed sees the truck moving. ParkArea
            // treats a speed under 1 as stopped.
            car.speed = speed;
            truck.LookAt(target);
            // Each step covers speed × 0.1 × timeScale units. At speed 12 and time scale 1 that is
            // 1.2 units, so a 50-unit leg takes 42 steps, with MoveTowards landing exactly on
            // target.
            truck.position = Vector3.MoveTowards(truck.position, target, speed * .1f * Time.timeScale);
            Host.Step(.1f);
            Collider self = truck.GetComponent<Collider>();
            // FindObjectsOfType returns only active objects, so triggers that are switched off are
            // never entered.
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                // Distance is measured from the truck to the collider's own transform position.
                // Leaving the 4-unit reach removes the collider so a later approach fires again,
                // and HashSet.Add returning false keeps it to one message per stay.
                if (c == self || Vector3.Distance(c.transform.position, truck.position) >= 4) inside.Remove(c);
                else if (inside.Add(c)) c.SendMessage("OnTriggerEnter", self);
            }
        }
        // Left at 0 so ParkArea's stop test can pass once the truck is on a spot.
        car.speed = 0;
    }

    /// <summary>What the HUD shows now.</summary>
    public string Screen()
    {
        return "[" + string.Join(", ", UIManager.shown) + "] time " + ui.txtRemainingTime.text + ", fuel " + ui.fuelBar.Value.ToString("0.00")
            + ", food " + ui.txtEat.text + ", sleep " + ui.txtSleep.text + ", money " + Player.Instance.Money
            + (tutorial.frame != null ? ", tutorial: " + tutorial.frame.descriptionText : "");
    }

    GameObject Root(string name)
    {
        // Registering the object lets Build switch it on together with the other roots.
        GameObject go = Prefab(name);
        roots.Add(go);
        return go;
    }

    static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        // new GameObject is active at once; switching it off delays its components' Awake until it
        // or its root is activated.
        go.SetActive(false);
        return go;
    }

    static Transform Child(Transform parent, string name, Vector3 position)
    {
        Transform t = new GameObject(name).transform;
        // worldPositionStays false keeps the given position as local, and the child stays inactive
        // while any parent is inactive.
        t.SetParent(parent, false);
        t.localPosition = position;
        return t;
    }

    AssetAudio Sound(string name)
    {
        AssetAudio a = Child(audio.transform, name, Vector3.zero).gameObject.AddComponent<AssetAudio>();
        a.assetName = name;
        // 44100 samples at 44100 Hz on one channel make a one-second clip.
        a.clip = AudioClip.Create(name, 44100, 1, 44100, false);
        return a;
    }

    static DBM0 Table(params AssetBaseM[] assets)
    {
        DBM0 t = ScriptableObject.CreateInstance<DBM0>();
        t.asset = assets;
        return t;
    }

    static AssetMap MapAsset(int id, GameObject prefab)
    {
        AssetMap a = Prefab(prefab.name).AddComponent<AssetMap>();
        // The id is narrowed to a byte, so ids above 255 wrap: 256 becomes 0.
        a.id = (byte)id;
        a.prefab = prefab;
        return a;
    }

    static Transform Waypoints(Transform parent, params float[] zs)
    {
        Transform w = Child(parent, "waypoints", Vector3.zero);
        w.gameObject.SetActive(false);
        foreach (float z in zs) Child(w, "waypoint", new Vector3(0, 0, z));
        return w;
    }

    static Road RoadPiece(string name, Transform parent)
    {
        Road r = new GameObject(name).AddComponent<Road>();
        // Without a parent the piece is active at once, as the Road prefab in Create is.
        if (parent != null) r.transform.SetParent(parent, false);
        r.waypoints = Waypoints(r.transform, 0, 50, 100);
        r.exit = Child(r.transform, "exit", new Vector3(0, 0, 100));
        return r;
    }

    /// <summary>Gives each empty object or component field an object of its own under the owner, as the scene's wiring does.</summary>
    static void Fill(MonoBehaviour owner)
    {
        // GetFields returns only public fields. Arrays and fields that are not GameObject or
        // Component types are left untouched.
        foreach (FieldInfo f in owner.GetType().GetFields())
        {
            // A field that already holds an object, or is marked HideInInspector, keeps its value.
            if ((f.GetValue(owner) as Object) != null || f.IsDefined(typeof(HideInInspector))) continue;
            // Each new object is a child named after the field. A component field gets a child
            // carrying a component of exactly the field's type.
            if (f.FieldType == typeof(GameObject)) f.SetValue(owner, Child(owner.transform, f.Name, Vector3.zero).gameObject);
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(owner, Child(owner.transform, f.Name, Vector3.zero).gameObject.AddComponent(f.FieldType));
        }
    }
}
