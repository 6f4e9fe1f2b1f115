/*
 * Register stores a builder in Engine.Scenes under each scene name. Most test scenes are one
 * object with one script, while MainMenu and BattleField build the hierarchy that the UI and game
 * scripts expect and set their fields directly. Obj makes every object, placing it under its
 * parent at a local position with its starting active state. BattleField builds the two player
 * ships through Ship and each mission's enemies through Enemy, handing the same prefab arrays to
 * each.
 */
using UnityEngine;

/// <summary>
/// Builds each scene under the name the scripts load: its objects, components and tags, and the
/// references that the Inspector would set.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["Start"] = () => new GameObject("mainload").AddComponent<mainload>();
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["Loading"] = () => new GameObject("levelload").AddComponent<levelload>();
        Engine.Scenes["BattleField"] = BattleField;
        Engine.Scenes["TestLanguage"] = () => new GameObject("TestLanguage").AddComponent<TestLanguage>();
        // The lambda's value is the prefab assignment, so only the side effects matter: the pool
        // test gets the PoolItem prefab.
        Engine.Scenes["TestObjectPool"] = () => new GameObject("TestObjectPool").AddComponent<TestObjectPool>().prefab = Engine.Prefab("PoolItem");
        Engine.Scenes["TestReadData"] = () => new GameObject("TestReadData").AddComponent<TestReadData>();
        Engine.Scenes["TestSimpleEventDispatcher"] = () => new GameObject("TestSimpleEventDispatcher").AddComponent<TestSimpleEventDispatcher>();
        Engine.Scenes["TestSingleton"] = () => new GameObject("TestSingleton").AddComponent<TestSingleton>();
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are relative to the parent; the object
    /// is deactivated only after it is placed.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static void MainMenu()
    {
        GameObject root = Obj("UI Root", null);
        GUIController gui = root.AddComponent<GUIController>();
        gui.MainMenu = Obj("MainMenu", root);
        gui.ExitMenu = Obj("ExitMenu", root, false);
        gui.briefingMenu = Obj("BriefingMenu", root, false);
        gui.LevelSelect = Obj("LevelSelect", root, false);
        // Five level buttons named "1" to "5", each a UIButton under LevelSelect with its own lock
        // image child; lockImage[i] belongs to button i + 1.
        gui.lockImage = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject button = Obj((i + 1).ToString(), gui.LevelSelect);
            button.AddComponent<UIButton>();
            gui.lockImage[i] = Obj("Lock" + (i + 1), button);
        }
        gui.Setting = Obj("Setting", root);
        gui.soundt = Obj("SoundOn", gui.Setting);
        gui.soundf = Obj("SoundOff", gui.Setting);
        gui.musict = Obj("MusicOn", gui.Setting);
        gui.musicf = Obj("MusicOff", gui.Setting);
        gui.Prise = Obj("Praise", root);
        gui.Aboutus = Obj("AboutUs", root);
        gui.MainGuide = Obj("MainGuide", root, false);
        gui.LevelGuide = Obj("LevelGuide", root, false);
        gui.BrieGuide = Obj("BrieGuide", root, false);
    }

    static void BattleField()
    {
        GameObject root = Obj("UI Root", null);
        GameManager gm = root.AddComponent<GameManager>();
        GameObject mainCamera = Obj("Main Camera", null);
        // The MainCamera tag, together with the Camera component, makes this object Camera.main.
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<SmoothFollow>();

        gm.briefingcamera = Obj("BriefingCamera", root);
        gm.briefingLabel = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            gm.briefingLabel[i] = Obj("Briefing" + (i + 1), gm.briefingcamera, false);
            // Each briefing carries an AudioSource that starts disabled, under an inactive label.
            gm.briefingLabel[i].AddComponent<AudioSource>().enabled = false;
        }
        gm.BrieGuide = Obj("BrieGuide", gm.briefingcamera, false);

        // The UI camera sits high above the sea and looks at the zoom slider's collider, so its rays
        // meet nothing else: the pointer at the screen's centre is on the slider.
        gm.mainNGUIcamera = Obj("UICamera", root, false, 0, 1000, 0);
        gm.NGUIcamera = gm.mainNGUIcamera.AddComponent<Camera>();
        gm.Lisenter = Obj("Listener", gm.mainNGUIcamera);
        gm.Lisenter.AddComponent<AudioListener>();
        gm.ingame = Obj("InGame", gm.mainNGUIcamera);
        gm.firebutton = Obj("FireButton", gm.ingame).AddComponent<UISprite>();
        gm.multifirebutton = Obj("MultiFireButton", gm.ingame).AddComponent<UISprite>();
        gm.myHealth = Obj("Health", gm.ingame).AddComponent<UISprite>();
        gm.timelabel = Obj("Time", gm.ingame).AddComponent<UILabel>();
        // Placed 10 units in front of the UI camera, with a collider of default radius 1 added
        // below, so the centre ray from the camera reaches it.
        GameObject slider = Obj("Slider", gm.ingame, true, 0, 0, 10);
        gm.slider = slider.AddComponent<UISlider>();
        slider.AddComponent<Collider>();
        gm.ContrGuide = Obj("ContrGuide", gm.ingame, false);
        gm.missionCom = Obj("MissionComplete", gm.mainNGUIcamera, false);
        gm.complete = Obj("Complete", gm.mainNGUIcamera, false);
        gm.missionFail = Obj("MissionFail", gm.mainNGUIcamera, false);
        gm.pauseMenu = Obj("PauseMenu", gm.mainNGUIcamera, false);

        GameObject controller = Obj("Controller", null);
        controller.AddComponent<TouchController>();
        // Order matters: Ship reads index 0 as the shell, 1 as its effect and 2 as the flash.
        GameObject[] shots = { Engine.Prefab("TankShell"), Engine.Prefab("ShellEffect"), Engine.Prefab("Flash") };
        gm.smallMyship = Ship("SmallShip", 3, controller, shots);
        gm.bigMyship = Ship("BigShip", 5, controller, shots);

        GameObject[] enemyShots = { Engine.Prefab("EnemyShell"), Engine.Prefab("EnemyFlame") };
        // Enemies per mission: missions 1 and 2 get two, 3 and 4 get three, mission 5 gets four.
        gm.MissionNumber = new[] { 2, 2, 3, 3, 4 };
        gm.Mission = new GameObject[5];
        gm.myshippos = new Transform[5];
        for (int m = 0; m < 5; m++)
        {
            // Mission m and its ship position both sit at x = m * 1000, e.g. mission 3 at 2000,
            // keeping each mission's enemies far from the others; missions start inactive.
            gm.myshippos[m] = Obj("ShipPosition" + (m + 1), null, true, m * 1000, 0, 0).transform;
            gm.Mission[m] = Obj("Mission" + (m + 1), null, false, m * 1000, 0, 0);
            for (int e = 0; e < gm.MissionNumber[m]; e++)
            {
                // Missions 3 to 5 get big enemies. Enemies spread 40 apart about x = 0 and step
                // back 20 in z: with three, x is -40, 0, 40 and z is 150, 170, 190.
                Enemy("Enemy" + (e + 1), gm.Mission[m], m >= 2, (e - (gm.MissionNumber[m] - 1) / 2f) * 40, 150 + 20 * e, enemyShots);
            }
        }
    }

    static GameObject Ship(string name, int guns, GameObject controller, GameObject[] shots)
    {
        // Both ships start inactive, tagged MyShip, with radar and sinking disabled.
        GameObject ship = Obj(name, null, false);
        ship.tag = "MyShip";
        ShipController sc = ship.AddComponent<ShipController>();
        ship.AddComponent<RadarSystem>().enabled = false;
        ship.AddComponent<DestroyShip>().enabled = false;
        ship.AddComponent<Collider>().radius = 3;
        sc.TController = controller;
        sc.CameraParent = Obj("CameraParent", ship).transform;
        Obj("CameraPosition", ship, true, 0, 4, -12);
        sc.forwardWaterPar = Obj("BowWave", ship).AddComponent<ParticleEmitter>();
        sc.backwardWaterPar = Obj("Wake", ship).AddComponent<ParticleEmitter>();
        sc.smoke = new[] { Obj("Smoke1", ship, false), Obj("Smoke2", ship, false) };
        sc.turretCenter = Obj("TurretCenter", ship, true, 0, 1, 2).transform;
        GameObject turret = Obj("Turret", ship, true, 0, 1, 2);
        sc.Turret = turret.transform;
        sc.Carron = Obj("Carron", turret).transform;
        sc.gyroBase = Obj("GyroBase", turret, true, 0, 1, 0).transform;
        sc.gyro = Obj("Gyro", turret, true, 0, 1, 0).transform;

        TurretController tc = turret.AddComponent<TurretController>();
        tc.shellpos = new GameObject[guns];
        for (int i = 0; i < guns; i++)
        {
            // Fire points spread 0.5 apart about the gun's centre: three guns give x = -0.5, 0,
            // 0.5; five give -1 to 1.
            tc.shellpos[i] = Obj("FirePoint" + (i + 1), sc.Carron.gameObject, true, (i - (guns - 1) / 2f) * 0.5f, 0, 3);
        }
        // parPos is the same array as shellpos, so muzzle effects use the fire points.
        tc.parPos = tc.shellpos;
        tc.TankShellPrefab = shots[0];
        tc.TankShellParPrefab = shots[1];
        tc.missilepar = shots[2];
        tc.mytank = ship;
        return ship;
    }

    static void Enemy(string name, GameObject mission, bool big, float x, float z, GameObject[] shots)
    {
        GameObject enemy = Obj(name, mission, true, x, 0, z);
        // These two tags are the ones RadarSystem searches for blips.
        enemy.tag = big ? "bigEnemy" : "smallEnemy";
        MoveAiTank ai = enemy.AddComponent<MoveAiTank>();
        enemy.AddComponent<Float>();
        enemy.AddComponent<DestroyShip>().enabled = false;
        enemy.AddComponent<AutoDestruct>().enabled = false;
        enemy.AddComponent<Collider>().radius = big ? 8 : 5;
        ai.smoke = new[] { Obj("Smoke1", enemy, false), Obj("Smoke2", enemy, false) };
        GameObject turret = Obj("Turret", enemy, true, 0, 2, 0);
        ai.Turret = turret.transform;
        ai.Carron = Obj("Carron", turret).transform;
        ai.gyroBase = Obj("GyroBase", turret, true, 0, 1, 0).transform;
        ai.gyro = Obj("Gyro", turret, true, 0, 1, 0).transform;
        // Big enemies get three guns 1 apart, at x = -1, 0, 1; small ones get one at 0.
        ai.carronSP = new Transform[big ? 3 : 1];
        for (int i = 0; i < ai.carronSP.Length; i++)
        {
            ai.carronSP[i] = Obj("Gun" + (i + 1), ai.Carron.gameObject, true, i - (ai.carronSP.Length - 1) / 2f, 0, 3).transform;
        }
        // Index 0 of enemyShots is the shell and 1 the flame.
        ai.AiTankShell = shots[0];
        ai.AiTankShootFlame = shots[1];
        ai.myHealthbar = Obj("HealthBar", enemy, true, 0, 8, 0);
        ai.myHealthbar.AddComponent<Renderer>();
        if (big)
            ai.myHealthbar.AddComponent<bigshiphealthbar>();
        else
            ai.myHealthbar.AddComponent<TargetRectDisplay>();

        // A square path: a turn to the right first.
        GameObject path = Obj(name + "Path", mission);
        path.AddComponent<TankWaypointEditor>();
        // The path starts at the same mission-local origin as the enemy, so the points trace a
        // 10-unit square from its start (x, z) through (x+10, z), (x+10, z+10), (x, z+10); the
        // fourth corner is the start itself.
        ai.wayPoints = new[] { Obj("Point1", path, true, x + 10, 0, z).transform, Obj("Point2", path, true, x + 10, 0, z + 10).transform, Obj("Point3", path, true, x, 0, z + 10).transform };
    }
}
