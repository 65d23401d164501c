// The example host's scenes and level prefabs, built in code as the engine would load them from its
// scene and prefab files, inspector fields set. Missing art is a blank placeholder named after its
// use. The tests build their scenes through this same class.
using System;
using System.Linq;
using System.Reflection;
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Levels 20 and 22–25 are absent. Both the menu buttons and the level prefabs are built from
    /// this list, so the two stay in step.
    /// </summary>
    public static readonly int[] LevelNumbers = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 21, 26 };

    /// <summary>
    /// Set by Register. It is read later, when a level prefab is built, which gives each
    /// WaterExplosion the same splash prefab.
    /// </summary>
    static GameObject splash;

    /// <summary>Adds the four scenes in build order, the level prefabs and the clips.</summary>
    public static void Register()
    {
        // Registration order is build order, so Start becomes scene 0. Its EmptyScene is what goes
        // on to load the menu.
        EngineHost.AddScene("Start", () => Obj("EmptyScene").AddComponent<EmptyScene>());
        EngineHost.AddScene("CarRcMenu", Menu);
        EngineHost.AddScene("Level", FreeDrive);
        EngineHost.AddScene("GamePlay", GamePlay);
        foreach (string clip in new[] { "Pass", "Fail", "PointCollect" }) EngineHost.AddAsset("Audio/" + clip, new AudioClip());
        foreach (int n in LevelNumbers)
        {
            // Each prefab builder captures its own copy of the level number.
            int level = n;
            EngineHost.AddPrefab("Levels/Level" + n, "Level" + n, () => Level(level));
        }
        // A null path means the splash cannot be loaded by path; it is reached only through the
        // stored object.
        splash = EngineHost.AddPrefab(null, "SplashParticle", () => Obj("SplashParticle"));
    }

    static void Menu()
    {
        GameObject manager = Obj("MenuManager");
        MenuManager menu = manager.AddComponent<MenuManager>();
        manager.AddComponent<AudioSource>();
        // The loading screen starts hidden.
        menu.LoadingScreen = Obj("LoadingScreen", active: false);
        menu.quitPanel = Obj("QuitPanel");
        menu.GameControls = Obj("GameControls");
        menu.mainpanel = Obj("MainPanel");
        // Fill runs after the explicit assignments, because it only fills fields that are still
        // null.
        Fill(menu);
        foreach (int n in LevelNumbers)
        {
            LevelSelection button = Obj("Level" + n).AddComponent<LevelSelection>();
            button.LevelNumber = n;
            // Nine texts per level, which GameController later shows through its nine LoadingTxt
            // labels.
            button.LoadingTxt = Enumerable.Range(1, 9).Select(i => "Level " + n + " loading text " + i).ToArray();
            button.MenuMngr = menu;
            Fill(button);
        }
        Obj("SelectionMenu").AddComponent<SelectionMenu>();
        GameObject apps = Obj("InstalledApps");
        // The package list is written to a GUIText, which Show prints.
        apps.AddComponent<GetPackageNames>().SelfText = apps.AddComponent<GUIText>();
        Obj("GoogleAnalytics").AddComponent<GoogleAnalytics>();
        Obj("Bgm", tag: "Bgm").AddComponent<AudioSource>();
    }

    static void FreeDrive()
    {
        GameObject camera = Camera();
        GameObject player = Vehicle("Player", null, true);
        // T5 and Police start inactive under the player; CurVehicel lists them so the chosen one
        // can be switched on.
        GameObject t5 = Obj("T5", player, active: false), police = Obj("Police", player, active: false);
        Obj("PoliceSiren", tag: "Alaram");
        GameManger game = Obj("GameManager", tag: "GameManager").AddComponent<GameManger>();
        game.VehicleCamera = camera;
        game.CurVehicel = new[] { t5, police };
        game.quitPanel = Obj("QuitPanel", active: false);
        game.AirportWalls = Obj("AirportWalls", active: false);
        // Built with the RectTransform type given up front, because Obj would give the object a
        // plain Transform.
        game.fuel = (RectTransform)new GameObject("Fuel", typeof(RectTransform)).transform;
        game.SirenBtn = Obj("SirenBtn");
        game.SirenBtn.AddComponent<Image>();
        game.FuelEmpty = Obj("FuelEmpty");
        game.FuelEndsText = Label("FuelEndsText", game.FuelEmpty);
        Fill(game);
        Obj("GoogleAnalytics").AddComponent<GoogleAnalytics>();
    }

    static void GamePlay()
    {
        GameObject camera = Camera();
        Obj("Bgm", tag: "Bgm").AddComponent<AudioSource>();
        Obj("Sounds").AddComponent<AudioSource>();
        GameObject ui = Obj("GamePlayUI");
        Label("MainInfoTxt", ui);
        Label("Objective1Txt", Obj("Objective1", ui));
        Label("Objective2txt", Obj("Objective2", ui));
        Label("ExtraGUI1", ui);
        Label("ExtraGUI3", ui);
        Text speed = Label("SpeedTxt", ui);
        Label("Txt_AdColony");
        GameObject controller = Obj("GameController");
        GameController game = controller.AddComponent<GameController>();
        controller.AddComponent<AudioSource>();
        game.VehicleCamera = camera;
        game.SpeedTxt = speed;
        game.MobileControls = Obj("MobileControls");
        game.PausePanel = Obj("PausePanel", active: false);
        game.preClose = Obj("preClose", active: false);
        game.MissionAchivedPanel = Obj("MissionAchivedPanel");
        game.FailedMissionPaned = Obj("FailedMissionPaned");
        game.FailRestGame = Obj("FailRestGame", active: false);
        game.ShowLoadingAdvertPanel = Obj("ShowLoadingAdvertPanel", active: false);
        game.LoadingBg = Obj("LoadingBg");
        game.LoadingLevelImag = Obj("LoadingLevelImag", game.LoadingBg).AddComponent<RawImage>();
        // Labels LoadingTxt0 to LoadingTxt8, one per loading text a level button supplies.
        game.LoadingTxt = Enumerable.Range(0, 9).Select(i => Label("LoadingTxt" + i, game.LoadingBg)).ToArray();
        game.LoadngTxt = Obj("LoadngTxt", game.LoadingBg);
        game.HideLoadingBtn = Obj("HideLoadingBtn", game.LoadingBg, active: false);
        game.PauseBtn = Obj("PauseBtn", ui);
        game.LevelName = Label("LevelName", game.LoadingBg);
        game.FailedHomeBtn = Obj("FailedHomeBtn", game.FailedMissionPaned);
        game.VideoWatchNxtBtn = Obj("VideoWatchNxtBtn", game.MissionAchivedPanel);
        game.BuyNowBtn = Obj("BuyNowBtn", active: false);
        game.WatchVideoBtn = Obj("WatchVideoBtn", active: false);
        game.WatchVideoBtn.AddComponent<Image>();
        game.LevelFinalInfoTxt = Enumerable.Range(0, 4).Select(i => Label("LevelFinalInfoTxt" + i, game.MissionAchivedPanel)).ToArray();
        // Two star images and four final-info labels on the mission-achieved panel.
        game.starsGot = Enumerable.Range(0, 2).Select(i => Obj("starsGot" + i, game.MissionAchivedPanel).AddComponent<RawImage>()).ToArray();
        Fill(game);
        Obj("GoogleAnalytics").AddComponent<GoogleAnalytics>();
    }

    static Type ManagerType(int n)
    {
        // Four levels map to a named manager class; every other level is looked up by name as
        // EVP.LevelNManager in the Game assembly.
        switch (n)
        {
            case 1: return typeof(Level1Manager);
            case 9: return typeof(Level1aManager);
            case 7: return typeof(Level16ManagerReal);
            case 14: return typeof(LevelFreeDriveManager);
            default: return Type.GetType("EVP.Level" + n + "Manager, Game");
        }
    }

    /// <summary>The prefab "Levels/LevelN": its manager and what that level's family needs.</summary>
    static GameObject Level(int n)
    {
        GameObject root = Obj("Level" + n);
        GameObject manager = Obj("GameManager", root, "GameManager");
        manager.AddComponent<AudioSource>();
        // The manager's type is known only at run time, so its fields are set by name through Set
        // below.
        Component m = manager.AddComponent(ManagerType(n));
        // Five entries; the last two are empty.
        Set(m, "StarsInfo", new[] { "Misssion Completed!", "Level " + n, "Next level unlocked", "", "" });
        // Level 14 gets three inactive vehicles to choose from; every other level gets one active
        // Player.
        GameObject[] vehicles = n == 14
            ? new[] { "F1Car", "EdyCar", "Truck" }.Select(car => Vehicle(car, root, false)).ToArray()
            : new[] { Vehicle("Player", root, true) };
        // Each vehicle gets a child tagged TruckCollider, which holds a Body child with a box
        // collider.
        foreach (GameObject vehicle in vehicles) Obj("Body", Obj("TruckCollider", vehicle, "TruckCollider")).AddComponent<BoxCollider>();
        // Level 14's manager receives the whole array, others the single vehicle. Set skips the
        // field when the manager has none.
        Set(m, "Target_Vehicle", n == 14 ? (object)vehicles : vehicles[0]);
        GameObject water = Obj("Water", root, at: new Vector3(40, -2, 60));
        water.AddComponent<AudioSource>().clip = new AudioClip { name = "CrashSound" };
        WaterExplosion explosion = water.AddComponent<WaterExplosion>();
        explosion.SplashParticle = splash;
        Fill(explosion);
        Obj("Explosion", root, "Particles");

        // Three checkpoints plus parking for this group, parking only for the next; Checkpoints
        // also sets EndParkingPoint for both.
        if (new[] { 1, 9, 13, 15, 4, 5, 12 }.Contains(n)) Checkpoints(root, m, 3);
        if (new[] { 2, 17, 19, 3, 10, 21 }.Contains(n)) Checkpoints(root, m, 0);
        // These five levels add a Border trigger with TriggerCheck texts; level 4 uses its own
        // border script instead.
        if (new[] { 1, 9, 13, 15, 5 }.Contains(n))
        {
            TriggerCheck border = Trigger("Border", root, Vector3.zero).AddComponent<TriggerCheck>();
            border.ColideTxt = "Border Touched!";
            border.IntialTxt = "Border Not touched";
        }
        if (n == 4) Trigger("Border", root, Vector3.zero).AddComponent<TriggerCheckLevel4>();
        if (n == 12)
        {
            // The cargo and its start marker share one position, so the start marker records where
            // the cargo begins.
            Set(m, "CargoObject", Obj("Cargo", root, at: new Vector3(0, 2, -3)));
            Set(m, "IntialPosition", Obj("CargoStart", root, at: new Vector3(0, 2, -3)).transform);
        }
        if (n == 6 || n == 8) FollowTheCar(root, m, n);
        if (n == 11 || n == 16) HelicopterChase(root, manager, m);
        if (n == 7 || n == 18) Gangsters(root, m);
        if (n == 21) CargoBalls(root, m);
        // Runs last, so only fields no family set get placeholders.
        Fill(m);
        return root;
    }

    /// <summary>Checkpoint0.. (inactive) and the parking pad, last in Chkpnts.</summary>
    static void Checkpoints(GameObject root, Component m, int count)
    {
        // One slot more than the count, for the parking. For example, count 3 gives checkpoints at
        // z 50, 100 and 150 in slots 0–2, and parking at z 220 in slot 3; count 0 gives parking
        // alone.
        Transform[] points = new Transform[count + 1];
        for (int i = 0; i < count; i++)
        {
            GameObject point = Trigger("Checkpoint" + i, root, new Vector3(0, 0, 50 * (i + 1)));
            point.AddComponent<SingleCheck>();
            // Checkpoints and parking start inactive.
            point.SetActive(false);
            points[i] = point.transform;
        }
        GameObject parking = Parking(root);
        parking.SetActive(false);
        points[count] = parking.transform;
        Set(m, "Chkpnts", points);
        Set(m, "EndParkingPoint", parking);
    }

    static GameObject Parking(GameObject root)
    {
        GameObject parking = Trigger("Parking", root, new Vector3(0, 0, 220));
        parking.AddComponent<SingleCheck>();
        parking.AddComponent<MeshRenderer>();
        // The colour script starts disabled.
        parking.AddComponent<ParkingPointColor>().enabled = false;
        return parking;
    }

    static void RestartPoints(GameObject root, Component m)
    {
        // The player restarts at the origin and the rival 12 units ahead.
        Set(m, "Taget_VehicleNewPos", Obj("PlayerRestart", root, at: new Vector3(0, 0, 0)).transform);
        Set(m, "OtherRacingCarNewPos", Obj("RivalRestart", root, at: new Vector3(0, 0, 12)).transform);
    }

    static void FollowTheCar(GameObject root, Component m, int n)
    {
        GameObject route = Obj("Waypoints", root);
        SAICWaypointsContainer container = route.AddComponent<SAICWaypointsContainer>();
        // Five waypoints at z 40, 80, 120, 160 and 200 for the AI car to follow.
        for (int i = 0; i < 5; i++) container.waypoints.Add(Obj("Waypoint" + i, route, at: new Vector3(0, 0, 40 * (i + 1))).transform);
        // Level 8's car is tagged CarAi, level 6's AiCar; the end point's script also differs by
        // level.
        GameObject car = Obj("AiCar", root, n == 8 ? "CarAi" : "AiCar", at: new Vector3(0, 0, 10));
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>();
        car.AddComponent<SAICSmartAICar>().waypointsContainer = container;
        Set(m, "OtherRacingCar", car.transform);
        Trigger("StartPoint", root, new Vector3(0, 0, 20)).AddComponent<StrtchcknDstnc>();
        GameObject end = Trigger("EndPoint", root, new Vector3(0, 0, 200));
        if (n == 6) end.AddComponent<StopCheckingDistance>();
        else end.AddComponent<StpDstncChk>();
        // Unlike in Checkpoints, this parking stays active.
        Set(m, "EndParkingPoint", Parking(root));
        RestartPoints(root, m);
    }

    static void HelicopterChase(GameObject root, GameObject manager, Component m)
    {
        GameObject heli = Obj("HeliCopter", root, "HeliCopter", at: new Vector3(0, 10, 12));
        // Creation order fixes the children: HeliBody is child 0 and RotorMount child 1, whose
        // first child is Rotor, the path HeliReset and Gamestater take.
        Obj("HeliBody", heli);
        GameObject rotor = Obj("Rotor", Obj("RotorMount", heli));
        // Rotor, rotor sound and spline path all start off until the flight begins.
        rotor.AddComponent<CopterRotor>().enabled = false;
        rotor.AddComponent<AudioSource>().enabled = false;
        rotor.AddComponent<BoxCollider>().isTrigger = true;
        splineMove path = heli.AddComponent<splineMove>();
        path.enabled = false;
        heli.AddComponent<HeliReset>();
        path.waypoints = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject point = Trigger("HeliPoint" + i, root, new Vector3(0, 10, 60 + 50 * i));
            HeliSpeed speed = point.AddComponent<HeliSpeed>();
            // Speeds rise 8, 12, 16 along the three points.
            speed.newSpeed = 8 + 4 * i;
            speed.myEvent = new UnityEvent();
            path.waypoints[i] = point.transform;
            // Only the third point is an end point; it tells the manager FinalMessage, then
            // ChckntChkDistance with false.
            if (i < 2) continue;
            speed.EndPoint = true;
            speed.myEvent.AddListener(() => manager.SendMessage("FinalMessage"));
            speed.myEvent.AddListener(() => manager.SendMessage("ChckntChkDistance", false));
        }
        Trigger("HeliStart", root, new Vector3(0, 0, 5)).AddComponent<Gamestater>();
        Trigger("StartPoint", root, new Vector3(0, 10, 20)).AddComponent<StrtchcknDstnc>();
        // The parking is created but not passed to the manager here.
        Parking(root);
        Set(m, "HeliCopter", heli.transform);
        RestartPoints(root, m);
    }

    static void Gangsters(GameObject root, Component m)
    {
        for (int i = 0; i < 3; i++)
        {
            // Cars at x −6, 0 and 6. With no waypoints container assigned, the AI script returns
            // early each frame, so they stay put.
            GameObject car = Obj("GangCar" + i, root, "AiCar", at: new Vector3(6 * i - 6, 0, 30));
            car.AddComponent<Rigidbody>();
            car.AddComponent<SAICSmartAICar>();
            Obj("AiCarCollider", car).AddComponent<BoxCollider>();
        }
        Trigger("GangsPoint", root, new Vector3(0, 0, 150)).AddComponent<GangsCheckPoint>();
        // Four fail positions at x −6, 0, 6 and 12, one more than there are gang cars.
        Set(m, "FailedAiCarPos", Enumerable.Range(0, 4).Select(i => Obj("FailedAiCarPos" + i, root, at: new Vector3(6 * i - 6, 0, 20)).transform).ToArray());
    }

    static void CargoBalls(GameObject root, Component m)
    {
        Transform[] balls = new Transform[3], starts = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // Balls sit at x −1, 0 and 1, 2 units up, each with a start marker at the same spot
            // for resets.
            Vector3 onTruck = new Vector3(i - 1, 2, 0);
            starts[i] = Obj("BallStart" + i, root, at: onTruck).transform;
            GameObject ball = Obj("Ball" + i, root, at: onTruck);
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<CargoBall>();
            balls[i] = ball.transform;
        }
        Set(m, "CargoBallsObj", balls);
        Set(m, "BallsIntialPos", starts);
        // Tagged Ground, the tag CargoBall checks for before reporting a fall.
        Obj("Ground", root, "Ground");
    }

    static GameObject Camera()
    {
        // Tagged MainCamera so lookups by that tag find it.
        GameObject camera = Obj("Main Camera", tag: "MainCamera");
        camera.AddComponent<VehicleCameraController>();
        return camera;
    }

    static GameObject Vehicle(string name, GameObject parent, bool active)
    {
        // Every vehicle is tagged Player.
        GameObject vehicle = Obj(name, parent, "Player");
        vehicle.AddComponent<Rigidbody>();
        vehicle.AddComponent<VehicleController>();
        vehicle.SetActive(active);
        return vehicle;
    }

    static GameObject Trigger(string name, GameObject parent, Vector3 at)
    {
        GameObject trigger = Obj(name, parent, at: at);
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        return trigger;
    }

    static Text Label(string name, GameObject parent = null) { return Obj(name, parent).AddComponent<Text>(); }

    static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true, Vector3? at = null)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the position, so at is a world position.
        if (parent != null) go.transform.parent = parent.transform;
        if (tag != null) go.tag = tag;
        if (at.HasValue) go.transform.position = at.Value;
        // Deactivation comes last, after parent, tag and position are set.
        go.SetActive(active);
        return go;
    }

    /// <summary>Sets an inspector field by name where the component has it.</summary>
    static void Set(Component owner, string field, object value)
    {
        // GetField finds only public fields here; a missing field is ignored, so a family's extra
        // values fall away on managers that lack them.
        FieldInfo info = owner.GetType().GetField(field);
        if (info != null) info.SetValue(owner, value);
    }

    /// <summary>
    /// What the inspector holds for a reference the scene leaves unset: a placeholder object under
    /// the owner named after the field, or a blank asset of that name.
    /// </summary>
    public static void Fill(Component owner)
    {
        // Only public instance fields are filled; static and private ones are untouched.
        foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType;
            // Fields already set are kept, which is why every builder calls Fill after its own
            // assignments.
            if (field.GetValue(owner) != null) continue;
            if (type == typeof(GameObject))
                field.SetValue(owner, Obj(field.Name, owner.gameObject));
            else if (typeof(Transform).IsAssignableFrom(type))
            {
                // A RectTransform field gets a holder built with RectTransform; any other
                // Transform type gets a plain one.
                GameObject holder = new GameObject(field.Name, type == typeof(RectTransform) ? new[] { type } : new Type[0]);
                holder.transform.parent = owner.transform;
                field.SetValue(owner, holder.transform);
            }
            else if (typeof(Component).IsAssignableFrom(type))
                field.SetValue(owner, Obj(field.Name, owner.gameObject).AddComponent(type));
            else if (type == typeof(AudioClip) || type == typeof(Texture) || type == typeof(Sprite))
            {
                // Clips, textures and sprites become blank assets named after the field. Fields of
                // other types, such as strings, numbers and arrays, stay null.
                UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(type);
                blank.name = field.Name;
                field.SetValue(owner, blank);
            }
        }
    }
}
