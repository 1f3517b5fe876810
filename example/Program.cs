// The start: it does the Unity player's part and no more. It builds each scene's objects in code,
// loads scene 0 (or the scene its argument names) and runs the player loop on commands read from
// standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using Cinemachine;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    public static void Main(string[] args)
    {
        Register();
        // The scene index is the first argument parsed as an integer, or 0 when no argument is
        // given. Register runs first so that every index already has a builder to load.
        Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
        // Reads until standard input ends, when ReadLine gives null, and runs each line as one
        // command.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // The filter catches only these input faults: a bad number (FormatException); an
            // unknown key name or an axis command with no name (ArgumentException, which covers
            // the ArgumentOutOfRangeException from the range); and a missing word
            // (IndexOutOfRangeException). After any of them the loop goes on with the next line.
            try { Do(line); }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) { Console.WriteLine("cannot read: " + line); }
        }
        // Player prefs are saved once, after the input ends, so every value the scripts set during
        // the run is written out at that point.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Scene indexes 0 to 6 each get the builder method of the same number below.
    /// </summary>
    public static void Register()
    {
        Engine.Register(0, SplashScene);
        Engine.Register(1, MenuScene);
        Engine.Register(2, ShopScene);
        Engine.Register(3, LevelSelectScene);
        Engine.Register(4, GameplayScene);
        Engine.Register(5, CarLevelScene);
        Engine.Register(6, SimpleLevelScene);
    }

    /// <summary>Runs one command and echoes it.</summary>
    public static void Do(string line)
    {
        // The echo comes before parsing, so the output shows each line even when the command then
        // fails.
        Console.WriteLine("> " + line);
        // Empty entries are dropped, so repeated spaces do not shift word positions. arg is the
        // third word or null; "button Fire1 down" gives w[1] "Fire1" and arg "down".
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = w.Length > 2 ? w[2] : null;
        // An empty or all-space line has no words, so FirstOrDefault gives null and the default
        // case reports the line.
        switch (w.FirstOrDefault())
        {
            // The invariant culture makes "0.5" parse the same way whatever the machine's locale
            // is.
            case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            // The second word is Type.Method split at dots: "MainMenu.Play" gives type MainMenu
            // and method Play. With more dots, the first and last parts are used. The optional
            // third word is the argument.
            case "click": Click(w[1].Split('.')[0], w[1].Split('.').Last(), arg); break;
            // The key is pressed, one Engine.Step runs, and the key is released, so it is down for
            // that single step. hold and release span several commands instead.
            case "key": Input.Press(Key(w[1])); Engine.Step(); Input.Release(Key(w[1])); break;
            case "hold": Input.Press(Key(w[1])); break;
            case "release": Input.Release(Key(w[1])); break;
            // Only an exact third word "down" presses the button. "button Fire1" alone, or
            // followed by any other word, releases it.
            case "button" when arg == "down": CrossPlatformInputManager.SetButtonDown(w[1]); break;
            case "button": CrossPlatformInputManager.SetButtonUp(w[1]); break;
            case "axis":
                // Every word between the command and the last word forms the axis name, so names
                // with spaces work: "axis Mouse X 0.5" gives axis "Mouse X" and value 0.5.
                string axis = string.Join(" ", w[1..^1]);
                float value = float.Parse(w[^1], CultureInfo.InvariantCulture);
                // The value goes to both input systems so that scripts reading either one see it.
                Input.SetAxis(axis, value);
                CrossPlatformInputManager.SetAxis(axis, value);
                break;
            case "press": Press(w[1]); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    /// <summary>
    /// Enum.Parse is case-sensitive and also accepts numeric text. An unknown name throws
    /// ArgumentException, which Main reports as unreadable.
    /// </summary>
    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name);

    // A button press or a trigger's message: SendMessage to the first active component of the type.
    static void Click(string type, string method, string arg)
    {
        // Compares the runtime type's short name, without its namespace, and takes the first
        // match. When several components share that type, the one chosen follows the order
        // FindObjectsOfType returns.
        var c = UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(x => x.GetType().Name == type);
        if (c == null) { Console.WriteLine("no active " + type); return; }
        // The method is looked up by name alone, non-public ones included. With overloads, the
        // first one returned decides the parameter type. p is null when no method has that name.
        var p = c.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name == method)?.GetParameters();
        // The text is converted only when an argument was given and the method takes exactly one
        // parameter. For example, "2" aimed at an int parameter is sent as 2. In every other case
        // null is sent.
        object value = arg != null && p?.Length == 1 ? Convert.ChangeType(arg, p[0].ParameterType, CultureInfo.InvariantCulture) : null;
        // SendMessage targets the whole GameObject, so every component on it with that method name
        // is called, not only the matched one.
        c.gameObject.SendMessage(method, value);
    }

    // A press on a button, which the UI passes on only while the Button is enabled and interactable.
    static void Press(string name)
    {
        // The null-conditional makes a missing object and an object without a Button give the same
        // message.
        var b = GameObject.Find(name)?.GetComponent<Button>();
        // A button that exists but is disabled or not interactable is skipped with no output.
        if (b == null) Console.WriteLine("no active button " + name);
        else if (b.enabled && b.interactable) b.onClick.Invoke();
    }

    static void Show()
    {
        // Prints the current scene index, then one line for each object found through its
        // Transform: the name, followed by any text, slider value, fill, alpha and yaw it carries.
        Console.WriteLine("scene " + Engine.scene);
        foreach (var g in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
        {
            string s = "  " + g.name;
            if (g.GetComponent<Text>() is Text t) s += " \"" + t.text + "\"";
            // "0.##" keeps at most two decimals and drops trailing zeros: 0.5 prints "0.5", 1
            // prints "1" and 0.333 prints "0.33".
            if (g.GetComponent<Slider>() is Slider sl) s += " slider " + sl.value.ToString("0.##", CultureInfo.InvariantCulture);
            if (g.GetComponent<Image>() is Image i) s += " fill " + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
            if (g.GetComponent<CanvasGroup>() is CanvasGroup cg) s += " alpha " + cg.alpha.ToString("0.##", CultureInfo.InvariantCulture);
            // Yaw is printed only when it is non-zero, to one decimal, so an object placed by At
            // with yaw 180 shows "yaw 180".
            if (g.transform.localEulerAngles.y != 0) s += " yaw " + g.transform.localEulerAngles.y.ToString("0.#", CultureInfo.InvariantCulture);
            Console.WriteLine(s);
        }
    }

    /// <summary>
    /// Creates a named object, puts it under parent when one is given, and then sets it active or
    /// inactive. The active flags passed by the builders decide which objects start hidden.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Returns the new component rather than its object. The new() constraint limits T to types
    /// with a parameterless constructor.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() => Go(name, parent, active).AddComponent<T>();

    /// <summary>
    /// Sets the local position and a pure yaw, so any earlier pitch or roll is reset. Returning the
    /// object lets calls nest, as in At(MakeEnemy(...), x, 0, z, 180).
    /// </summary>
    static GameObject At(GameObject g, float x, float y, float z, float yaw = 0)
    {
        g.transform.localPosition = new Vector3(x, y, z);
        g.transform.localRotation = Quaternion.Euler(0, yaw, 0);
        return g;
    }

    static Camera MainCamera(string name = "Main Camera")
    {
        var c = Add<Camera>(name);
        // Camera.main looks for the MainCamera tag, so the gameplay scene keeps the tag even
        // though it passes the name "1".
        c.gameObject.tag = "MainCamera";
        return c;
    }

    // The music object; a scene that starts the game or turns the music off holds its own copy.
    static void Music() => Go("Music").AddComponent<AudioSource>().gameObject.AddComponent<music>();

    /// <summary>
    /// Builds a virtual camera with the given priority, under parent when one is given. The scenes
    /// use 8, 10 and 12, while the stub's default is 10.
    /// </summary>
    static GameObject Vcam(string name, int priority, GameObject parent = null)
    {
        var v = Add<CinemachineVirtualCamera>(name, parent);
        v.m_Priority = priority;
        return v.gameObject;
    }

    static GameObject Loading(GameObject parent)
    {
        // The loading screen starts inactive, and its progress slider is a child wired into
        // sliderBar.
        var l = Add<LoadingScreen>("Loading", parent, false);
        l.sliderBar = Add<Slider>("LoadingBar", l.gameObject);
        return l.gameObject;
    }

    /// <summary>
    /// Returns three new inactive objects, Star1 to Star3, in that order.
    /// </summary>
    static GameObject[] Stars(GameObject parent) => new[] { Go("Star1", parent, false), Go("Star2", parent, false), Go("Star3", parent, false) };

    // The level UI that PlayerManager, SkiddyGameManager and GamePlayManager each name alike.
    static void LevelUi(dynamic m, GameObject ui)
    {
        // m is dynamic, so each member below is bound by name at run time. A manager that lacks
        // one of these names, or declares it with an incompatible type, throws a
        // RuntimeBinderException while the scene is being built.
        m.LevelText = Add<Text>("LevelText", ui);
        m.TotalCoinsText = Add<Text>("Coins", ui);
        m.fuelSlider = Add<Slider>("Fuel", ui);
        m.fueltext = Add<Text>("FuelText", ui);
        m.GameOverBox = Go("GameOverBox", ui, false);
        m.LevelCompleteBox = Go("LevelCompleteBox", ui, false);
        m.RewardText = Add<Text>("Reward", ui);
        m.timeup = Go("TimeUp", ui, false);
        m.timeupTip = Go("TimeUpTip", ui, false);
        m.gameoverTip = Go("GameOverTip", ui, false);
        m.Stars = Stars(ui);
    }

    // Scene 0: the splash, with the music object that lives on through every scene.
    static void SplashScene()
    {
        MainCamera();
        Music();
        var s = Add<Splash>("Splash");
        s.waitTime = 1;
        // The splash bar is a child of the splash object and starts inactive.
        s.sliderBar = Add<Slider>("SplashBar", s.gameObject, false);
    }

    // Scene 1: the main menu.
    static void MenuScene()
    {
        MainCamera();
        var ui = Go("Canvas");
        var mm = Add<MainMenu>("MainMenu", ui);
        mm.gameObject.AddComponent<AudioSource>();
        mm.BtnClickSFX = new AudioClip { name = "click" };
        mm.Loading = Loading(ui);
        mm.Cars = new[] { Go("MenuCar1"), Go("MenuCar2") };
        mm.Tcoins = Add<Text>("Coins", ui);
        var pm = Add<PanelManager>("PanelManager", ui);
        pm.mainMenu = Go("MainPanel", ui);
        pm.mainMenu.AddComponent<Animator>();
        pm.selectionMenu = Go("SelectionPanel", ui, false);
        pm.levelSelectionMenu = Go("LevelSelectionPanel", ui, false);
        pm.TotalCoinsText = Add<Text>("TotalCoins", ui);
        // Both panel cameras get the same priority, 8.
        pm.cam2 = Vcam("CM vcam2", 8);
        pm.cam3 = Vcam("CM vcam3", 8);
        var tips = Add<RandomTips>("Tips", ui);
        // The tip text sits on the tips object itself and is filled from the three strings on the
        // next line.
        tips.t = tips.gameObject.AddComponent<Text>();
        tips.tips = new[] { "Jump, then fly.", "Press T to turn into the vehicle.", "Missiles find the nearest enemy." };
        var sky = Add<SkyboxChanger>("SkyboxDropdown", ui);
        sky.Skyboxes = new[] { new Material { name = "Day" }, new Material { name = "Night" } };
        // onValueChanged is assigned, not added to, so ChangeSkybox becomes its handler in place
        // of anything set before.
        sky.gameObject.AddComponent<Dropdown>().onValueChanged = sky.ChangeSkybox;
    }

    // Scene 2: the car shop.
    static void ShopScene()
    {
        MainCamera();
        var ui = Go("Canvas");
        var sm = Add<SelectionManager>("SelectionManager");
        sm.Carsparent = Go("Cars");
        // Cars and VCams are parallel arrays: index i holds car i and the camera made for it.
        sm.Cars = new GameObject[2];
        sm.VCams = new GameObject[2];
        string[] names = { "Blaze", "Storm" };
        for (int i = 0; i < 2; i++)
        {
            var car = Add<CarsProperties>(names[i], sm.Carsparent);
            car.CarName = names[i];
            // Blaze costs 0 and Storm costs 400.
            car.Price = 400 * i;
            // CarNum equals the car's index in sm.Cars, which ties each car to its "u"+CarNum
            // unlock flag.
            car.CarNum = i;
            sm.Cars[i] = car.gameObject;
            sm.VCams[i] = Vcam("CM " + names[i], 8);
        }
        sm.CarName = Add<Text>("CarName", ui);
        sm.Price = Add<Text>("Price", ui);
        sm.T_Coins = Add<Text>("Coins", ui);
        sm.SelectionControls = Go("SelectionControls", ui);
        // The select and buy buttons are children of SelectionControls, so deactivating that
        // object hides both of them.
        sm.selectbtn = Go("SelectBtn", sm.SelectionControls);
        sm.buybtn = Go("BuyBtn", sm.SelectionControls);
        // The three dialogs start inactive. The confirm price text lives inside the confirm
        // dialog.
        sm.nocashD = Go("NoCashDialog", ui, false);
        sm.confirmD = Go("ConfirmDialog", ui, false);
        sm.rPrice = Add<Text>("ConfirmPrice", sm.confirmD);
        sm.unlockedD = Go("UnlockedDialog", ui, false);
        sm.loading = Loading(ui);
    }

    // Scene 3: mode and level select, one Level button a gameplay level.
    static void LevelSelectScene()
    {
        MainCamera();
        var ui = Go("Canvas");
        var lm = Add<LevelManager>("LevelManager", ui);
        lm.loading = Loading(ui);
        lm.nextbtn = Go("NextBtn", ui, false);
        lm.nextbtn.AddComponent<Animator>();
        lm.ModePanel = Go("ModePanel", ui);
        // The mode panel is visible at start and the levels panel is hidden.
        lm.LevelsPanel = Go("LevelsPanel", ui, false);
        lm.T_Cash = Add<Text>("Cash", ui);
        lm.LevelsText = Add<Text>("LevelsDone", lm.ModePanel);
        lm._freeMode = Add<Button>("FreeModeBtn", lm.ModePanel).gameObject;
        // The free-mode button calls lm.FreeMode directly. Its lock object is a child of the
        // button.
        lm._freeMode.GetComponent<Button>().onClick.AddListener(lm.FreeMode);
        lm._freemodeLock = Go("FreeModeLock", lm._freeMode);
        for (int i = 0; i < 2; i++)
        {
            var l = Add<Level>("LevelBtn" + (i + 1), lm.LevelsPanel);
            // The lambda reads l.LeveLId when the button is clicked, not when the listener is
            // added, so the id set on the next line is the one passed. l is declared inside the
            // loop, so LevelBtn1 and LevelBtn2 each keep their own Level, with ids 0 and 1.
            l.gameObject.AddComponent<Button>().onClick.AddListener(() => lm.SelectLevel(l.LeveLId));
            l.LeveLId = i;
            l.xLock = Go("Lock", l.gameObject);
            l.Stars = Stars(l.gameObject);
            l._levelName = Add<Text>("Name", l.gameObject);
        }
    }

    /// <summary>
    /// MakeEnemy uses this layer, and the heroes' raycast mask is built from it as 1 &lt;&lt; 9 =
    /// 512, so both stay in step when it changes.
    /// </summary>
    const int EnemyLayer = 9;

    // An enemy as the levels hold it: tagged, on the enemy layer, firing through its EnemyGun.
    static GameObject MakeEnemy(GameObject g, GameObject bullet, GameObject muzzle)
    {
        g.tag = "Enemy";
        g.layer = EnemyLayer;
        // The crosshair marker is an inactive child of the enemy.
        g.AddComponent<Enemy>().TargetImage = Go("Crosshair", g, false);
        g.AddComponent<v_AIController>();
        g.AddComponent<Animator>();
        g.AddComponent<Rigidbody>();
        g.AddComponent<Collider>().radius = 1;
        g.AddComponent<NavMeshAgent>();
        g.AddComponent<bl_MiniMapItem>();
        var gun = Add<EnemyGun>("EnemyGun", g);
        gun.Bullet = bullet;
        gun.Muzzle = muzzle;
        // The shooting point is one unit in front of the gun and the aim point ten units in front,
        // both in the gun's local space.
        gun.ShootingPoint = new[] { At(Go("ShootingPoint", gun.gameObject), 0, 0, 1).transform };
        gun.DirectionReference = new[] { At(Go("Aim", gun.gameObject), 0, 0, 10).transform };
        // EnemyShootManager receives the gun's GameObject, not the EnemyGun component.
        g.AddComponent<EnemyShootManager>().guns = gun.gameObject;
        return g;
    }

    static GameObject Explosive(string name, GameObject parent, float radius, int damage)
    {
        // With no parent, the explosion is a prefab made by name. With a parent, it is an inactive
        // child, such as a projectile's own blast.
        var e = parent == null ? GameObject.Prefab(name) : Go(name, parent, false);
        var x = e.AddComponent<vExplosive>();
        x.radius = radius;
        x.damage = damage;
        return e;
    }

    static GameObject Projectile(string name, float radius)
    {
        var p = GameObject.Prefab(name);
        // Projectiles have no gravity, and their collider is a trigger of the given radius, so
        // hits arrive as trigger events rather than collisions.
        p.AddComponent<Rigidbody>().useGravity = false;
        var c = p.AddComponent<Collider>();
        c.isTrigger = true;
        c.radius = radius;
        return p;
    }

    // Scene 4: gameplay. PlayerManager runs the chosen level (or free mode) with the chosen hero.
    static void GameplayScene()
    {
        MainCamera("1");
        var bullet = Projectile("Bullet", 0.2f);
        var pb = bullet.AddComponent<PlayerBullet>();
        // Player bullets do 25 damage and carry an inactive explosion child.
        pb.damage = 25;
        pb.Explosion = Go("BulletExplosion", bullet, false);
        var rocket = Projectile("Rocket", 0.3f);
        var hr = rocket.AddComponent<HomingRocket>();
        hr.turn = 10;
        hr.rocketVelocity = 30;
        // The rocket turns at 10 and flies at 30. Its blast has radius 4 and damage 100.
        hr.explosionObject = Explosive("RocketExplosion", rocket, 4, 100);
        var enemyBullet = Projectile("EnemyBullet", 0.2f);
        // Enemy bullets carry a blast of radius 2 and damage 10.
        enemyBullet.AddComponent<EnemyBullet>().Explosion = Explosive("EnemyBulletExplosion", enemyBullet, 2, 10);
        var muzzle = GameObject.Prefab("EnemyMuzzle");
        var tornado = GameObject.Prefab("Tornado");
        var funnel = Add<Tornado>("Funnel", tornado);
        // The funnel is a child of the tornado prefab and points back to it through parentG.
        funnel.parentG = tornado;
        funnel.speed = 0.2f;
        funnel.fallinganim = new RuntimeAnimatorController { name = "Falling" };
        funnel.enemyanim = new RuntimeAnimatorController { name = "Enemy" };
        var fc = funnel.gameObject.AddComponent<Collider>();
        fc.isTrigger = true;
        fc.radius = 2;
        // This standalone blast, radius 6 and damage 100, is shared by both vehicles' PlayerCar.
        // The heroes' ShootManager gets the tornado instead.
        var superExplosion = Explosive("SuperExplosion", null, 6, 100);

        var pm = Add<PlayerManager>("PlayerManager");
        pm._GamePlayCanvas = Add<CanvasGroup>("GamePlayCanvas").gameObject;
        pm._InvectorCanvas = Add<CanvasGroup>("InvectorCanvas").gameObject;
        pm._RCC_Canvas = Add<CanvasGroup>("RCCCanvas", null, false).gameObject;
        pm._FadeCanvas = Add<CanvasGroup>("FadeCanvas").gameObject;
        // All four canvases start at alpha 0, and the RCC canvas also starts inactive.
        foreach (var c in new[] { pm._GamePlayCanvas, pm._InvectorCanvas, pm._RCC_Canvas, pm._FadeCanvas }) c.GetComponent<CanvasGroup>().alpha = 0;
        var ui = pm._GamePlayCanvas;
        Add<Button>("MissileBtn", pm._InvectorCanvas);
        Add<Image>("MissileFillBar", pm._InvectorCanvas);
        Add<Button>("ShieldBtn", pm._InvectorCanvas);
        Add<Image>("ShieldFillBar", pm._InvectorCanvas);
        pm.CarControls = Go("CarControls", ui);
        pm.OtherControls = Go("OtherControls", ui);
        // The fly button, land button and fly controls all start hidden.
        pm.flyBtn = Go("FlyBtn", ui, false);
        pm.LandBtn = Go("LandBtn", ui, false);
        pm.flyControls = Go("FlyControls", ui, false);
        pm.KillsCounter = Add<Text>("Kills", ui);
        LevelUi(pm, ui);
        pm.ObjectiveBox = Go("ObjectiveBox", ui, false);
        pm.ObjectiveText = Add<Text>("ObjectiveText", pm.ObjectiveBox);
        pm.ObjectiveText.text = "Destroy every enemy before the fuel runs out.";
        pm.GameCompleteBox = Go("GameCompleteBox", ui, false);
        pm.PauseBox = Go("PauseBox", ui, false);
        pm.RateUsBox = Go("RateUsBox", ui, false);
        // Stars2 is an empty array rather than null, so a loop over it simply does nothing.
        pm.Stars2 = new GameObject[0];
        pm.loading = Loading(ui);

        // Of the player cameras, only StartCam starts active; the rest are built inactive.
        pm._StartCam = Add<Camera>("StartCam").gameObject;
        pm._InvectorCam = Add<Camera>("InvectorCam", null, false).gameObject;
        pm._InvectorCam.AddComponent<vThirdPersonCamera>();
        // The Invector camera's audio listener starts disabled.
        pm._InvectorCam.AddComponent<AudioListener>().enabled = false;
        pm._RccCam = Add<Camera>("RccCam", null, false).gameObject;
        pm._FlyCam = Add<Camera>("FlyCam", null, false).gameObject;
        pm.flyVcam = pm._FlyCam.AddComponent<CinemachineVirtualCamera>();
        var missileCam = Add<Camera>("MissileCam", null, false).gameObject;
        // The missile camera and its priority-12 vcam start inactive, and both heroes' MissileGun
        // share them.
        var missileVcam = Vcam("MissileVcam", 12);
        missileVcam.SetActive(false);
        pm._compass = Add<Compass>("Compass").gameObject;
        var map = Add<bl_MiniMap>("MiniMap");
        map.m_Canvas = Add<CanvasGroup>("MiniMapCanvas").gameObject;
        map.m_Canvas.GetComponent<CanvasGroup>().alpha = 0;
        pm.miniMap = map.gameObject;
        pm.vcamSettings = new vThirdPersonCameraListData();
        // The settings get three new camera states, all of whose limits are 0.
        for (int i = 0; i < 3; i++) pm.vcamSettings.tpCameraStates.Add(new vThirdPersonCameraState());

        // These are parallel arrays: index i holds Hero(i+1) and Vehicle(i+1).
        pm.Player_Characters = new GameObject[2];
        pm.Player_Cars = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            var h = Go("Hero" + (i + 1), null, false);
            h.tag = "Player";
            h.AddComponent<Rigidbody>();
            h.AddComponent<Collider>();
            h.AddComponent<Animator>();
            h.AddComponent<vThirdPersonController>();
            h.AddComponent<vMeleeManager>();
            h.AddComponent<vHeadTrack>();
            h.AddComponent<vShooterMeleeInput>();
            h.AddComponent<vCharacterStandalone>();
            var fly = h.AddComponent<Fly>();
            fly.flyControl = new RuntimeAnimatorController { name = "Fly" };
            fly.vControl = new RuntimeAnimatorController { name = "Walk" };
            fly.maxHeight = 30;
            fly.FlyParticles = new[] { Go("FlyParticles", h, false) };
            var rpg = Add<MissileGun>("MissileGun", h);
            rpg.Rocket = rocket;
            // The rocket leaves 1 up and 1 forward of the launcher and aims 30 units ahead.
            rpg.ShootingPoint = new[] { At(Go("RocketPoint", rpg.gameObject), 0, 1, 1).transform };
            rpg.DirectionReference = new[] { At(Go("RocketAim", rpg.gameObject), 0, 1, 30).transform };
            rpg.cam = missileCam;
            rpg.vcam = missileVcam;
            var sm = h.AddComponent<ShootManager>();
            // Both hero guns share the one bullet prefab.
            sm.guns = new[] { MakeGun("Rifle", h, bullet), MakeGun("Blaster", h, bullet) };
            sm.RPGs = new[] { rpg.gameObject };
            sm.Shield = Go("Shield", h, false);
            sm.SuperExplosion = tornado;
            // The raycast point and the tornado spawn are the same object, one unit ahead of the
            // hero.
            sm.pointToRaycast = At(Go("RayPoint", h), 0, 0, 1);
            sm.tornadoSpawn = sm.pointToRaycast;
            // Only bit 9 is set (value 512), so the heroes' raycasts consider only the enemy
            // layer. The vehicles copy this mask.
            sm.layermask = new LayerMask { value = 1 << EnemyLayer };
            pm.Player_Characters[i] = h;

            var v = Go("Vehicle" + (i + 1), null, false);
            v.AddComponent<Rigidbody>();
            v.AddComponent<Collider>().radius = 1.5f;
            v.AddComponent<RCC_CarControllerV3>();
            v.AddComponent<PlayerCar>().SuperExplosion = superExplosion;
            var vs = v.AddComponent<ShootManager>();
            // The vehicle's ShootManager has one gun, and no RPGs or shield are assigned to it.
            vs.isCar = true;
            vs.guns = new[] { Go("VehicleGun", v) };
            vs.pointToRaycast = At(Go("RayPoint", v), 0, 0, 2);
            vs.tornadoSpawn = vs.pointToRaycast;
            vs.layermask = sm.layermask;
            pm.Player_Cars[i] = v;
        }

        pm.levels = new GameObject[2];
        // Each row holds enemy (x, z) pairs. Level 1 gets two enemies, at (0,15) and (3,25). Level
        // 2 gets three, at (0,15), (-4,25) and (4,35).
        float[][] spots = { new float[] { 0, 15, 3, 25 }, new float[] { 0, 15, -4, 25, 4, 35 } };
        for (int i = 0; i < 2; i++)
        {
            var lv = Go("Level" + (i + 1), null, false);
            // Both levels last 60. The reward 100 + 50 * i gives 100 and 150.
            var lp = MakeLevel(lv, 60, 100 + 50 * i);
            lp.waitTime = 1;
            for (int k = 0; k < spots[i].Length; k += 2)
                At(MakeEnemy(Go("Enemy" + (k / 2 + 1), lv), enemyBullet, muzzle), spots[i][k], 0, spots[i][k + 1], 180);
            pm.levels[i] = lv;
        }
        // The turret goes only in level 2 and always aims at Hero1.
        Turret(pm.levels[1], pm.Player_Characters[0]);
        var tw = Add<vShooterWeapon>("TestWeapon", pm.Player_Characters[0]);
        tw.gameObject.AddComponent<TestShootMyWeapon>()._aimobj = At(Go("TestAim", tw.gameObject), 0, 0, 20).transform;
        var enemy = MakeEnemy(GameObject.Prefab("Enemy"), enemyBullet, muzzle);
        pm.FreeMode = Go("FreeMode", null, false);
        // Free mode has time 60 and reward 200. Unlike the two levels, its waitTime is not set
        // here.
        MakeLevel(pm.FreeMode, 60, 200);
        var fm = pm.FreeMode.AddComponent<FreeMode>();
        fm._Enemy = new[] { enemy };
        // The three free-mode spawn points all face yaw 180.
        fm._EnemySpawnPoints = new[] { At(Go("Spawn1", pm.FreeMode), -10, 0, 20, 180), At(Go("Spawn2", pm.FreeMode), 10, 0, 20, 180), At(Go("Spawn3", pm.FreeMode), 0, 0, 30, 180) };
    }

    static GameObject MakeGun(string name, GameObject hero, GameObject bullet)
    {
        var gun = Add<Gun>(name, hero);
        gun.gameObject.AddComponent<Animator>();
        gun.Bullet = bullet;
        gun.ShootingPoint = new[] { At(Go("GunPoint", gun.gameObject), 0, 0, 1).transform };
        gun.DirectionReference = new[] { At(Go("GunAim", gun.gameObject), 0, 0, 10).transform };
        // The muzzle starts inactive.
        gun.Muzzle = new[] { Go("Muzzle", gun.gameObject, false) };
        // _Guns lists the gun's own object.
        gun._Guns = new[] { gun.gameObject };
        return gun.gameObject;
    }

    static LevelProperties MakeLevel(GameObject g, int time, int reward)
    {
        var lp = g.AddComponent<LevelProperties>();
        // The spawn point sits at the level's origin. LastCam is a priority-10 child of the level.
        lp.SpawnPoint = Go("SpawnPoint", g).transform;
        lp.LastCam = Vcam("LastCam", 10, g);
        lp.levelTime = time;
        lp.levelReward = reward;
        return lp;
    }

    // The second level's turret: a base that yaws, a barrel that pitches, two muzzles, aimed at the hero.
    static void Turret(GameObject level, GameObject target)
    {
        var t = Add<EnemyTurret>("Turret", level);
        t.target = target;
        t.horizontalPart = Go("TurretBase", t.gameObject);
        // The barrel is a child of the base, 4 units up, so it turns with the base.
        t.verticalPart = At(Go("TurretBarrel", t.horizontalPart), 0, 4, 0);
        t.Bullet = GameObject.Prefab("TurretBullet");
        t.Bullet.AddComponent<EffectSettings>();
        // The two muzzles are children of the barrel, 0.5 left and right of it and 1 forward.
        t.ShootingPoint = new[] { At(Go("Muzzle1", t.verticalPart), -0.5f, 0, 1).transform, At(Go("Muzzle2", t.verticalPart), 0.5f, 0, 1).transform };
        t.DirectionReference = new[] { target.transform };
        // The turret is placed at z 40 only after its parts are built, and the parts keep their
        // local offsets.
        At(t.gameObject, 0, 0, 40);
    }

    // The two levels of scenes 5 and 6: 20 s, then 30 s.
    static GameObject[] Levels()
    {
        var levels = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            levels[i] = Go("Level" + (i + 1), null, false);
            // 20 + 10 * i gives 20 for the first level and 30 for the second.
            levels[i].AddComponent<LevelStats>().leveltime = 20 + 10 * i;
        }
        return levels;
    }

    // Scene 5: the older timed car level, run by SkiddyGameManager.
    static void CarLevelScene()
    {
        MainCamera();
        Music();
        var m = Add<SkiddyGameManager>("GameManager");
        m.levels = Levels();
        // Each level gets a Finish object at z 200 tagged LevelCompleteCollider.
        foreach (var l in m.levels) At(Go("Finish", l), 0, 0, 200).tag = "LevelCompleteCollider";
        m.cars = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            var car = Go("Car" + (i + 1), null, false);
            car.AddComponent<Rigidbody>();
            car.AddComponent<RCC_CarControllerV3>();
            car.AddComponent<AudioSource>();
            // PlayerCar is added but disabled on these cars.
            car.AddComponent<PlayerCar>().enabled = false;
            car.AddComponent<RCCcontrollerScript>();
            m.cars[i] = car;
        }
        m.coinPickSound = new AudioClip { name = "coin" };
        m.victoryMusic = new AudioClip { name = "victory" };
        m.InitCam = Add<Camera>("InitCam", null, false).gameObject;
        m.initCam2 = Add<Camera>("InitCam2", null, false).gameObject;
        m.FollowCam = Add<Camera>("FollowCam", null, false).gameObject;
        // Of the four cameras, only CineCam starts active.
        m.cineCam = Add<Camera>("CineCam").gameObject;
        m.LevelCompleteCam = Vcam("LevelCompleteCam", 8);
        m.LevelCompleteCam.AddComponent<GameOverCam>();
        m.FinishParticles = new[] { GameObject.Prefab("Confetti"), GameObject.Prefab("Fireworks") };
        m.GameOverParty = GameObject.Prefab("GameOverParty");
        var ui = Go("Canvas");
        m.StartText = Add<Text>("StartText", ui, false);
        LevelUi(m, ui);
        m.controlBtns = Go("ControlBtns", ui, false);
        m.touchBtn = Add<Button>("TouchBtn", m.controlBtns);
        m.touchBtn.gameObject.AddComponent<Outline>();
        m.steeringBtn = Add<Button>("SteeringBtn", m.controlBtns);
        m.steeringBtn.gameObject.AddComponent<Outline>();
        m.PausebBtn = Go("PauseBtn", ui, false);
        m.PauseBox = Go("PauseBox", ui, false);
        m.RewardBox = Go("RewardBox", ui, false);
    }

    // Scene 6: the simple timed level, run by GamePlayManager, seen through a mouse-look camera.
    static void SimpleLevelScene()
    {
        var cam = MainCamera();
        cam.gameObject.AddComponent<MouseLook>();
        // The weapon camera is a child of the main camera, which is what its matchFOV follows.
        Add<Camera>("WeaponCamera", cam.gameObject).gameObject.AddComponent<matchFOV>().cam = cam;
        Music();
        var m = Add<GamePlayManager>("GamePlayManager");
        m.levels = Levels();
        // The water splash and the ambience are created only under level 1.
        var splash = Go("WaterSplash", m.levels[0]);
        splash.AddComponent<ParticleRenderer>();
        splash.AddComponent<EllipsoidParticleEmitter>();
        splash.AddComponent<watersplash>();
        var sound = Add<AudioSource>("Ambience", m.levels[0]).gameObject.AddComponent<PlayRandomSound>();
        sound.ac = new[] { new AudioClip { name = "birds" }, new AudioClip { name = "wind" } };
        var ui = Go("Canvas");
        LevelUi(m, ui);
        m.RewardBox = Go("RewardBox", ui, false);
    }
}
