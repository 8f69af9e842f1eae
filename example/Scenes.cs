/*
 * Assembles the garage and race scenes from plain GameObjects, filling each script field the
 * scripts read, so a host can drive them only by frames and messages. Small helpers make an
 * object, hang it under a parent and add one component. The two Build methods chain these helpers
 * and return a Garage or Race record of the objects a host clicks or reads. Templates the race
 * copies at run time go through Engine.MakePrefab, which takes them out of the live scene.
 * BuildRace wires one tracker for the player's car to the GUI and prefabs, then copies it six
 * times so each garage car has its own.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds in code the two scenes the scripts run in, with the names, tags, components and
/// references that the editor would set. Missing art is a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A null parent or tag leaves the defaults. An object built with active false stays hidden
    /// even under an active parent, and an active one shows only while every ancestor is active.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        if (tag != null) g.tag = tag;
        g.active = active;
        return g;
    }

    /// <summary>
    /// Each texture gets its own blank 1 by 1 image named after the object. The pixel inset places
    /// it on screen in pixels and is 100 by 50 unless given, for example a Tex at (1000, 0) covers
    /// x 1000 to 1100 and y 0 to 50.
    /// </summary>
    public static GUITexture Tex(string name, GameObject parent, float x = 0, float y = 0, float width = 100, float height = 50)
    {
        GUITexture t = Obj(name, parent).AddComponent<GUITexture>();
        t.texture = new Texture2D(1, 1) { name = name };
        t.pixelInset = new Rect(x, y, width, height);
        return t;
    }

    public static GUIText Text(string name, GameObject parent, string text = "")
    {
        GUIText t = Obj(name, parent).AddComponent<GUIText>();
        t.text = text;
        return t;
    }

    /// <summary>A touch button: a GUI texture at that place with the script.</summary>
    public static T Button<T>(string name, GameObject parent, float x, float y) where T : Component =>
        Tex(name, parent, x, y).gameObject.AddComponent<T>();

    /// <summary>
    /// Returns the component rather than the object, so callers can set its fields before the next
    /// frame runs its Awake.
    /// </summary>
    public static T Script<T>(string name, GameObject parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// Returns the object, not the AudioSource, because most script fields for sounds take a
    /// GameObject.
    /// </summary>
    public static GameObject Sound(string name, GameObject parent = null)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<AudioSource>();
        return g;
    }

    /// <summary>
    /// Names and tags the object with the same string, so it can be found either way; the bare
    /// Collider is what trigger messages carry.
    /// </summary>
    public static Collider Trigger(string tag, GameObject parent = null)
    {
        Collider c = Obj(tag, parent, tag).AddComponent<Collider>();
        return c;
    }

    // ---------------------------------------------------------------- garage

    public class Garage
    {
        /// <summary>
        /// Only references the host needs to click or read; the scripts reach each other through
        /// their own fields set below.
        /// </summary>
        public GameObject carContainer, guiCamera, creditDialogBox, roadSelect, roadDialog, creditsBox;
        public carChange cars;
        public GameObject nextCar, prevCar, buyCar, dialogYes, dialogNo, addCredit, buyRoad, oneWay, play;
        public GameObject sunny, rainy, snowy, modeDialog, modeYes, modeNo;
        public GameObject[] upgrades;
        public GUIStart guiStart;
        public MouseOrbit orbit;
        public SettingsRoot settings;
        public Roads roads;
        public LoadingScreen loading;
    }

    public static Garage BuildGarage()
    {
        var s = new Garage();
        GameObject gui = Obj("garage_gui");
        s.carContainer = Obj("car_container");
        // carChange sits on car_container, and every dialog, credit and upgrade button below
        // points back at this object, so all their clicks act on the same car state.
        carChange cc = s.cars = s.carContainer.AddComponent<carChange>();
        cc.speedText = Text("speed_text", gui);
        cc.handleText = Text("handle_text", gui);
        cc.brakeText = Text("brake_text", gui);
        cc.lockText = Text("lock_text", gui);
        cc.moneyText = Text("money_text", gui);
        // The money text carries an AudioSource of its own on the same object.
        cc.moneyText.gameObject.AddComponent<AudioSource>();
        cc.bodyMaterial = new Material("car_body");
        // The three stat bars start zero wide, stacked 20 pixels apart at y 100, 120 and 140.
        cc.speed_bar = Tex("speed_bar", gui, 0, 100, 0, 10);
        cc.break_bar = Tex("break_bar", gui, 0, 120, 0, 10);
        cc.handle_bar = Tex("handle_bar", gui, 0, 140, 0, 10);
        cc.carLock = Tex("car_lock", gui);
        cc.dialogBox = Tex("dialog_box", gui);
        cc.dialogText = Text("dialog_text", gui);
        cc.dialogYes = Tex("dialog_yes", gui);
        cc.dialogNo = Tex("dialog_no", gui);
        // The dialog's yes and no textures are the very objects the Garage record exposes, so the
        // host clicks what carChange shows.
        s.dialogYes = cc.dialogYes.gameObject;
        s.dialogYes.AddComponent<ClickDialogYesButton>().carContainer = s.carContainer;
        s.dialogNo = cc.dialogNo.gameObject;
        s.dialogNo.AddComponent<ClickDialogNoButton>().carContainer = s.carContainer;
        // One object holds the credit dialog's text and three buttons and is shared by carChange
        // and the Garage record; Program reads its activeSelf after a purchase.
        s.creditDialogBox = cc.creditDialogBox = Obj("credit_dialog_box", gui);
        cc.creditDialogText = Text("credit_dialog_text", s.creditDialogBox);
        cc.creditDialogBoxBuy = Tex("credit_buy", s.creditDialogBox);
        s.addCredit = cc.creditDialogBoxBuy.gameObject;
        IncreaseCredit credit = s.addCredit.AddComponent<IncreaseCredit>();
        credit.carContainer = s.carContainer;
        // The credit dialog's buy button runs IncreaseCredit with 50000 and the car container.
        credit.credit = 50000;
        cc.creditDialogBoxEarn = Tex("credit_earn", s.creditDialogBox);
        cc.creditDialogBoxEarn.gameObject.AddComponent<EarnCredits>();
        cc.creditDialogBoxClose = Tex("credit_close", s.creditDialogBox);
        cc.creditDialogBoxClose.gameObject.AddComponent<HideCreditsDialogBox>().carContainer = s.carContainer;
        GameObject models = Obj("garage_cars");
        // Seven inactive models, car_1 to car_7, are added in order, so list index i holds car
        // number i + 1, the number Program prints as carChange.id + 1.
        for (int i = 1; i <= 7; i++) cc.garageCars.Add(Obj("car_" + i, models, null, false));
        s.nextCar = Script<nextCar>("next_car", gui).gameObject;
        s.prevCar = Script<prevCar>("prev_car", gui).gameObject;
        // Buying and the three upgrades all use ShowStandartDialogBox, differing only in the
        // question and the yes string.
        s.buyCar = DialogButton("buy_car", gui, s.carContainer, "Do you want to buy this car?", "buyThisCar");
        s.upgrades = new[]
        {
            DialogButton("upgrade_speed", gui, s.carContainer, "Upgrade speed for 1200 $ ?", "upgradeSpeed"),
            DialogButton("upgrade_break", gui, s.carContainer, "Upgrade brake for 800 $ ?", "upgradeBreak"),
            DialogButton("upgrade_handle", gui, s.carContainer, "Upgrade handling for 1000 $ ?", "upgradeHandle"),
        };

        // Menus: the GUI camera with its screens, tutorials, orbit and music.
        s.guiCamera = Obj("gui_camera", null, "MainCamera");
        s.guiCamera.AddComponent<Camera>();
        s.guiCamera.AddComponent<AudioSource>();
        s.guiCamera.AddComponent<Animation>();
        s.guiCamera.transform.position = new Vector3(0, 0, -10);
        s.guiStart = s.guiCamera.AddComponent<GUIStart>();
        // Seven menu screens and five tutorial screens, indexed from 0, all active under the
        // garage GUI.
        s.guiStart.guiScreens = new GameObject[7];
        for (int i = 0; i < 7; i++) s.guiStart.guiScreens[i] = Obj("menu_screen_" + i, gui);
        s.guiStart.tutorialScreens = new GameObject[5];
        for (int i = 0; i < 5; i++) s.guiStart.tutorialScreens[i] = Obj("menu_tutorial_" + i, gui);
        s.orbit = s.guiCamera.AddComponent<MouseOrbit>();
        Light light = Obj("direct_light").AddComponent<Light>();
        light.gameObject.AddComponent<LensFlare>();

        // SettingsRoot has a texture object of its own and works with the GUI camera. Its sound
        // and music bars start zero wide at y 0 and 20, and each option has an active and a
        // passive check texture.
        GUITexture settingsRoot = Tex("settings_root", gui);
        s.settings = settingsRoot.gameObject.AddComponent<SettingsRoot>();
        s.settings.guiCamera = s.guiCamera.GetComponent<Camera>();
        s.settings.soundBar = Tex("sound_bar", gui, 0, 0, 0, 10);
        s.settings.musicBar = Tex("music_bar", gui, 0, 20, 0, 10);
        s.settings.analogCheckActive = Tex("analog_check_active", gui);
        s.settings.analogCheckPassive = Tex("analog_check_passive", gui);
        s.settings.sensorCheckActive = Tex("sensor_check_active", gui);
        s.settings.sensorCheckPassive = Tex("sensor_check_passive", gui);
        s.settings.effectsCheckActive = Tex("effects_check_active", gui);
        s.settings.effectsCheckPassive = Tex("effects_check_passive", gui);
        s.settings.effectsCheckText = Text("effects_check_text", gui);

        // The road select.
        s.roadSelect = Obj("road_select", gui);
        s.roads = s.roadSelect.AddComponent<Roads>();
        // The three road images are children of road_select only; no field holds them.
        for (int i = 1; i <= 3; i++) Tex("road_" + i, s.roadSelect);
        s.roads.roadLockGUI = Tex("road_lock", s.roadSelect);
        s.roads.roadPriceGUI = Tex("road_price", s.roadSelect);
        s.roads.roadNameText = Text("road_name", s.roadSelect);
        s.roads.roadPriceText = Text("road_price_text", s.roadSelect);
        s.roads.roadBuyButton = Tex("road_buy", s.roadSelect);
        s.buyRoad = s.roads.roadBuyButton.gameObject;
        s.buyRoad.AddComponent<BuyRoad>().roadRoot = s.roadSelect;
        // The road dialog and the credits box start hidden and are shared. Roads, the weather
        // buttons and the play button point at the same two objects, and play also reuses the road
        // dialog's text.
        s.roadDialog = s.roads.dialogBox = Obj("road_dialog", gui, null, false);
        s.roads.dialogText = Text("road_dialog_text", s.roadDialog);
        s.creditsBox = s.roads.creditsBox = Obj("credits_box", gui, null, false);
        s.loading = Loading();

        // The weather buttons share the unlock dialog, whose yes charges and unlocks the mode.
        s.modeDialog = Obj("mode_dialog", gui, null, false);
        GUIText modeText = Text("mode_dialog_text", s.modeDialog);
        // Makes one weather button named after its mode in lower case, for example "sunny". All
        // three take the same camera, unlock dialog, text and credits box.
        GameObject Weather(string mode)
        {
            GUIGotoMenu4 w = Script<GUIGotoMenu4>(mode.ToLower(), gui);
            w.guiCamera = s.guiCamera.GetComponent<Camera>();
            w.weatherMode = mode;
            w.dialogBox = s.modeDialog;
            w.dialogText = modeText;
            w.creditsBox = s.creditsBox;
            return w.gameObject;
        }
        s.sunny = Weather("SUNNY");
        s.rainy = Weather("RAINY");
        s.snowy = Weather("SNOWY");
        // Yes and no are both BuyModeOkNo on the mode dialog; type false marks no, and only yes
        // also gets BuyModeDecMoney with the car container.
        BuyModeOkNo yes = Script<BuyModeOkNo>("mode_yes", s.modeDialog), no = Script<BuyModeOkNo>("mode_no", s.modeDialog);
        yes.dialogBox = no.dialogBox = s.modeDialog;
        yes.gameObject.AddComponent<BuyModeDecMoney>().carContainer = s.carContainer;
        no.type = false;
        s.modeYes = yes.gameObject;
        s.modeNo = no.gameObject;

        // The mode screen's one-way button, and the play button that loads the chosen road.
        GUIGotoMenu3_1 mode = Script<GUIGotoMenu3_1>("one_way", gui);
        mode.guiCamera = s.guiCamera.GetComponent<Camera>();
        mode.gameMode = "ONE_WAY";
        s.oneWay = mode.gameObject;
        // The play button names the level all_road, shows the loading screen, lists car_container
        // in destroyObjects, and shares the road dialog, its text and the credits box.
        LoadLevel play = Script<LoadLevel>("play", gui);
        play.levelName = "all_road";
        play.loadingScreen = s.loading.gameObject;
        play.destroyObjects = new[] { s.carContainer };
        play.dialogBox = s.roadDialog;
        play.creditsBox = s.creditsBox;
        play.dialogText = s.roads.dialogText;
        s.play = play.gameObject;
        return s;
    }

    /// <summary>The loading screen, waiting inactive.</summary>
    public static LoadingScreen Loading()
    {
        // The root is inactive and its four parts active, so activating the root shows them all;
        // the bar starts zero wide.
        GameObject loading = Obj("loading", null, null, false);
        LoadingScreen screen = loading.AddComponent<LoadingScreen>();
        screen.background = Tex("loading_bg", loading).gameObject;
        screen.tracker = Tex("loading_track", loading).gameObject;
        screen.bar = Tex("loading_bar", loading, 0, 0, 0, 10).gameObject;
        screen.text = Tex("loading_text", loading).gameObject;
        return screen;
    }

    /// <summary>
    /// All dialog buttons share the same no string, hideDialogBox, and point at the car container.
    /// </summary>
    static GameObject DialogButton(string name, GameObject parent, GameObject carContainer, string text, string yes)
    {
        ShowStandartDialogBox b = Script<ShowStandartDialogBox>(name, parent);
        b.carContainer = carContainer;
        b.dialogString = text;
        b.yesString = yes;
        b.noString = "hideDialogBox";
        return b.gameObject;
    }

    // ---------------------------------------------------------------- race

    public class Race
    {
        /// <summary>
        /// Objects BuildRace keeps for the host; most are also handed to Movement.
        /// </summary>
        public GameObject allRoads, carDestroyer, gui, raceGui, crashSound, nukePrefab, trafficPrefab, roadEnd;
        public GameObject gas, brake, wheel, f16Button, deathButton, missileButton, horn, camButton, pause;
        public GameObject gameOverScreen, gasWarningScreen, timesUpScreen, reportScreen, pauseScreen, rocketScreen;
        public TrafficWaypoints traffic;
        public GameObject[] trackers = new GameObject[7];

        /// <summary>The chosen car's tracker, once the race has started.</summary>
        public GameObject Tracker => GameObject.Find("tracker");
        /// <summary>
        /// Every tracker is named tracker, so both properties look it up fresh on each use and rely
        /// on the search finding the chosen car.
        /// </summary>
        public Movement Movement => (Movement)Tracker.GetComponent(typeof(Movement));
    }

    /// <summary>The level "all_road": a road prefab is 40 long, with its end node, centre
    /// waypoints and four lanes of traffic waypoints.</summary>
    public static GameObject RoadPrefab(string name, float turn)
    {
        // The template is inactive, tagged Road, and taken out of the scene by MakePrefab, so only
        // spawned copies sit in the live scene.
        GameObject road = Obj(name, null, "Road", false);
        GameObject node = Obj("node", road);
        // The end node sits 40 ahead, turned by turn degrees about the vertical axis: 0 for the
        // straight piece, 35 for the bend.
        node.transform.localPosition = new Vector3(0, 0, 40);
        node.transform.localEulerAngles = new Vector3(0, turn, 0);
        GameObject waypoints = Obj("waypoints", road);
        string[] lanes = { "left_waypoint_1", "left_waypoint_2", "right_waypoint_1", "right_waypoint_2" };
        float[] laneX = { -3.5f, -1.75f, 1.75f, 3.5f };
        // Centre waypoints sit at z 10, 20, 30 and 40; the last carries the same turn as the end
        // node.
        for (int i = 1; i <= 4; i++)
        {
            GameObject wp = Obj("wp_" + i, waypoints);
            wp.transform.localPosition = new Vector3(0, 0, i * 10);
            if (i == 4) wp.transform.localEulerAngles = new Vector3(0, turn, 0);
        }
        // Four lanes at x -3.5, -1.75, 1.75 and 3.5, two on each side of the centre, each with
        // waypoints at z 0, 10, 20 and 30.
        for (int l = 0; l < 4; l++)
        {
            GameObject lane = Obj(lanes[l], road);
            for (int i = 0; i < 4; i++) Obj("lane_wp_" + i, lane).transform.localPosition = new Vector3(laneX[l], 0, i * 10);
        }
        return Engine.MakePrefab(road);
    }

    public static Race BuildRace()
    {
        var s = new Race();
        s.crashSound = Sound("crash_sound");
        Light light = Obj("direct_light").AddComponent<Light>();
        GameObject rain = Obj("rain"), snow = Obj("snow");
        // Only two road templates exist, and Movement gets this same pair for urban, city and
        // country roads.
        GameObject[] urban = { RoadPrefab("road_straight", 0), RoadPrefab("road_right", 35) };
        // The road-end trigger stays in the live scene rather than becoming a prefab, so the host
        // can send its collider to the tracker.
        s.roadEnd = Trigger("RoadEndCollider").gameObject;

        // GUI, shown by Movement.Start.
        s.gui = Obj("gui", null, null, false);
        s.raceGui = Obj("race_gui", s.gui, "GUIScreen");
        // Gas sits at x 1000 and brake at 880, both at y 0 with the default 100 by 50 size; their
        // forces are 1 and 2.
        Gas gas = Button<Gas>("gas", s.raceGui, 1000, 0);
        gas.force = 1;
        s.gas = gas.gameObject;
        Break brake = Button<Break>("break", s.raceGui, 880, 0);
        brake.force = 2;
        s.brake = brake.gameObject;
        s.wheel = Script<Direction>("direction", s.raceGui).gameObject;
        s.f16Button = Button<CallF16>("f16_button", s.raceGui, 1000, 300).gameObject;
        s.deathButton = Button<DeathBonusClick>("death_button", s.raceGui, 1000, 400).gameObject;
        ChooseRocketTarget rocket = Button<ChooseRocketTarget>("missile_button", s.raceGui, 1000, 500);
        s.missileButton = rocket.gameObject;
        // The bonus buttons wait hidden until a lucky pickup shows one.
        s.f16Button.active = s.deathButton.active = s.missileButton.active = false;
        s.horn = Button<HornAndLight>("horn", s.raceGui, 0, 300).gameObject;
        s.camButton = Button<ChangeCameraAngle>("cam_button", s.raceGui, 0, 400).gameObject;
        PauseGame pause = Button<PauseGame>("pause", s.raceGui, 0, 550);
        s.pause = pause.gameObject;
        Timer timer = Script<Timer>("timer", s.raceGui);
        // The timer writes to a GUIText on its own object.
        timer.timerText = timer.gameObject.AddComponent<GUIText>();
        GUIText speedLabel = Text("speed_label", s.raceGui), gasLabel = Text("gas_label", s.raceGui);
        GUIText distanceLabel = Text("distance_label", s.raceGui), moneyLabel = Text("money_label", s.raceGui);
        GUITexture speedLine = Tex("speed_line", s.raceGui), gasLine = Tex("gas_line", s.raceGui);
        // The near-miss and explosion popups and the death screen start hidden under gui, each
        // with its own background, text or counter.
        GameObject nearPopup = Obj("near_popup", s.gui, null, false);
        Tex("near_bg", nearPopup);
        Text("near_text", nearPopup);
        GameObject explodePopup = Obj("explode_popup", s.gui, null, false);
        Tex("explode_bg", explodePopup);
        Text("explode_text", explodePopup);
        GameObject deathScreen = Obj("death_screen", s.gui, null, false);
        GUIText deathCounter = Text("death_counter", deathScreen);
        s.pauseScreen = Obj("pause_screen", s.gui, null, false);
        // Resume points back at the pause button and restart at the pause screen; pausing hides
        // race_gui and shows the pause screen.
        Script<ResumeGame>("resume", s.pauseScreen).pauseButton = s.pause;
        Script<RestartInPause>("restart", s.pauseScreen).pauseScreen = s.pauseScreen;
        pause.pauseScreen = s.pauseScreen;
        pause.hiddeScreen = new[] { s.raceGui };
        s.rocketScreen = Obj("rocket_screen", s.gui, null, false);
        s.rocketScreen.AddComponent<AudioSource>();
        // One 64 by 64 target pointer at x 500, y 300 is shared by ChooseTarget and FireMissle.
        GUITexture pointer = Tex("target_pointer", s.rocketScreen, 500, 300, 64, 64);
        Script<ChooseTarget>("choose_target", s.rocketScreen).targetPointer = pointer.gameObject;
        // The missile button swaps race_gui for the rocket screen. Firing then hides the rocket
        // screen and uses the military base GUI.
        rocket.hideScreenArr = new[] { s.raceGui };
        rocket.rocketScreen = s.rocketScreen;
        GameObject militaryGui = Obj("military_base_gui", s.gui, null, false);
        FireMissle fire = Script<FireMissle>("fire", s.rocketScreen);
        fire.targetPointer = pointer.gameObject;
        fire.hideScreenArr = new[] { s.rocketScreen };
        fire.militaryBaseGUI = militaryGui;
        // The military base and its animated missile are built live, then taken out as the prefab
        // FireMissle spawns. The nuke container is a second, empty prefab.
        GameObject militaryBase = Obj("military_base", null, null, true);
        militaryBase.AddComponent<Animation>();
        Obj("missle", militaryBase).AddComponent<Animation>();
        fire.prefab = Engine.MakePrefab(militaryBase);
        fire.explosionPrefab = Engine.MakePrefab(Obj("nuke_container"));
        // nuke carries NukeEvents and a collider, is tagged ExplosionContainer, and is also taken
        // out of the scene as a prefab.
        s.nukePrefab = Obj("nuke");
        s.nukePrefab.AddComponent<NukeEvents>();
        s.nukePrefab.AddComponent<Collider>();
        s.nukePrefab.tag = "ExplosionContainer";
        Engine.MakePrefab(s.nukePrefab);

        // End-of-run screens and the report.
        s.gameOverScreen = Obj("game_over", s.gui, null, false);
        s.gasWarningScreen = Obj("gas_warning", s.gui, null, false);
        s.timesUpScreen = Obj("times_up", s.gui, null, false);
        s.reportScreen = Obj("report", s.gui, null, false);
        s.reportScreen.AddComponent<ReportScreen>();
        // The report's next button has a loading screen of its own, apart from the garage one.
        LoadingScreen loadingScreen = Loading();
        ReportNextButton next = Script<ReportNextButton>("report_next", s.reportScreen);
        next.loadingScreen = loadingScreen.gameObject;
        next.loadingJs = loadingScreen;
        // Each end screen gets a goto_garage button that knows its own screen and the shared
        // report screen.
        var gameOverButton = Script<GotoGarageWithReport>("goto_garage", s.gameOverScreen);
        gameOverButton.gameOverScreen = s.gameOverScreen;
        gameOverButton.reportScreen = s.reportScreen;
        var gasButton = Script<GasGotoGarage>("goto_garage", s.gasWarningScreen);
        gasButton.gasWarningScreen = s.gasWarningScreen;
        gasButton.reportScreen = s.reportScreen;
        var timeButton = Script<GameOverTime>("goto_garage", s.timesUpScreen);
        timeButton.timesUpScreen = s.timesUpScreen;
        timeButton.reportScreen = s.reportScreen;

        // Prefabs the race spawns.
        var moneyGui = new GameObject[4];
        // Four coin textures, 32 by 32, become prefabs with UpMoney switched off.
        for (int i = 0; i < 4; i++)
        {
            GUITexture coin = Tex("money_" + i, null, 0, 0, 32, 32);
            coin.gameObject.AddComponent<UpMoney>().enabled = false;
            moneyGui[i] = Engine.MakePrefab(coin.gameObject);
        }
        string[] bonusTags = { "BonusLucky", "BonusSpeed", "Bonus2X", "BonusMoney" };
        var bonuses = new GameObject[4];
        // Each bonus prefab is named and tagged by its kind and has an Animation and a Collider.
        for (int i = 0; i < 4; i++)
        {
            bonuses[i] = Obj(bonusTags[i], null, bonusTags[i]);
            bonuses[i].AddComponent<Animation>();
            bonuses[i].AddComponent<Collider>();
            Engine.MakePrefab(bonuses[i]);
        }
        // The F16 prefab holds a collider, the F16 script, and a body with a rendered model;
        // Movement gets it as f16Prefab.
        GameObject f16 = Obj("f16");
        f16.AddComponent<Collider>();
        F16 jet = f16.AddComponent<F16>();
        jet.f16Body = Obj("f16_body", f16);
        jet.f16RendererObj = Obj("f16_model", jet.f16Body);
        jet.f16RendererObj.AddComponent<Renderer>();
        Engine.MakePrefab(f16);
        s.trafficPrefab = TrafficCarPrefab();

        s.allRoads = Obj("all_roads");
        // TrafficWaypoints on all_roads can spawn only the one traffic car prefab.
        s.traffic = s.allRoads.AddComponent<TrafficWaypoints>();
        s.traffic.possibleCar = new[] { s.trafficPrefab };
        // The car destroyer starts 20 units behind the origin, carries SmoothFollow and a
        // collider, and TrafficWaypoints holds it.
        s.carDestroyer = Obj("car_destroyer", null, "CarDestroyer");
        s.carDestroyer.AddComponent<Collider>();
        s.carDestroyer.AddComponent<SmoothFollow>();
        s.carDestroyer.transform.position = new Vector3(0, 0, -20);
        s.traffic.carDestroyer = s.carDestroyer;

        // The player's car: one tracker for each garage car, waiting inactive.
        GameObject tracker = Obj("tracker", null, null, false);
        Movement m = tracker.AddComponent<Movement>();
        // The race camera is a tracker child tagged MainCamera, 3.5 up and 5.85 behind, so it
        // moves with the car.
        GameObject camera = Obj("camera", tracker, "MainCamera");
        m.cam = camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<Animation>();
        camera.transform.localPosition = new Vector3(0, 3.5f, -5.85f);
        // The MainCarBody trigger is the collider Program hands to a traffic car's crash child.
        Trigger("MainCarBody", tracker);
        // Body, wheels, sparks, trails, pointers and lights are children of the car container, so
        // every copy of the tracker gets its own set.
        m.carContainer = Obj("car_container", tracker);
        m.body = Obj("body", m.carContainer);
        m.whellFL = Obj("whell_fl", m.carContainer);
        m.whellFR = Obj("whell_fr", m.carContainer);
        m.whellBL = Obj("whell_bl", m.carContainer);
        m.whellBR = Obj("whell_br", m.carContainer);
        m.leftSpark = Obj("left_spark", m.carContainer, null, false);
        m.rightSpark = Obj("right_spark", m.carContainer, null, false);
        m.leftTrailContainer = Obj("left_trails", m.carContainer);
        m.rightTrailContainer = Obj("right_trails", m.carContainer);
        m.pointer = Obj("pointer", m.carContainer);
        // pointer sits 1 above the car and moneyPointer 2 above.
        m.pointer.transform.localPosition = new Vector3(0, 1, 0);
        m.moneyPointer = Obj("money_pointer", m.carContainer);
        m.moneyPointer.transform.localPosition = new Vector3(0, 2, 0);
        m.backLightObject = Obj("back_light", m.carContainer, null, false);
        m.lightObject = Obj("light", m.carContainer, null, false);
        // One object serves as both turboParticle and turboParticalObject, and CarEvent gets the
        // same object.
        m.turboParticle = m.turboParticalObject = Obj("turbo_particle", m.carContainer, null, false);
        m.turboParticle.AddComponent<ParticleSystem>();
        // engineSound takes the AudioSource itself; the other sounds are kept as objects.
        m.engineSound = Sound("engine_sound", tracker).GetComponent<AudioSource>();
        m.gearSound = Sound("gear_sound", tracker);
        m.wooshSound = Sound("woosh_sound", tracker);
        m.moneySound = Sound("money_sound", tracker);
        m.skidmarkSound = Sound("skidmark_sound", tracker);
        m.f16Sound = Sound("f16_sound", tracker);
        m.explodeSound = Sound("explode_sound", tracker);
        m.hornSound = Sound("horn_sound", tracker);
        m.sideCrashSound = Sound("side_crash_sound", tracker);
        // CarEvent sits on the car container and points back at the tracker and the race camera.
        // Its four bonus texts are hidden, animated objects under gui.
        CarEvent carEvent = m.carContainer.AddComponent<CarEvent>();
        carEvent.tracker = tracker;
        carEvent.cam = m.cam;
        carEvent.turboParticalObject = m.turboParticle;
        carEvent.turboBonusText = BonusText("turbo_text", s.gui);
        carEvent.moneyBonusText = BonusText("money_text", s.gui);
        carEvent.fuelBonusText = BonusText("fuel_text", s.gui);
        carEvent.luckyBonusText = BonusText("lucky_text", s.gui);

        // From here Movement is wired to objects outside the tracker: buttons, GUI, prefabs,
        // scenery and report texts. Because these lie outside the tracker, every copy made below
        // points at the same ones.
        m.gasGUI = s.gas;
        m.breakGUI = s.brake;
        m.directWhell = s.wheel;
        m.f16BonusButton = s.f16Button;
        m.deathBonusButton = s.deathButton;
        m.missileBonusButton = s.missileButton;
        m.hornButton = s.horn;
        m.camButton = s.camButton;
        m.bonusButtons = new[] { s.f16Button, s.deathButton, s.missileButton };
        m.bodyColorMaterial = new Material("race_car_body");
        m.guiContainer = s.gui;
        // Urban, city and country roads are one array, the two templates made above.
        m.urbanRoads = m.cityRoads = m.countryRoads = urban;
        m.skyboxClear = new Material("skybox_clear");
        m.skyboxDark = new Material("skybox_dark");
        m.directLight = light;
        m.rainParticle = rain;
        m.snowParticle = snow;
        m.allRoadsGO = s.allRoads;
        m.speedLabel = speedLabel;
        m.speedLine = speedLine;
        m.gasLabel = gasLabel;
        m.gasLine = gasLine;
        m.distanceLabel = distanceLabel;
        m.moneyTextGUI = moneyLabel;
        m.raceGUI = s.raceGui;
        m.gameOverScreen = s.gameOverScreen;
        m.gasWarningScreen = s.gasWarningScreen;
        m.timesUpScreen = s.timesUpScreen;
        m.reportScreen = s.reportScreen;
        m.nearTextGUI = nearPopup;
        m.explodeTextGUI = explodePopup;
        m.moneyGUI = moneyGui;
        m.trailPrefab = Engine.MakePrefab(Obj("trail"));
        m.deathScreen = deathScreen;
        m.deathScreenCounter = deathCounter;
        m.bonusObjects = bonuses;
        m.f16Prefab = f16;
        // The report texts live on the report screen in text and result pairs.
        m.distanceTextGUI = Text("distance_text", s.reportScreen);
        m.distanceResultGUI = Text("distance_result", s.reportScreen);
        m.overSpeedTextGUI = Text("overspeed_text", s.reportScreen);
        m.overSpeedResultGUI = Text("overspeed_result", s.reportScreen);
        m.carDestroyedTextGUI = Text("destroyed_text", s.reportScreen);
        m.carDestroyedResultGUI = Text("destroyed_result", s.reportScreen);
        m.nearMissTextGUI = Text("near_miss_text", s.reportScreen);
        m.nearMissResultGUI = Text("near_miss_result", s.reportScreen);
        m.missileAttackTextGUI = Text("missile_text", s.reportScreen);
        m.missileAttackResultGUI = Text("missile_result", s.reportScreen);
        m.f16TextGUI = Text("f16_text", s.reportScreen);
        m.f16ResultGUI = Text("f16_result", s.reportScreen);
        m.totalScore = Text("total_score", s.reportScreen);
        m.moneyGained = Text("money_gained", s.reportScreen);
        // The built tracker is car 0, and six copies follow. Instantiate points references inside
        // the tracker at the copy's own children, while outside references stay shared. A copy
        // comes back named tracker(Clone), so it is renamed tracker, and myId gets its index, 1 to
        // 6.
        s.trackers[0] = tracker;
        for (int i = 1; i < 7; i++)
        {
            s.trackers[i] = (GameObject)Object.Instantiate(tracker);
            s.trackers[i].name = "tracker";
            s.trackers[i].GetComponent<Movement>().myId = i;
        }
        // TrafficWaypoints gets all seven trackers.
        s.traffic.raceCar = s.trackers;
        return s;
    }

    static GameObject BonusText(string name, GameObject parent)
    {
        // A hidden object with an Animation, used for each of the four bonus texts.
        GameObject g = Obj(name, parent, null, false);
        g.AddComponent<Animation>();
        return g;
    }

    static GameObject TrafficCarPrefab()
    {
        // The root is tagged TrafficCarPrefab, the tag Program searches for among spawned cars.
        GameObject car = Obj("traffic_car", null, "TrafficCarPrefab");
        TrafficCar tc = car.AddComponent<TrafficCar>();
        // The body is tagged TrafficCar and has a renderer and a collider; the explosion hides it.
        tc.bodyMesh = Obj("body", car, "TrafficCar");
        tc.bodyMesh.AddComponent<Renderer>();
        tc.bodyMesh.AddComponent<Collider>();
        tc.whellFL = Obj("whell_fl", car);
        tc.whellFR = Obj("whell_fr", car);
        tc.whellBL = Obj("whell_bl", car);
        tc.whellBR = Obj("whell_br", car);
        // The near child has a collider. Program reaches the crash child by the path car
        // name/crash, so its name matters.
        Script<TrafficCarNear>("near", car).gameObject.AddComponent<Collider>();
        TrafficCarCrash crash = Script<TrafficCarCrash>("crash", car);
        crash.thisCar = car;
        FrontCollider front = Script<FrontCollider>("front", car);
        front.thisCar = car;
        // front gets the car root as thisCar, as crash does, and sits 2 ahead of the car.
        front.transform.localPosition = new Vector3(0, 0, 2);
        TrafficCarExplosion explosion = Script<TrafficCarExplosion>("explosion", car);
        explosion.hiddenObjects = new[] { tc.bodyMesh };
        explosion.expPoint = Sound("exp_point", car);
        // The explosion spawns from two empty prefabs at exp_point, which has its own AudioSource.
        explosion.expObjects = new[] { Engine.MakePrefab(Obj("explosion_a")), Engine.MakePrefab(Obj("explosion_b")) };
        return Engine.MakePrefab(car);
    }
}
