/*
 * Drives the garage menu and its helper scripts through simulated clicks, key presses, touches and
 * frames, then checks screen positions, saved PlayerPrefs values and recorded native calls. Most
 * tests build a garage with Garage(), attach a button script with Button<T> so its camera,
 * settings and road fields point into that garage, click it, and read back which screen Shown
 * reports. Values the menu reads at start, such as money, run counts or stored times, are written
 * to PlayerPrefs before the scene is built. InCulture wraps steps that must behave the same under
 * another device culture, and Rewards and Rate build the daily-rewards and rate-prompt objects
 * that several tests share.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Queues one Escape press and then advances frames, so scripts that poll input see a single
    /// back press.
    /// </summary>
    static void Escape()
    {
        Input.pressedKeys.Add(KeyCode.Escape);
        Frames();
    }

    /// <summary>Runs a step with a device language's number and date formats.</summary>
    static void InCulture(string name, Action step)
    {
        // Keeps the current culture so the finally block can restore it even when an assertion
        // inside the step throws. Otherwise a failed test would leave later tests parsing and
        // formatting numbers and dates in the swapped culture.
        CultureInfo before = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo(name);
        try { step(); }
        finally { CultureInfo.CurrentCulture = before; }
    }

    /// <summary>
    /// Creates a textured object named after the script type and adds the script. It then fills
    /// whichever of the public guiCamera, settingsRootEl and roadRoot fields the type declares,
    /// using objects from the given garage.
    /// </summary>
    static T Button<T>(Scenes.Garage g) where T : Component
    {
        T b = Scenes.Tex(typeof(T).Name, null).gameObject.AddComponent<T>();
        // GetField returns null when T has no public field of that name, so the null-conditional
        // skips the assignment instead of throwing. This lets one helper serve buttons that need
        // only some of these references.
        typeof(T).GetField("guiCamera")?.SetValue(b, g.guiCamera.GetComponent<Camera>());
        typeof(T).GetField("settingsRootEl")?.SetValue(b, g.settings.GetComponent<GUITexture>());
        typeof(T).GetField("roadRoot")?.SetValue(b, g.roadSelect);
        return b;
    }

    /// <summary>
    /// Returns the index of the one active screen and checks the layout rule the menu keeps: the
    /// shown screen sits at x 0 and every hidden one at x 2.
    /// </summary>
    static int Shown(Scenes.Garage g)
    {
        GameObject[] screens = g.guiStart.guiScreens;
        // Fails first when no screen or several screens are active, so FindIndex below never
        // returns -1.
        Assert.Single(screens, s => s.activeSelf);
        int i = Array.FindIndex(screens, s => s.activeSelf);
        Assert.Equal(0, screens[i].transform.position.x);
        Assert.All(screens.Where(s => !s.activeSelf), s => Assert.Equal(2, s.transform.position.x));
        return i;
    }

    [Fact]
    public void MenuOpensOnTheFirstScreen()
    {
        Scenes.Garage g = Garage();
        Assert.Equal(0, Shown(g));
        // Tutorial overlays start hidden and parked at x 4, away from both the shown screen at 0
        // and the hidden screens at 2.
        Assert.All(g.guiStart.tutorialScreens, t => Assert.False(t.activeSelf));
        Assert.All(g.guiStart.tutorialScreens, t => Assert.Equal(4, t.transform.position.x));
    }

    [Fact]
    public void MenuButtonsMoveBetweenScreensAndSetTheOrbit()
    {
        Scenes.Garage g = Garage();
        GUIGotoMenu2 menu2 = Button<GUIGotoMenu2>(g);
        // With animateFlag set to "true", the click is expected to open screen 1, enable the
        // orbit, raise its vertical limit to 55 and play DistanceAnimation on the GUI camera.
        menu2.animateFlag = "true";
        g.orbit.enabled = false;
        Click(menu2.gameObject);
        Assert.Equal(1, Shown(g));
        Assert.True(g.orbit.enabled);
        Assert.Equal(55, g.orbit.yMaxLimit);
        Assert.Equal("DistanceAnimation", g.guiCamera.GetComponent<Animation>().played.Last());

        // The distance is moved before going back to screen 0, where the vertical limit returns to
        // 20 and DistanceOutAnimation plays.
        g.orbit.distance = 8;
        Click(Button<GUIGotoMenu1>(g).gameObject);
        Assert.Equal(0, Shown(g));
        Assert.Equal(20, g.orbit.yMaxLimit);
        Assert.Equal("DistanceOutAnimation", g.guiCamera.GetComponent<Animation>().played.Last());

        // GUIGotoMenu5 opens screen 4, and GUIGotoMenu6 opens screen 5 while hiding the object in
        // its selfBox field.
        Click(Button<GUIGotoMenu5>(g).gameObject);
        Assert.Equal(4, Shown(g));
        GUIGotoMenu6 menu6 = Button<GUIGotoMenu6>(g);
        menu6.selfBox = Scenes.Obj("self_box");
        Click(menu6.gameObject);
        Assert.Equal(5, Shown(g));
        Assert.False(menu6.selfBox.activeSelf);
    }

    [Fact]
    public void HighScoresShowAndTheModeScreenNeedsAnOwnedCar()
    {
        // Seeds the two-way best score before the garage is built. The one-way score stays unset
        // and is expected to read 0.
        PlayerPrefs.SetInt("HIHG_SCORE_TWO_WAY", 1300);
        Scenes.Garage g = Garage();
        GUIGotoMenu3 menu3 = Button<GUIGotoMenu3>(g);
        menu3.oneWayText = Scenes.Text("one_way", null);
        menu3.twoWayText = Scenes.Text("two_way", null);
        menu3.timeText = Scenes.Text("time", null);
        // Stepping to the next car and letting a frame pass selects a car that is not owned. The
        // mode screen then refuses to open and screen 0 stays shown, although the score texts are
        // already filled.
        Click(g.nextCar);
        Frames();
        Click(menu3.gameObject);
        Assert.Equal("1300", menu3.twoWayText.text);
        Assert.Equal("0", menu3.oneWayText.text);
        Assert.Equal(0, Shown(g));
        // Going back to the first car lets the same button open screen 2.
        Click(g.prevCar);
        Frames();
        Click(menu3.gameObject);
        Assert.Equal(2, Shown(g));
    }

    [Fact]
    public void PickingAGameModeSavesOnlyKnownModes()
    {
        Scenes.Garage g = Garage();
        GUIGotoMenu3_1 mode = Button<GUIGotoMenu3_1>(g);
        mode.gameMode = "TWO_WAY";
        Click(mode.gameObject);
        Assert.Equal("TWO_WAY", PlayerPrefs.GetString("GAME_MODE"));
        // A valid mode also moves on to screen 6.
        Assert.Equal(6, Shown(g));
        // FAST is not an accepted mode, so the click leaves the saved TWO_WAY value in place.
        mode.gameMode = "FAST";
        Click(mode.gameObject);
        Assert.Equal("TWO_WAY", PlayerPrefs.GetString("GAME_MODE"));
    }

    [Fact]
    public void SunnyWeatherIsSavedAndOpensTheRoadScreen()
    {
        Scenes.Garage g = Garage();
        Click(g.sunny);
        Assert.Equal("SUNNY", PlayerPrefs.GetString("WEATHER_MODE"));
        Assert.Equal(3, Shown(g));
        // Picking the free weather records no interstitial call.
        Assert.Empty(Calls("showInterstitial"));
    }

    [Fact]
    public void LockedWeatherIsUnlockedOnceThroughItsDialogThenPicked()
    {
        PlayerPrefs.SetInt("EXECUTE_COUNT", 3);
        // The balance of 35000 is below the 50.000 snowy price, so the first tap opens the credits
        // box instead of the unlock dialog.
        PlayerPrefs.SetInt("USER_MONEY", 35000);
        Scenes.Garage g = Garage();
        // Holds the dialog's first GUIText so each unlock prompt's price can be read.
        GUIText text = (GUIText)g.modeDialog.GetComponentsInChildren(typeof(GUIText))[0];
        Click(g.snowy);
        Assert.True(g.creditsBox.activeSelf);
        Assert.False(g.modeDialog.activeSelf);
        // addCredit raises the balance to 85000, as asserted after the dialog is declined, which
        // now covers the price.
        Click(g.addCredit);
        Click(g.snowy);
        Assert.True(g.modeDialog.activeSelf);
        Assert.Equal("Are you sure unlock this mode 50.000$ ?", text.text);
        // Declining closes the dialog without charging or unlocking, so money stays at 85000 and
        // SNOWY_MODE keeps its OFF default.
        Click(g.modeNo);
        Assert.False(g.modeDialog.activeSelf);
        Assert.Equal(85000, PlayerPrefs.GetInt("USER_MONEY"));
        Assert.Equal("OFF", PlayerPrefs.GetString("SNOWY_MODE", "OFF"));
        Click(g.snowy);
        // Confirming charges 85000 - 50000 = 35000 and unlocks only snowy. The weather is not
        // picked yet, and screen 0 stays shown until snowy is tapped again.
        Click(g.modeYes);
        Assert.Equal(35000, PlayerPrefs.GetInt("USER_MONEY"));
        Assert.False(g.modeDialog.activeSelf);
        Assert.Equal("OFF", PlayerPrefs.GetString("RAINY_MODE", "OFF"));
        Assert.Equal("", PlayerPrefs.GetString("WEATHER_MODE"));
        Assert.Equal(0, Shown(g));
        Click(g.snowy);
        Assert.Equal("SNOWY", PlayerPrefs.GetString("WEATHER_MODE"));
        Assert.Equal(3, Shown(g));

        // A second credit brings 35000 back to 85000. Rainy costs 25.000, which leaves 60000 after
        // confirming.
        Click(g.addCredit);
        Click(g.rainy);
        Assert.Equal("Are you sure unlock this mode 25.000$ ?", text.text);
        Click(g.modeYes);
        Assert.Equal(60000, PlayerPrefs.GetInt("USER_MONEY"));
        // An unlocked weather is picked directly, with no dialog and no further charge.
        Click(g.rainy);
        Assert.False(g.modeDialog.activeSelf);
        Assert.Equal("RAINY", PlayerPrefs.GetString("WEATHER_MODE"));
        Assert.Equal(60000, PlayerPrefs.GetInt("USER_MONEY"));
        Assert.Equal(6, Calls("showInterstitial").Length);

        // With RAINY still saved, the race built next is expected to turn on its rain particle
        // object.
        Engine.Reset();
        Scenes.Race race = Scenes.BuildRace();
        Frames();
        Assert.True(race.Movement.rainParticle.activeSelf);
    }

    [Fact]
    public void TutorialsShowAndHideByName()
    {
        Scenes.Garage g = Garage();
        ShowTutorialScreen show = Button<ShowTutorialScreen>(g);
        HideTutorialScreen hide = Button<HideTutorialScreen>(g);
        // Both scripts target the same tutorial by name. That name maps to tutorialScreens[4] and
        // to the screen beneath it, guiScreens[6].
        show.screenName = hide.screenName = "menu_screen_3_1_tutorial";
        Click(show.gameObject);
        Assert.True(g.guiStart.tutorialScreens[4].activeSelf);
        // While the tutorial is shown it takes x 0 and the screen beneath is pushed to x 4. Hiding
        // the tutorial reactivates that screen.
        Assert.Equal(0, g.guiStart.tutorialScreens[4].transform.position.x);
        Assert.Equal(4, g.guiStart.guiScreens[6].transform.position.x);
        Click(hide.gameObject);
        Assert.False(g.guiStart.tutorialScreens[4].activeSelf);
        Assert.True(g.guiStart.guiScreens[6].activeSelf);
        // A name with no matching tutorial shows nothing.
        show.screenName = "menu_screen_9_tutorial";
        Click(show.gameObject);
        Assert.All(g.guiStart.tutorialScreens, t => Assert.False(t.activeSelf));
    }

    [Fact]
    public void DraggingOrbitsTheCameraUpToTheLimitUnlessATextIsPressed()
    {
        Scenes.Garage g = Garage();
        // Going to screen 0 sets the vertical orbit limit to 20, which caps the drag below.
        Click(Button<GUIGotoMenu1>(g).gameObject);
        // One moved touch of (60, 100) turns the camera to yaw 30, while the pitch stops at the 20
        // degree limit and the camera stays 10 units from the origin.
        Input.touches = new[] { new UnityEngine.Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(60, 100) } };
        Frames();
        Transform cam = g.guiCamera.transform;
        Assert.Equal(20, cam.eulerAngles.x, 2);
        Assert.Equal(30, cam.eulerAngles.y, 2);
        Assert.Equal(10, cam.position.magnitude, 3);

        GUIAligmentText label = Scenes.Text("label", null).gameObject.AddComponent<GUIAligmentText>();
        label.guiCamera = g.guiCamera.GetComponent<Camera>();
        // Pressing a text label clears the orbit's actionFlag, so the next drag leaves the yaw at
        // 30. Releasing the label sets the flag again.
        label.gameObject.SendMessage("OnMouseDown");
        Assert.False(g.orbit.actionFlag);
        Input.touches = new[] { new UnityEngine.Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(60, 0) } };
        Frames();
        Assert.Equal(30, cam.eulerAngles.y, 2);
        label.gameObject.SendMessage("OnMouseUp");
        Assert.True(g.orbit.actionFlag);
    }

    [Fact]
    public void VolumeIsRestoredAndStepsByTenWithinTheRange()
    {
        // Sound is saved at the maximum of 100 and music at 10. The garage applies the music value
        // at start as volume 0.1.
        PlayerPrefs.SetInt("SETTINGS_SOUND_VALUE", 100);
        PlayerPrefs.SetInt("SETTINGS_MUSIC_VALUE", 10);
        Scenes.Garage g = Garage();
        AudioSource music = g.guiCamera.GetComponent<AudioSource>();
        Assert.Equal(0.1f, music.volume, 3);
        // The sound bar starts at width 0 and grows over frames. After 31 frames it reaches 316,
        // the width for 100.
        Assert.Equal(0, g.settings.soundBar.pixelInset.width);
        Frames(31);
        Assert.Equal(316, g.settings.soundBar.pixelInset.width, 2);
        Assert.True(music.isPlaying);

        // Increasing at 100 keeps the value at 100, since values are held within 0..100 in steps
        // of 10.
        Click(Button<IncreaseSoundValue>(g).gameObject);
        Assert.Equal(100, PlayerPrefs.GetInt("SETTINGS_SOUND_VALUE"));
        Click(Button<DecreaseSoundValue>(g).gameObject);
        Assert.Equal(90, PlayerPrefs.GetInt("SETTINGS_SOUND_VALUE"));
        // Bar width is the value times 3.16: 90 gives 284.4, 10 gives 31.6 and 100 gives 316.
        Assert.Equal(284.4f, g.settings.soundBar.pixelInset.width, 2);
        GameObject down = Button<DecreaseMusicValue>(g).gameObject;
        // Two decreases from 10 stop at 0 rather than reaching -10, and the volume follows to 0.
        Click(down);
        Click(down);
        Assert.Equal(0, PlayerPrefs.GetInt("SETTINGS_MUSIC_VALUE"));
        Assert.Equal(0, music.volume);
        GameObject up = Button<IncreaseMusicValue>(g).gameObject;
        Click(up);
        Assert.Equal(10, PlayerPrefs.GetInt("SETTINGS_MUSIC_VALUE"));
        Assert.Equal(31.6f, g.settings.musicBar.pixelInset.width, 2);
        // Ten more increases from 10 would reach 110 but stop at 100, which is volume 1.
        for (int i = 0; i < 10; i++) Click(up);
        Assert.Equal(100, PlayerPrefs.GetInt("SETTINGS_MUSIC_VALUE"));
        Assert.Equal(1f, music.volume, 3);
    }

    [Fact]
    public void EffectsToggleEveryLensFlareEvenOnHiddenLights()
    {
        Scenes.Garage g = Garage();
        Assert.Equal("On", g.settings.effectsCheckText.text);
        GameObject light = GameObject.Find("direct_light");
        // The light's object is deactivated first, so the toggle must also reach lens flares on
        // inactive objects.
        light.active = false;
        Click(Button<SwitchEffects>(g).gameObject);
        Assert.Equal("Off", g.settings.effectsCheckText.text);
        Assert.Equal("OFF", PlayerPrefs.GetString("SETTINGS_EFFECTS"));
        // After switching off, the label reads Off, OFF is saved and the passive check texture is
        // enabled.
        Assert.True(g.settings.effectsCheckPassive.enabled);
        Assert.False(light.GetComponent<LensFlare>().enabled);
    }

    [Fact]
    public void ControlsAreChosenAndSaved()
    {
        Scenes.Garage g = Garage();
        // Sensor is selected when no mode is saved. Each choice enables its own check texture,
        // disables the other one and saves its name.
        Assert.True(g.settings.sensorCheckActive.enabled);
        Click(Button<SelectAnalog>(g).gameObject);
        Assert.True(g.settings.analogCheckActive.enabled);
        Assert.False(g.settings.sensorCheckActive.enabled);
        Assert.Equal("ANALOG", PlayerPrefs.GetString("CONTROLLER_MODE"));
        Click(Button<SelectSensor>(g).gameObject);
        Assert.True(g.settings.sensorCheckActive.enabled);
        Assert.Equal("SENSOR", PlayerPrefs.GetString("CONTROLLER_MODE"));
    }

    [Fact]
    public void RoadsWrapBothWaysAndShowTheLock()
    {
        Scenes.Garage g = Garage();
        // URBAN is the first road and is unlocked. SEA SIDE is locked, priced at 50.000, and shows
        // road_2's texture.
        Assert.Equal("URBAN", g.roads.roadNameText.text);
        Assert.False(g.roads.roadLockGUI.enabled);
        GameObject next = Button<NextRoad>(g).gameObject, prev = Button<PrevRoad>(g).gameObject;
        Click(next);
        Assert.Equal("SEA SIDE", g.roads.roadNameText.text);
        Assert.True(g.roads.roadLockGUI.enabled);
        Assert.Equal("50.000", g.roads.roadPriceText.text);
        Assert.True(GameObject.Find("road_2").GetComponent<GUITexture>().enabled);
        Assert.False(GameObject.Find("road_1").GetComponent<GUITexture>().enabled);
        // LEVEL_INDEX follows the selected road, which is 1 for SEA SIDE.
        Assert.Equal(1, PlayerPrefs.GetInt("LEVEL_INDEX"));
        // With three roads, two more steps wrap from index 1 through 2 back to URBAN at 0, and one
        // step back wraps to CITY at index 2.
        Click(next);
        Click(next);
        Assert.Equal("URBAN", g.roads.roadNameText.text);
        Click(prev);
        Assert.Equal("CITY", g.roads.roadNameText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("LEVEL_INDEX"));
    }

    [Fact]
    public void BuyingARoadAsksForItsPriceThenUnlocksIt()
    {
        // 60000 covers the 50.000 SEA SIDE price and leaves 10000 after the purchase.
        PlayerPrefs.SetInt("USER_MONEY", 60000);
        Scenes.Garage g = Garage();
        GameObject next = Button<NextRoad>(g).gameObject;
        Click(next);
        // The buy button opens the confirm dialog with the price text and stores that price in
        // ROAD_MONEY.
        Click(g.buyRoad);
        Assert.True(g.roadDialog.activeSelf);
        Assert.Equal("Are you sure buy this road to 50.000 $ ?", g.roads.dialogText.text);
        Assert.Equal(50000, PlayerPrefs.GetInt("ROAD_MONEY"));
        // Pressing next while the dialog is open does not change the road, so the purchase still
        // targets SEA SIDE.
        Click(next);
        Assert.Equal("SEA SIDE", g.roads.roadNameText.text);
        // The OK object gets BuyRoadOkNo, pointed at the road selector, and BuyRoadDecMoney,
        // pointed at the car container. One click is then expected to mark ROAD_2_AVAILABLE as
        // ACTIVE, hide the lock, leave 10000 and close the dialog.
        GameObject ok = Scenes.Obj("road_ok", g.roadDialog);
        ok.AddComponent<BuyRoadOkNo>().roads = g.roadSelect;
        ok.AddComponent<BuyRoadDecMoney>().carContainer = g.carContainer;
        Click(ok);
        Assert.Equal("ACTIVE", PlayerPrefs.GetString("ROAD_2_AVAILABLE"));
        Assert.False(g.roads.roadLockGUI.enabled);
        Assert.Equal(10000, PlayerPrefs.GetInt("USER_MONEY"));
        Assert.False(g.roadDialog.activeSelf);

        // With 10000 left, buying the next road opens the credits box. A BuyRoadOkNo with type
        // false closes it and leaves ROAD_3_AVAILABLE at PASSIVE.
        Click(next);
        Click(g.buyRoad);
        Assert.True(g.creditsBox.activeSelf);
        GameObject no = Scenes.Obj("road_no");
        BuyRoadOkNo cancel = no.AddComponent<BuyRoadOkNo>();
        cancel.roads = g.roadSelect;
        cancel.type = false;
        Click(no);
        Assert.False(g.creditsBox.activeSelf);
        Assert.Equal("PASSIVE", PlayerPrefs.GetString("ROAD_3_AVAILABLE"));
    }

    [Fact]
    public void StartingARaceShowsTheLoadingScreenAndLoadsTheLevel()
    {
        Scenes.Garage g = Garage();
        // Play on an unlocked road shows the loading screen. Two frames later the car container is
        // gone and the bar width lies within 1..1120, and four frames after that the all_road
        // level is loaded.
        Click(g.play);
        Assert.True(g.loading.gameObject.activeSelf);
        Frames(2);
        // Assert.False on a UnityEngine object uses Unity's bool conversion, which is false once
        // the object is destroyed.
        Assert.False(g.carContainer);
        Assert.InRange(g.loading.bar_width, 1, 1120);
        Frames(4);
        Assert.Equal("all_road", Application.loadedLevelName);
    }

    [Fact]
    public void ALockedRoadAsksToBuyItInstead()
    {
        Scenes.Garage g = Garage();
        // The locked road first opens the credits box. With 100000 saved, play opens the buy
        // dialog instead, and no level loads even after six frames.
        Click(Button<NextRoad>(g).gameObject);
        Click(g.play);
        Assert.True(g.creditsBox.activeSelf);
        PlayerPrefs.SetInt("USER_MONEY", 100000);
        Click(g.play);
        Assert.True(g.roadDialog.activeSelf);
        Assert.Equal("Are you sure buy this road to 100.000 $ ?", g.roads.dialogText.text);
        Frames(6);
        Assert.Equal("", Application.loadedLevelName);
    }

    [Fact]
    public void TheLoadingBarEasesTowardTheProgress()
    {
        LoadingScreen loading = Scenes.Loading();
        loading.gameObject.active = true;
        Frames();
        // The background fills the 1120 design width, with a height of 0.6669922 times that width,
        // and the text sits at x 720.
        Assert.Equal(new Rect(0, 0, 1120, 0.6669922f * 1120), loading.background.GetComponent<GUITexture>().pixelInset);
        Assert.Equal(720, loading.text.GetComponent<GUITexture>().pixelInset.x);
        // recentUpdate(0.5) sets the progress. One frame later the bar has eased to width 87.5
        // rather than jumping to its target.
        loading.recentUpdate(0.5f);
        Frames();
        Assert.Equal(87.5f, loading.bar.GetComponent<GUITexture>().pixelInset.width, 3);
    }

    [Fact]
    public void PalettesToggleBetweenGroundAndRaised()
    {
        GameObject color = Scenes.Obj("color_palette"), engine = Scenes.Obj("engine_palette");
        SwicthColorPalette colorButton = Scenes.Script<SwicthColorPalette>("color_button");
        SwitchEnginePalette engineButton = Scenes.Script<SwitchEnginePalette>("engine_button");
        // Both buttons share the same two palettes, so each one sees the state the other left.
        colorButton.colorPalette = engineButton.colorPalette = color;
        colorButton.enginePalette = engineButton.enginePalette = engine;
        // A language that writes 0.2 as "0,2" toggles them the same way.
        InCulture("de-DE", () =>
        {
            // Tapping color raises both palettes to y 0.2, and tapping it again lowers color to 0.
            // Engine then lowers engine to 0 and raises color back to 0.2.
            Click(colorButton.gameObject);
            Assert.Equal(0.2f, color.transform.position.y);
            Assert.Equal(0.2f, engine.transform.position.y);
            Click(colorButton.gameObject);
            Assert.Equal(0, color.transform.position.y);
            Click(engineButton.gameObject);
            Assert.Equal(0, engine.transform.position.y);
            Assert.Equal(0.2f, color.transform.position.y);
        });
    }

    [Fact]
    public void TheHotOfferCountsDownWithinFortyEightHours()
    {
        // The start stored on the first run still reads after the device's language changes.
        InCulture("th-TH", () =>
        {
            // The first offer runs under th-TH, whose default calendar is the Thai Buddhist one,
            // and stores its start time. The second offer reads that time under en-US.
            Scenes.Script<HotOffer>("first_offer").timerText = Scenes.Obj("first_text").AddComponent<GUIText>();
            Frames();
        });
        HotOffer again = null;
        InCulture("en-US", () =>
        {
            again = Scenes.Script<HotOffer>("offer_again");
            again.timerText = again.gameObject.AddComponent<GUIText>();
            Frames();
        });
        // A fresh start leaves just under 48 hours, so the timer begins with 47:59.
        Assert.StartsWith("47:59:", again.timerText.text);

        // The time is stored in the invariant culture. A start 1 h 30 min 20 s ago leaves 46:29:40
        // of the 48 hours.
        PlayerPrefs.SetString("OFFER_TIME", DateTime.Now.AddHours(-1.5).AddSeconds(-20).ToString(CultureInfo.InvariantCulture));
        HotOffer offer = Scenes.Script<HotOffer>("hot_offer");
        offer.timerText = offer.gameObject.AddComponent<GUIText>();
        Frames();
        Assert.True(offer.gameObject.activeSelf);
        Assert.StartsWith("46:29:", offer.timerText.text);

        // 49 hours ago is past the 48-hour window, so the offer hides itself.
        PlayerPrefs.SetString("OFFER_TIME", DateTime.Now.AddHours(-49).ToString(CultureInfo.InvariantCulture));
        HotOffer late = Scenes.Script<HotOffer>("late_offer");
        late.timerText = late.gameObject.AddComponent<GUIText>();
        Frames();
        Assert.False(late.gameObject.activeSelf);
    }

    static DailyRewards Rewards(double daysAgo)
    {
        // Stores a start time daysAgo in the past, in invariant format, under the same OFFER_TIME
        // key the hot offer uses.
        PlayerPrefs.SetString("OFFER_TIME", DateTime.Now.AddDays(-daysAgo).ToString(CultureInfo.InvariantCulture));
        DailyRewards rewards = Scenes.Script<DailyRewards>("daily_rewards");
        rewards.rewardsIcons = new GameObject[10];
        rewards.rewardUsed = new GameObject[10];
        rewards.rewardUnused = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Icon i pays 100 * (i + 1), so day 2 pays 300. Each icon gets hidden used and unused
            // markers under the rewards screen.
            UseRewards icon = Scenes.Script<UseRewards>("icon_" + i, rewards.gameObject);
            icon.index = i;
            icon.money = 100 * (i + 1);
            icon.rewardsScreen = rewards.gameObject;
            rewards.rewardsIcons[i] = icon.gameObject;
            rewards.rewardUsed[i] = Scenes.Obj("used_" + i, rewards.gameObject, null, false);
            rewards.rewardUnused[i] = Scenes.Obj("unused_" + i, rewards.gameObject, null, false);
        }
        return rewards;
    }

    [Fact]
    public void DailyRewardsMarkThePastDaysAndPayToday()
    {
        PlayerPrefs.SetString("REWARDS_0", "USED");
        // A start 2.7 days ago makes day index 2 today. Day 0 was marked used, day 1 was missed
        // and shows unused, and day 2 shows neither marker.
        DailyRewards rewards = Rewards(2.7);
        // The stored offer time reads the same under another device language.
        InCulture("th-TH", () => Frames());
        Assert.True(rewards.rewardUsed[0].activeSelf);
        Assert.True(rewards.rewardUnused[1].activeSelf);
        Assert.False(rewards.rewardUsed[2].activeSelf || rewards.rewardUnused[2].activeSelf);
        // Tapping a past day does nothing. Tapping today's icon saves REWARDS_2 as USED, hides the
        // screen and sends 300 to increaseCredit.
        Click(rewards.rewardsIcons[1]);
        Assert.True(rewards.gameObject.activeSelf);
        Click(rewards.rewardsIcons[2]);
        Assert.Equal("USED", PlayerPrefs.GetString("REWARDS_2"));
        Assert.False(rewards.gameObject.activeSelf);
        Assert.Equal(new[] { "300" }, Assert.Single(Calls("increaseCredit")).args[0]);
    }

    [Fact]
    public void DailyRewardsHideWhenTodayIsUsedOrTheTenDaysArePast()
    {
        // A start 3.2 days ago makes day 3 today, which is already USED, so the screen hides. At
        // 10.5 days all ten days are past, and the screen hides too.
        PlayerPrefs.SetString("REWARDS_3", "USED");
        DailyRewards used = Rewards(3.2);
        Frames();
        Assert.False(used.gameObject.activeSelf);
        DailyRewards past = Rewards(10.5);
        Frames();
        Assert.False(past.gameObject.activeSelf);
    }

    static RateScreen Rate()
    {
        // The rate script sits on a camera object, and both of its screens start inactive.
        GameObject cam = Scenes.Obj("menu_camera");
        cam.AddComponent<Camera>();
        RateScreen rate = cam.AddComponent<RateScreen>();
        rate.rateScreen = Scenes.Obj("rate_screen", null, null, false);
        rate.exitScreen = Scenes.Obj("exit_screen", null, null, false);
        return rate;
    }

    [Fact]
    public void TheRatePromptShowsOnTheThirdStartAndTheBackKeyClosesIt()
    {
        // With a saved count of 3 the prompt shows, and the count is advanced to 4.
        PlayerPrefs.SetInt("EXECUTE_COUNT", 3);
        RateScreen rate = Rate();
        Frames();
        Assert.True(rate.rateScreen.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("EXECUTE_COUNT"));
        // The first back press closes the rate prompt without opening the exit dialog. The second
        // press opens the exit dialog.
        Escape();
        Assert.False(rate.rateScreen.activeSelf);
        Assert.False(rate.exitScreen.activeSelf);
        Escape();
        Assert.True(rate.exitScreen.activeSelf);
    }

    [Fact]
    public void RatingFromThePromptRecordsItAndStopsThePrompt()
    {
        // Confirming calls rateAppFromDialog, saves RATE_FLAG as 1 and hides the prompt. With that
        // flag saved, a later count of 9 shows nothing.
        PlayerPrefs.SetInt("EXECUTE_COUNT", 6);
        RateScreen rate = Rate();
        Frames();
        RateYesNo yes = Scenes.Script<RateYesNo>("rate_yes");
        yes.cam = rate.GetComponent<Camera>();
        yes.type = true;
        Click(yes.gameObject);
        Assert.Single(Calls("rateAppFromDialog"));
        Assert.Equal(1, PlayerPrefs.GetInt("RATE_FLAG"));
        Assert.False(rate.rateScreen.activeSelf);

        Engine.Reset();
        PlayerPrefs.SetInt("EXECUTE_COUNT", 9);
        RateScreen again = Rate();
        Frames();
        Assert.False(again.rateScreen.activeSelf);
    }

    [Fact]
    public void ExitAsksAndQuitsOrHides()
    {
        GameObject exitScreen = Scenes.Obj("exit_screen");
        Exit exit = exitScreen.AddComponent<Exit>();
        // closeExitDialogBox and openExitDialogBox toggle the object the script sits on.
        exit.closeExitDialogBox();
        Assert.False(exitScreen.activeSelf);
        exit.openExitDialogBox();
        Assert.True(exitScreen.activeSelf);
        ExitYesNo no = Scenes.Script<ExitYesNo>("exit_no", exitScreen);
        no.exit_screen = exitScreen;
        // The No button hides the screen without a quit request, while a button with type true
        // requests quit.
        Click(no.gameObject);
        Assert.False(exitScreen.activeSelf);
        Assert.False(Application.quitRequested);
        ExitYesNo yes = Scenes.Script<ExitYesNo>("exit_yes");
        yes.type = true;
        Click(yes.gameObject);
        Assert.True(Application.quitRequested);

        // The back key also closes a rewards screen for today.
        DailyRewards rewards = Rewards(0);
        Frames();
        Assert.True(rewards.gameObject.activeSelf);
        Escape();
        Assert.False(rewards.gameObject.activeSelf);
    }

    [Fact]
    public void SignInLeaderboardAndTheAllCarsAchievement()
    {
        Scenes.Script<GoogleLogin>("login");
        Frames();
        // The sign-in script connects once on its first frame, with currentActivity as the class
        // name.
        Assert.Equal("currentActivity", Assert.Single(Calls("connectGoogleService")).className);
        Click(Scenes.Script<LeaderBoardJNI>("leaderboard").gameObject);
        Assert.Single(Calls("openLeaderboard"));
        GameObject allCars = Scenes.Script<ControlAllCars>("all_cars").gameObject;
        // Owning cars 1 through 6 gives no achievement. Owning car 7 as well triggers exactly one.
        for (int i = 1; i <= 6; i++) PlayerPrefs.SetInt("CAR_" + i + "_AVAILABLE", 1);
        Click(allCars);
        Assert.Empty(Calls("achievement"));
        PlayerPrefs.SetInt("CAR_7_AVAILABLE", 1);
        Click(allCars);
        Assert.Single(Calls("achievement"));
    }

    [Fact]
    public void ShareRateMoreGamesAndLinks()
    {
        // TWO_WAY is shared as Two Way and any other mode as One Way, joined to the score text
        // with a dash. The share goes to facebookShare unless socialPlatform is set to twitter.
        PlayerPrefs.SetString("GAME_MODE", "TWO_WAY");
        ShareJNI share = Scenes.Script<ShareJNI>("share");
        share.scoreTextObject = Scenes.Text("score", null, "1500").gameObject;
        Click(share.gameObject);
        Assert.Equal(new[] { "1500-Two Way" }, Assert.Single(Calls("facebookShare")).args[0]);
        share.socialPlatform = "twitter";
        PlayerPrefs.SetString("GAME_MODE", "RACE");
        Click(share.gameObject);
        Assert.Equal(new[] { "1500-One Way" }, Assert.Single(Calls("twitterShare")).args[0]);

        Click(Scenes.Script<RateJNI>("rate").gameObject);
        Assert.EndsWith("UnityPlayerNativeActivity", Assert.Single(Calls("rateApp")).className);
        Click(Scenes.Script<MoreGames>("more_games").gameObject);
        Assert.Single(Calls("showMoreGames"));
        GotoUrl url = Scenes.Script<GotoUrl>("url");
        // With no urlString set nothing opens. Once it is set, the click opens exactly that URL.
        Click(url.gameObject);
        Assert.Empty(Application.openedURLs);
        url.urlString = "https://example.org/";
        Click(url.gameObject);
        Assert.Equal("https://example.org/", Assert.Single(Application.openedURLs));
    }

    [Fact]
    public void AdsShowOnEarnCreditsAndAfterEveryOtherGameOver()
    {
        Click(Scenes.Script<EarnCredits>("earn").gameObject);
        Click(Scenes.Script<Vungle>("vungle").gameObject);
        // Both buttons call showVungle.
        Assert.Equal(2, Calls("showVungle").Length);
        // Three report screens, at counts 10, 4 and 3, record one video ad and one interstitial.
        // The last one leaves the count at 4, one above the value saved.
        foreach (int count in new[] { 10, 4, 3 })
        {
            PlayerPrefs.SetInt("GAMEOVER_COUNT", count);
            Scenes.Script<ReportScreen>("report");
            Frames();
        }
        Assert.Single(Calls("showVideoAd"));
        Assert.Single(Calls("showInterstitial"));
        Assert.Equal(4, PlayerPrefs.GetInt("GAMEOVER_COUNT"));
    }

    [Fact]
    public void LayoutScalesFromTheDesignWidthAndPlacesByAlignment()
    {
        // Sizes are scaled by 1920 / 1120, so the 200 x 100 box becomes 342.857 x 171.428.
        Screen.width = 1920;
        Screen.height = 1080;
        GUIAligment box = Scenes.Tex("box", null, 0, 0, 200, 100).gameObject.AddComponent<GUIAligment>();
        box.xAligment = "right";
        box.regPointX = "right";
        box.yAligment = "top";
        box.depth = 3;
        GUIAligmentText text = Scenes.Text("text", null).gameObject.AddComponent<GUIAligmentText>();
        text.guiText.fontSize = 40;
        text.marginLeft = 10;
        GUIAligmentText defaultSize = Scenes.Text("default_size_text", null).gameObject.AddComponent<GUIAligmentText>();
        defaultSize.marginLeft = 10;
        FitWindow fit = Scenes.Tex("background", null).gameObject.AddComponent<FitWindow>();
        Frames();
        Rect inset = box.guiTexture.pixelInset;
        Assert.Equal(342.857f, inset.width, 2);
        Assert.Equal(171.428f, inset.height, 2);
        // Right alignment with a right registration point puts x at 1920 - 342.857, stored as
        // 1577. Top alignment puts y at 1080 - 171.428, stored as 908.
        Assert.Equal(1577, inset.x);
        Assert.Equal(908, inset.y);
        // depth sets the z position.
        Assert.Equal(3, box.transform.position.z);
        // Font size 40 scales to 68.57 and is stored as 68. A margin of 10 scales to about 17 past
        // the 960 center, giving 977 whether or not a font size was set.
        Assert.Equal(68, text.guiText.fontSize);
        Assert.Equal(new Vector2(977, 540), text.guiText.pixelOffset);
        Assert.Equal(new Vector2(977, 540), defaultSize.guiText.pixelOffset);
        // FitWindow stretches the texture to the full screen.
        Assert.Equal(new Rect(0, 0, 1920, 1080), fit.guiTexture.pixelInset);
    }

    [Fact]
    public void HoverSwapsTheTextureAndAPressPlaysTheClick()
    {
        GUIHover hover = Scenes.Tex("button", null).gameObject.AddComponent<GUIHover>();
        hover.gameObject.AddComponent<AudioSource>();
        hover.normalTexture = new Texture2D(1, 1) { name = "normal" };
        hover.hoverTexture = new Texture2D(1, 1) { name = "hover" };
        hover.guiTexture.texture = hover.normalTexture;
        // Entering and pressing show the hover texture, while exiting and releasing restore the
        // normal one. A press also plays the attached AudioSource.
        hover.gameObject.SendMessage("OnMouseEnter");
        Assert.Same(hover.hoverTexture, hover.guiTexture.texture);
        hover.gameObject.SendMessage("OnMouseExit");
        Assert.Same(hover.normalTexture, hover.guiTexture.texture);
        hover.gameObject.SendMessage("OnMouseDown");
        Assert.Same(hover.hoverTexture, hover.guiTexture.texture);
        Assert.True(hover.audio.isPlaying);
        hover.gameObject.SendMessage("OnMouseUp");
        Assert.Same(hover.normalTexture, hover.guiTexture.texture);
    }

    [Fact]
    public void SmallEffectsSpinEaseHideAndShow()
    {
        Rotate spin = Scenes.Script<Rotate>("spinner");
        // A y speed of 30 adds 15 degrees over the 15 frames below.
        spin.speed = new Vector3(0, 30, 0);
        CameraAxsis axis = Scenes.Script<CameraAxsis>("axis");
        axis.target = Scenes.Obj("target");
        // With the target at x 10, one frame moves the axis object only to x 0.28, an eased step
        // toward it.
        axis.target.transform.localPosition = new Vector3(10, 0, 0);
        DestroyCountdown countdown = Scenes.Script<DestroyCountdown>("countdown");
        ContinueDrive drive = Scenes.Script<ContinueDrive>("continue");
        drive.dialogBox = Scenes.Obj("continue_dialog", null, null, false);
        Frames();
        float start = spin.transform.eulerAngles.y;
        Assert.Equal(0.28f, axis.transform.localPosition.x, 4);
        Frames(15);
        Assert.Equal(start + 15f, spin.transform.eulerAngles.y, 2);
        Assert.True(countdown.gameObject.activeSelf);
        // The countdown object stays active until activeFlag is set, then disappears after one
        // frame.
        countdown.activeFlag = true;
        Frames();
        Assert.False(countdown.gameObject.activeSelf);
        // Clicking continue opens its dialog box.
        Click(drive.gameObject);
        Assert.True(drive.dialogBox.activeSelf);
    }
}
