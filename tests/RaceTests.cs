/*
 * Tests the race scene with xUnit. Each test writes PlayerPrefs, builds the scene with Race(),
 * then feeds it frames, held keys, touches, clicks and trigger messages, and checks scene objects,
 * saved prefs and recorded calls. The static helpers at the top find the player's body, the
 * traffic cars and the road pieces by name or tag. They also script moves that many tests share:
 * crashing into a car, holding the throttle while the road is extended, and rolling a lucky bonus
 * and pressing its button. Race() reads prefs when it builds the scene, so tests write them before
 * that call.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
    /// <summary>
    /// Expression-bodied properties run their lookup on every read. Body, Cars and Roads therefore
    /// reflect the scene at that moment, and a test that needs a stable set copies Cars into a
    /// local array first.
    /// </summary>
    static Collider Body => GameObject.Find("tracker/MainCarBody").GetComponent<Collider>();
    static GameObject[] Cars => GameObject.FindGameObjectsWithTag("TrafficCarPrefab");
    static GameObject[] Roads => GameObject.FindGameObjectsWithTag("Road");

    /// <summary>
    /// Sends the car's "crash" child a trigger enter from the player's main body collider. That is
    /// the same message a real collision delivers, so game-over handling runs as in play.
    /// </summary>
    static void Crash(GameObject car) => GameObject.Find(car.name + "/crash").SendMessage("OnTriggerEnter", Body);

    /// <summary>
    /// Builds a pickup with the given tag. The Collider lets it be passed to OnTriggerEnter, and
    /// the Animation records clips such as "BonusDestroy" that the pickup tests read back.
    /// </summary>
    static GameObject Bonus(string tag)
    {
        GameObject bonus = Scenes.Obj(tag, null, tag);
        bonus.AddComponent<Collider>();
        bonus.AddComponent<Animation>();
        return bonus;
    }

    /// <summary>Holds the up arrow, reaching a road end every second so the road keeps growing.</summary>
    static void Drive(Scenes.Race race, int frames, System.Action<int> eachFrame = null)
    {
        // The loop counts from 1, so the road end is hit on frames 30, 60, 90 and so on. A
        // 90-frame drive therefore extends the road three times. The key is released afterwards so
        // later frames coast.
        Input.heldKeys.Add(KeyCode.UpArrow);
        for (int i = 1; i <= frames; i++)
        {
            if (i % 30 == 0) race.Tracker.SendMessage("OnTriggerEnter", race.roadEnd.GetComponent<Collider>());
            Frames();
            eachFrame?.Invoke(i);
        }
        Input.heldKeys.Remove(KeyCode.UpArrow);
    }

    /// <summary>A lucky pickup's roll shows a bonus button, which is then touched.</summary>
    static void Use(Scenes.Race race, GameObject button, int roll)
    {
        // The roll picks which button appears. The tests here use 100 for the jet, 600 for the
        // death bonus and 900 for the missile strike. One frame is run before the touch so the
        // button is active when it is touched.
        race.Movement.getLucky(roll);
        Frames();
        Touch(button);
    }

    /// <summary>
    /// Single throws unless the road has exactly one direct child named "node". A malformed road
    /// prefab therefore fails loudly instead of being placed at a wrong point.
    /// </summary>
    static Transform Node(GameObject road) => road.transform.Cast<Transform>().Single(t => t.name == "node");

    /// <summary>
    /// Tests that never set USER_MONEY expect 5000 once the race has started. Payouts are checked
    /// as differences from that amount.
    /// </summary>
    static int Money => PlayerPrefs.GetInt("USER_MONEY");

    [Fact]
    public void TheRaceStartsWithTheChosenCarItsPaintWeatherAndRoad()
    {
        // These prefs pick the third car (ID_KEY 2 selects trackers[2]), its body and reflection
        // colours, and rain. Only one tracker may stay active.
        PlayerPrefs.SetInt("ID_KEY", 2);
        PlayerPrefs.SetString("CAR_3_COLOR", "be0000");
        PlayerPrefs.SetString("CAR_3_REFCOLOR", "3c0000");
        PlayerPrefs.SetString("WEATHER_MODE", "RAINY");
        PlayerPrefs.SetInt("USER_MONEY", 7000);
        Scenes.Race race = Race();
        Assert.Single(race.trackers, t => t);
        Movement m = race.Movement;
        Assert.Same(race.trackers[2], m.gameObject);
        Assert.Same(m.gameObject, race.gas.GetComponent<Gas>().carContainer);
        Assert.Same(m, race.gas.GetComponent<Gas>().movementComponent);
        Assert.Same(m.skyboxDark, RenderSettings.skybox);
        Assert.True(m.rainParticle.activeSelf);
        Assert.False(m.snowParticle.activeSelf);
        // The hex pair "be" in CAR_3_COLOR is 190, so the red channel must be 190/255 ≈ 0.745,
        // compared to four places.
        Assert.Equal(0xbe / 255f, m.bodyColorMaterial.color.r, 4);
        Assert.Equal(0x3c / 255f, m.bodyColorMaterial.GetColor("_ReflectColor").r, 4);
        GameObject[] roads = Roads;
        Assert.Equal(6, roads.Length);
        // Each of the six starting roads must sit exactly on the previous road's "node" child, so
        // the pieces chain end to end with no gap.
        for (int i = 1; i < 6; i++)
            Assert.Equal(Node(roads[i - 1]).position, roads[i].transform.position);
        Assert.Equal(24, race.traffic.rightWaypoint1.length);
        Assert.Equal(24, race.traffic.leftWaypoint2.length);
        Assert.Equal(100f, PlayerPrefs.GetFloat("GAS"));
        Assert.Equal("7000", m.moneyTextGUI.text);
        Assert.Same(m.transform, race.carDestroyer.GetComponent<SmoothFollow>().target);
    }

    [Fact]
    public void GasSpeedsUpAndBrakingSlowsTheCar()
    {
        Scenes.Race race = Race();
        Movement m = race.Movement;
        // Holds the gas pedal for 60 frames, then samples the speed and checks it is still rising
        // 30 frames later. After those 90 frames the fuel has dropped from 100 to "99.9%".
        Touch(race.gas);
        Frames(60);
        int speed = int.Parse(m.speedLabel.text);
        Frames(30);
        Assert.True(int.Parse(m.speedLabel.text) > speed);
        Assert.True(m.gearSound.audio.plays > 0);
        Assert.Matches("^[0-9]+M$", m.distanceLabel.text);
        Assert.Equal("99.9%", m.gasLabel.text);
        Assert.True(m.transform.position.z > 5);

        speed = int.Parse(m.speedLabel.text);
        Touch(race.gas, TouchPhase.Ended);
        Touch(race.brake);
        Frames(30);
        Assert.True(m.backLightObject.activeSelf);
        Assert.True(int.Parse(m.speedLabel.text) < speed);
        Touch(race.brake, TouchPhase.Ended);
        Assert.False(m.backLightObject.activeSelf);

        // A finger slid off a pedal releases it wherever it lifts.
        Touch(race.brake);
        LiftOutside();
        Assert.False(m.backLightObject.activeSelf);
        Touch(race.gas);
        LiftOutside();
        Assert.Equal(0, m.force);
    }

    [Fact]
    public void HardBrakingAtSpeedLeavesSkidTrails()
    {
        Scenes.Race race = Race();
        Movement m = race.Movement;
        // Each upshift drops the rpm under the next shift point, so no gear is skipped.
        int shifts = 0, lastShift = -1;
        // Counts gear-change sounds as shifts. Two shifts on consecutive frames would show a gear
        // being skipped, so the test fails on that. Three hundred frames must give exactly four
        // shifts.
        Drive(race, 300, frame =>
        {
            if (m.gearSound.audio.plays == shifts) return;
            Assert.NotEqual(lastShift + 1, frame);
            shifts = m.gearSound.audio.plays;
            lastShift = frame;
        });
        Assert.Equal(4, shifts);
        // One frame of the down arrow at full speed must start the skid sound and spawn exactly
        // one child, named "left_trail", under the left trail container.
        Input.heldKeys.Add(KeyCode.DownArrow);
        Frames();
        Assert.True(m.skidmarkSound.audio.isPlaying);
        Assert.Equal("left_trail", Assert.Single(m.leftTrailContainer.transform.Cast<Transform>()).name);
    }

    [Fact]
    public void SteeringMovesTheCarUpToTheRoadEdgeWhereItSparks()
    {
        Scenes.Race race = Race();
        Movement m = race.Movement;
        // A tilt of x = 1 steers right. After 90 frames the car has moved but not reached the
        // edge. After 600 more frames it is clamped at exactly 5.25, with the right spark and the
        // side-crash sound on.
        Input.acceleration = new Vector3(1, 0, 0);
        Drive(race, 90);
        float x = m.carContainer.transform.localPosition.x;
        Assert.InRange(x, 0.01f, 5.25f);
        Drive(race, 600);
        Assert.Equal(5.25f, m.carContainer.transform.localPosition.x);
        Assert.True(m.rightSpark.activeSelf);
        Assert.True(m.sideCrashSound.audio.isPlaying);
    }

    [Fact]
    public void TheWheelSteersInAnalogMode()
    {
        PlayerPrefs.SetString("CONTROLLER_MODE", "ANALOG");
        Scenes.Race race = Race();
        Assert.True(race.wheel.activeSelf);
        // Touch Began at (100,100), then moved 50 px right. The wheel position must change by
        // exactly one step of 0.125/40 = 0.003125, however many GUI events ran in that frame.
        Input.touches = new[] { new UnityEngine.Touch { position = new Vector2(100, 100), phase = TouchPhase.Began } };
        Frames();
        Input.touches = new[] { new UnityEngine.Touch { position = new Vector2(150, 100), deltaPosition = new Vector2(50, 0), phase = TouchPhase.Moved } };
        Frames();
        // One move step, taken once however many GUI events the frame has.
        Assert.Equal(0.125f / 40, race.Movement.whellPosX, 6);

        // The finger lifts off the wheel's half of the screen; a new finger then steers.
        LiftOutside();
        float x = race.Movement.whellPosX;
        // fingerId 1 is a new finger after the first one lifted off. The wheel must accept it, and
        // a short drive must then carry the car right of centre.
        Input.touches = new[] { new UnityEngine.Touch { fingerId = 1, position = new Vector2(100, 100), phase = TouchPhase.Began } };
        Frames();
        Input.touches = new[] { new UnityEngine.Touch { fingerId = 1, position = new Vector2(150, 100), deltaPosition = new Vector2(50, 0), phase = TouchPhase.Moved } };
        Frames();
        Assert.True(race.Movement.whellPosX > x);
        Drive(race, 30);
        Assert.True(race.Movement.carContainer.transform.localPosition.x > 0);
    }

    [Fact]
    public void TheRoadGrowsAtEachEndWithBonusesOnEveryFifthPiece()
    {
        Scenes.Race race = Race();
        Collider end = race.roadEnd.GetComponent<Collider>();
        // Three road-end hits bring 9 pieces and no bonus. The fourth adds the tenth piece, at
        // index 9, on the ninth piece's node, carrying 2 or 3 cloned bonus children.
        for (int i = 0; i < 3; i++) race.Tracker.SendMessage("OnTriggerEnter", end);
        Assert.Empty(GameObject.FindGameObjectsWithTag("BonusMoney").Concat(GameObject.FindGameObjectsWithTag("BonusSpeed")));
        race.Tracker.SendMessage("OnTriggerEnter", end);
        GameObject tenth = Roads[9];
        Assert.Equal(Node(Roads[8]).position, tenth.transform.position);
        int bonuses = tenth.transform.Cast<Transform>().Count(t => t.name.EndsWith("(Clone)"));
        Assert.InRange(bonuses, 2, 3);
        // A fifth hit, followed by a frame, still leaves 10 pieces. The count stays at 10 as the
        // road grows, so older pieces are removed while new ones are added.
        race.Tracker.SendMessage("OnTriggerEnter", end);
        Frames();
        Assert.Equal(10, Roads.Length);
    }

    [Fact]
    public void TunnelsStopTheRainAndTheBonuses()
    {
        PlayerPrefs.SetString("WEATHER_MODE", "RAINY");
        Scenes.Race race = Race();
        Movement m = race.Movement;
        // Hit builds a collider tagged for the tunnel. Entering hides the rain and stores
        // BONUS_AVAILABLE "FALSE". Exiting restores both.
        m.gameObject.SendMessage("OnTriggerEnter", Hit("TunnelEnter"));
        Assert.False(m.rainParticle.activeSelf);
        Assert.Equal("FALSE", PlayerPrefs.GetString("BONUS_AVAILABLE"));
        m.gameObject.SendMessage("OnTriggerEnter", Hit("TunnelExit"));
        Assert.True(m.rainParticle.activeSelf);
        Assert.Equal("TRUE", PlayerPrefs.GetString("BONUS_AVAILABLE"));
    }

    [Fact]
    public void TrafficDrivesItsLaneUntilHiddenFrozenOrRemoved()
    {
        Scenes.Race race = Race();
        // direction true is a car driving forward, so its z must grow over 10 frames.
        GameObject car = Cars.First(c => c.GetComponent<TrafficCar>().direction);
        float z = car.transform.position.z;
        Frames(10);
        Assert.True(car.transform.position.z > z);
        TrafficCar tc = car.GetComponent<TrafficCar>();
        // Freezing, and then a body renderer that is not visible, must each hold the car still.
        // The carDestroyer trigger then removes it by the next frame; a destroyed Unity object
        // compares false.
        tc.freezeTrafficFlag = true;
        z = car.transform.position.z;
        Frames(5);
        Assert.Equal(z, car.transform.position.z);
        tc.freezeTrafficFlag = false;
        tc.bodyMesh.GetComponent<Renderer>().isVisible = false;
        Frames(5);
        Assert.Equal(z, car.transform.position.z);
        car.SendMessage("OnTriggerEnter", race.carDestroyer.GetComponent<Collider>());
        Frames();
        Assert.False(car);
    }

    [Fact]
    public void LeftLanesRunBackwardOutsideOneWayMode()
    {
        PlayerPrefs.SetString("GAME_MODE", "TWO_WAY");
        Scenes.Race race = Race();
        // In TWO_WAY mode every "LW" lane car must run backwards (direction false) and every "RW"
        // car forwards.
        TrafficCar[] left = Cars.Select(c => c.GetComponent<TrafficCar>()).Where(t => t.laneName.StartsWith("LW")).ToArray();
        Assert.NotEmpty(left);
        Assert.All(left, t => Assert.False(t.direction));
        Assert.All(Cars.Select(c => c.GetComponent<TrafficCar>()).Where(t => t.laneName.StartsWith("RW")), t => Assert.True(t.direction));

        // One spawned on its lane's newest waypoint aims at the one before and follows the lane back.
        TrafficCar last = ((GameObject)Object.Instantiate(race.trafficPrefab)).GetComponent<TrafficCar>();
        int newest = race.traffic.leftWaypoint1.length - 1;
        last.laneName = "LW1";
        last.allRoads = race.allRoads;
        // Placed on the last waypoint of LW1, the car must target the one before it on the first
        // frame. After 30 frames its index is at least three lower, and nextWaypoint still matches
        // the index.
        last.waypointIndex = (uint)newest;
        Frames();
        Assert.Same(last.allWaypoints[newest - 1], last.nextWaypoint);
        Frames(30);
        Assert.InRange((int)last.waypointIndex, 0, newest - 3);
        Assert.Same(last.allWaypoints[(int)last.waypointIndex], last.nextWaypoint);
        // Console output is captured over a 900-frame drive. Nothing mentioning TrafficCar may be
        // written while the road grows and old pieces go away under moving traffic.
        System.IO.TextWriter output = System.Console.Out;
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        Drive(race, 900);
        System.Console.SetOut(output);
        Assert.DoesNotContain("TrafficCar", log.ToString());

        // Heading 350 back along a lane that bent right at its middle waypoint, a car bends left.
        var lane = new Transform[3];
        // Built from index 2 down. wp1 sits 10 units from wp2 along heading 350 (350 − 35×0). wp0
        // sits 10 units from wp1 along heading 315 (350 − 35×1). Driving back from index 2
        // therefore turns left from 350 towards 315, and after 20 frames the heading must be in
        // 315–349.
        for (int i = 2; i >= 0; i--)
        {
            lane[i] = Scenes.Obj("bend_wp_" + i).transform;
            lane[i].localEulerAngles = new Vector3(0, i == 2 ? 170 : i * 35, 0);
            if (i < 2) lane[i].position = lane[i + 1].position + Quaternion.Euler(0, 350 - 35 * (1 - i), 0) * Vector3.forward * 10;
        }
        TrafficCar back = ((GameObject)Object.Instantiate(race.trafficPrefab)).GetComponent<TrafficCar>();
        back.laneName = "XX";
        back.allWaypoints = new UnityScript.Lang.Array(lane);
        back.allRoads = race.allRoads;
        back.waypointIndex = 2;
        Frames(20);
        Assert.Same(lane[0], back.nextWaypoint);
        Assert.InRange(back.transform.eulerAngles.y, 315, 349);
    }

    [Fact]
    public void ASlowerCarAheadInTheLaneIsSpedUp()
    {
        Scenes.Race race = Race();
        // Both cars sit in the same lane, 20 units apart, and are frozen so only the trigger
        // matters. The front sensor of the 60-speed car touching the 50-speed car's body raises
        // the front car to 80.
        var behind = (GameObject)Object.Instantiate(race.trafficPrefab, new Vector3(1.75f, 0, 0), Quaternion.identity);
        var ahead = (GameObject)Object.Instantiate(race.trafficPrefab, new Vector3(1.75f, 0, 20), Quaternion.identity);
        behind.name = "behind";
        ahead.name = "ahead";
        behind.GetComponent<TrafficCar>().speed = 60;
        ahead.GetComponent<TrafficCar>().speed = 50;
        behind.GetComponent<TrafficCar>().freezeTrafficFlag = ahead.GetComponent<TrafficCar>().freezeTrafficFlag = true;
        Collider aheadBody = GameObject.Find(ahead.name + "/body").GetComponent<Collider>();
        GameObject.Find(behind.name + "/front").SendMessage("OnTriggerEnter", aheadBody);
        Assert.Equal(80, ahead.GetComponent<TrafficCar>().speed);
        // With lane "XX" and 61 frames passed, a second contact must leave the front car at 50.
        ahead.GetComponent<TrafficCar>().laneName = "XX";
        ahead.GetComponent<TrafficCar>().speed = 50;
        Frames(61);
        GameObject.Find(behind.name + "/front").SendMessage("OnTriggerEnter", aheadBody);
        Assert.Equal(50, ahead.GetComponent<TrafficCar>().speed);
    }

    [Fact]
    public void ANearMissPaysAndShowsThePopupAndCoin()
    {
        Scenes.Race race = Race();
        Movement m = race.Movement;
        GameObject near = GameObject.Find(Cars[0].name + "/near");
        // An exit without a prior enter pays nothing, so money stays 5000. A full enter then exit
        // pays 25, shows the popup with "x1", and spawns a money_2 coin.
        near.SendMessage("OnTriggerExit", Body);
        Assert.Equal(5000, Money);
        near.SendMessage("OnTriggerEnter", Body);
        near.SendMessage("OnTriggerExit", Body);
        Assert.Equal(5025, Money);
        Assert.Equal("5025", m.moneyTextGUI.text);
        Assert.True(m.nearTextGUI.activeSelf);
        Assert.Equal("x1", GameObject.Find("near_text").GetComponent<GUIText>().text);
        Assert.NotNull(GameObject.Find("money_2(Clone)"));
        // After 60 frames the money sound plays. By 100 frames the popup is hidden, and by 180 the
        // coin is gone. One near miss then ends the run with a score of 150 or 151.
        Frames(60);
        Assert.True(m.moneySound.audio.isPlaying);
        Frames(40);
        Assert.False(m.nearTextGUI.activeSelf);
        Frames(80);
        Assert.Null(GameObject.Find("money_2(Clone)"));
        race.Tracker.SendMessage("gameOver");
        Assert.InRange(int.Parse(m.totalScore.text), 150, 151);
    }

    [Fact]
    public void ACrashEndsTheRunForTheCarAndTheTraffic()
    {
        Scenes.Race race = Race();
        GameObject car = Cars[0];
        // One crash must show the game-over screen, hide the race GUI, play the crash sound and
        // stop the traffic car's z over 5 frames.
        Crash(car);
        Assert.True(race.gameOverScreen.activeSelf);
        Assert.False(race.raceGui.activeSelf);
        Assert.True(race.crashSound.audio.isPlaying);
        float z = car.transform.position.z;
        Frames(5);
        Assert.Equal(z, car.transform.position.z);
    }

    [Fact]
    public void ExplosionsHideTheCarAndPay()
    {
        Scenes.Race race = Race();
        Movement m = race.Movement;
        GameObject[] cars = Cars;
        TrafficCarExplosion blast = GameObject.Find(cars[0].name + "/explosion").GetComponent<TrafficCarExplosion>();
        // thisName "left" with the player's body pays 10 (5000 → 5010) and hides the car's first
        // hidden object. It plays the blast audio with one child under the blast point, and on the
        // next frame pushes the player left.
        blast.thisName = "left";
        blast.gameObject.SendMessage("OnTriggerEnter", Body);
        Assert.False(blast.hiddenObjects[0].activeSelf);
        Assert.True(blast.expPoint.audio.isPlaying);
        Assert.Single(blast.expPoint.transform.Cast<Transform>());
        Assert.Equal(5010, Money);
        float x = m.carContainer.transform.localPosition.x;
        Frames();
        Assert.True(m.carContainer.transform.localPosition.x < x);

        // A container blast pays 100 (→ 5110) and an F16 blast pays 150 (→ 5260). Each one raises
        // its own counter to 1, and the container blast's car is gone after a frame. Game over
        // then scores 100 or 101.
        GameObject.Find(cars[1].name + "/explosion").SendMessage("OnTriggerEnter", Hit("ExplosionContainer"));
        Assert.Equal(5110, Money);
        GameObject.Find(cars[2].name + "/explosion").SendMessage("OnTriggerEnter", Hit("ExplosionF16"));
        Assert.Equal(5260, Money);
        Assert.True(m.explodeSound.audio.isPlaying);
        Frames();
        Assert.False(cars[1]);
        Assert.Equal(1, m.missileAttackValue);
        Assert.Equal(1, m.f16StrikeValue);
        race.Tracker.SendMessage("gameOver");
        Assert.InRange(int.Parse(m.totalScore.text), 100, 101);
    }

    [Fact]
    public void BonusPickupsGiveLuckMoneyTurboAndFuel()
    {
        // Fuel starts at 50. The lucky pickup shows its text and exactly one bonus button. The
        // money pickup pays 5, 10, 25 or 100, plays "BonusDestroy", fades the lucky text and makes
        // the money text the active one.
        PlayerPrefs.SetFloat("GAS", 50);
        Scenes.Race race = Race();
        Movement m = race.Movement;
        CarEvent events = m.carContainer.GetComponent<CarEvent>();
        events.gameObject.SendMessage("OnTriggerEnter", Bonus("BonusLucky").GetComponent<Collider>());
        Assert.True(events.luckyBonusText.activeSelf);
        Assert.Single(m.bonusButtons, b => b.activeSelf);
        GameObject money = Bonus("BonusMoney");
        events.gameObject.SendMessage("OnTriggerEnter", money.GetComponent<Collider>());
        Assert.Contains(Money - 5000, new[] { 5, 10, 25, 100 });
        Assert.Equal("BonusDestroy", money.animation.played.Single());
        Assert.Equal("FadeOutBonusText", events.luckyBonusText.animation.played.Last());
        Assert.Same(events.moneyBonusText, events.activeBonusText);
        // The special draw pays the last amount with its coin.
        int before = Money;
        m.increaseMoney(481);
        Assert.Equal(before + 100, Money);
        Assert.NotNull(GameObject.Find("money_3(Clone)"));
        // The fuel pickup, after one frame, must lift the gas label from 50% into 54.5–64%. The
        // label is parsed after its trailing "%" is trimmed.
        events.gameObject.SendMessage("OnTriggerEnter", Bonus("Bonus2X").GetComponent<Collider>());
        Frames();
        Assert.InRange(float.Parse(m.gasLabel.text.TrimEnd('%')), 54.5f, 64);

        // Turbo shows its particles. Within 15 frames the multiplier falls below 3 and the camera
        // widens past 60. After 165 frames turbo has ended, the multiplier is back at 3 and the
        // particles are off.
        events.gameObject.SendMessage("OnTriggerEnter", Bonus("BonusSpeed").GetComponent<Collider>());
        Assert.True(m.turboParticalObject.activeSelf);
        Frames(15);
        Assert.True(m.turboMultiplier < 3);
        Assert.True(m.cam.fieldOfView > 60);
        Frames(150);
        Assert.False(events.turboFlag);
        Assert.Equal(3, m.turboMultiplier);
        Assert.False(m.turboParticalObject.activeSelf);
    }

    [Fact]
    public void ABonusTextHidesAfterItsAnimationAndFreesItsType()
    {
        Scenes.Race race = Race();
        CarEvent events = race.Movement.carContainer.GetComponent<CarEvent>();
        events.gameObject.SendMessage("OnTriggerEnter", Bonus("Bonus2X").GetComponent<Collider>());
        // The hide component is added to the fuel text after the pickup. With disableFlag false,
        // the next frame must hide the text, clear activeBonusText and set the flag back to true.
        DisableAfterAnimation fade = events.fuelBonusText.AddComponent<DisableAfterAnimation>();
        Frames();
        Assert.True(events.fuelBonusText.activeSelf);
        fade.disableFlag = false;
        Frames();
        Assert.Null(events.activeBonusText);
        Assert.False(events.fuelBonusText.activeSelf);
        Assert.True(fade.disableFlag);
    }

    [Fact]
    public void TheJetFliesFromTheCarBreaksOffAndIsRemoved()
    {
        Scenes.Race race = Race();
        Movement m = race.Movement;
        // The car is driven for 60 frames first so the jet starts from a moving car. Roll 100
        // shows the jet button, and touching it hides the button and plays the jet sound.
        Drive(race, 60);
        Use(race, race.f16Button, 100);
        Assert.True(m.f16Sound.audio.isPlaying);
        GameObject jet = m.f16Object;
        Assert.False(race.f16Button.activeSelf);
        Frames(45);
        Assert.False(jet.GetComponent<Collider>().enabled);
        Assert.True(jet.transform.position.z > m.transform.position.z);
        // Once the jet's renderer is not visible, the jet object must be gone within 2 frames.
        jet.GetComponent<F16>().f16RendererObj.GetComponent<Renderer>().isVisible = false;
        Frames(2);
        Assert.False(jet);
    }

    [Fact]
    public void NoJetWhileBonusesAreUnavailable()
    {
        Scenes.Race race = Race();
        // Set after Race(), this pref is read when the button is used, so no jet object is
        // created.
        PlayerPrefs.SetString("BONUS_AVAILABLE", "FALSE");
        Use(race, race.f16Button, 100);
        Assert.Null(race.Movement.f16Object);
    }

    [Fact]
    public void TheDeathBonusIgnoresCrashesForEightSeconds()
    {
        Scenes.Race race = Race();
        Movement m = race.Movement;
        // Roll 600 starts the death bonus. It hides every bonus button and shows the death screen,
        // and a crash is ignored while it lasts.
        Use(race, race.deathButton, 600);
        Assert.True(m.deathBonusFlag);
        Assert.All(m.bonusButtons, b => Assert.False(b.activeSelf));
        Assert.True(m.deathScreen.activeSelf);
        GameObject crash = GameObject.Find(Cars[0].name + "/crash");
        crash.SendMessage("OnTriggerEnter", Body);
        Assert.False(race.gameOverScreen.activeSelf);
        // 7.96875 s left shows the whole seconds left.
        m.deathCurrentSeconds = 0;
        Engine.Frame(1f / 32);
        Assert.Equal("07:96", m.deathScreenCounter.text);
        // After 240 more frames the screen is off, and the same crash then ends the run.
        Frames(240);
        Assert.False(m.deathScreen.activeSelf);
        crash.SendMessage("OnTriggerEnter", Body);
        Assert.True(race.gameOverScreen.activeSelf);
    }

    [Fact]
    public void TheMissileStrikeFreezesAimsFiresAndResumes()
    {
        Scenes.Race race = Race();
        Movement m = race.Movement;
        // Roll 900 freezes the player and every traffic car, mutes the engine, swaps the race GUI
        // for the rocket screen and sets the field of view to 70.
        Use(race, race.missileButton, 900);
        Assert.True(m.freezeTrafficFlag);
        Assert.All(Cars, c => Assert.True(c.GetComponent<TrafficCar>().freezeTrafficFlag));
        Assert.Equal(0, m.engineSound.volume);
        Assert.False(race.raceGui.activeSelf);
        Assert.True(race.rocketScreen.activeSelf);
        Assert.Equal(70, m.cam.fieldOfView);

        // The pointer is centred on the touch: 300 − 64/2 = 268 and 200 − 64/2 = 168.
        Input.touches = new[] { new UnityEngine.Touch { position = new Vector2(300, 200), phase = TouchPhase.Moved } };
        Frames();
        GameObject pointer = GameObject.Find("target_pointer");
        Assert.Equal(new Rect(268, 168, 64, 64), pointer.guiTexture.pixelInset);
        // Firing places the nuke container at ground height (y 0) and plays "MissleFire" on the
        // base's missile.
        Click(GameObject.Find("rocket_screen/fire"));
        GameObject container = GameObject.Find("nuke_container(Clone)");
        Assert.Equal(0, container.transform.position.y, 3);
        Assert.Equal("MissleFire", GameObject.Find("military_base(Clone)/missle").animation.played.Single());

        // The strike script gets the nuke prefab. One frame must then undo the freeze, return the
        // GUI, set engine volume 0.6 and the camera to (0,3.5,−5.85), remove the strike object and
        // spawn a nuke, which is gone a frame after the body leaves it.
        DestroyMilitaryBase strike = Scenes.Script<DestroyMilitaryBase>("strike");
        strike.nukePrefab = race.nukePrefab;
        Frames();
        Assert.True(race.raceGui.activeSelf);
        Assert.False(m.freezeTrafficFlag);
        Assert.All(Cars, c => Assert.False(c.GetComponent<TrafficCar>().freezeTrafficFlag));
        Assert.Equal(0.6f, m.engineSound.volume);
        Assert.Equal(new Vector3(0, 3.5f, -5.85f), m.cam.transform.localPosition);
        GameObject nuke = GameObject.Find("nuke_container(Clone)/nuke(Clone)");
        Assert.False(strike);
        nuke.SendMessage("OnTriggerExit", Body);
        Frames();
        Assert.False(nuke);
    }

    [Fact]
    public void HornAndLightsFollowTheTouch()
    {
        Scenes.Race race = Race();
        Movement m = race.Movement;
        // The horn and the head lights follow the press. A release, or a lift outside the button,
        // stops the horn.
        Touch(race.horn);
        Assert.True(m.hornSound.audio.isPlaying);
        Assert.True(m.lightObject.activeSelf);
        Touch(race.horn, TouchPhase.Ended);
        Assert.False(m.hornSound.audio.isPlaying);
        Assert.False(m.lightObject.activeSelf);
        Touch(race.horn);
        LiftOutside();
        Assert.False(m.hornSound.audio.isPlaying);
    }

    [Fact]
    public void CameraViewsCycleAndAreSaved()
    {
        // Index 1 places the camera at (0,2.5,−4.8). A press and release moves it to 2, parented
        // to the car container. A third press alone wraps to 0 under the tracker, so the view
        // changes once per press.
        PlayerPrefs.SetInt("CAM_POS_INDEX", 1);
        Scenes.Race race = Race();
        Movement m = race.Movement;
        Assert.Equal(new Vector3(0, 2.5f, -4.8f), m.cam.transform.localPosition);
        Touch(race.camButton);
        Touch(race.camButton, TouchPhase.Ended);
        Assert.Equal(2, PlayerPrefs.GetInt("CAM_POS_INDEX"));
        Assert.Same(m.carContainer.transform, m.cam.transform.parent);
        Touch(race.camButton);
        Assert.Equal(0, PlayerPrefs.GetInt("CAM_POS_INDEX"));
        Assert.Same(m.transform, m.cam.transform.parent);
    }

    [Fact]
    public void PauseHidesTheScreensStopsTimeAndResumes()
    {
        Scenes.Race race = Race();
        // Pause sets timeScale to 0, so the tracker's z must not change over 5 frames. Resume
        // restores 1. Restart also restores 1 and reloads "all_road".
        Touch(race.pause);
        Assert.False(race.raceGui.activeSelf);
        Assert.True(race.pauseScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
        float z = race.Tracker.transform.position.z;
        Frames(5);
        Assert.Equal(z, race.Tracker.transform.position.z);
        Click(GameObject.Find("pause_screen/resume"));
        Assert.True(race.raceGui.activeSelf);
        Assert.False(race.pauseScreen.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Touch(race.pause);
        Click(GameObject.Find("pause_screen/restart"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("all_road", Application.loadedLevelName);
    }

    [Fact]
    public void TimeModeCountsDownToTimesUp()
    {
        PlayerPrefs.SetString("GAME_MODE", "TIME");
        Scenes.Race race = Race();
        Timer timer = GameObject.Find("timer").GetComponent<Timer>();
        // The timer counts down from 120 and shows seconds and hundredths, truncated. After 1/32
        // s: 120 − 0.03125 = 119.96875, shown as "119:96". From 36.25 − 1/32 plus one 1/32 frame:
        // 120 − 36.25 = 83.75, shown as "83:75".
        timer.currentTime = 0;
        Engine.Frame(1f / 32);
        Assert.Equal("119:96", timer.timerText.text);
        timer.currentTime = 36.25f - 1f / 32;
        Engine.Frame(1f / 32);
        Assert.Equal("83:75", timer.timerText.text);
        // From 119.99, one frame passes 120 and must show the times-up screen with the crash
        // sound.
        timer.currentTime = 119.99f;
        Frames();
        Assert.True(race.timesUpScreen.activeSelf);
        Assert.True(race.crashSound.audio.isPlaying);
    }

    [Fact]
    public void OtherModesHideTheTimer()
    {
        Race();
        Assert.Null(GameObject.Find("timer"));
    }

    [Fact]
    public void TheRunEndsWithItsReportMoneyScoreAndAchievements()
    {
        PlayerPrefs.SetString("GAME_MODE", "ONE_WAY");
        Scenes.Race race = Race();
        Movement m = race.Movement;
        Drive(race, 60);
        // Twenty-one jet strikes are reported as "21" and 3150 (21 × 150). The distance payout is
        // added to USER_MONEY, and the score is stored as the ONE_WAY best.
        m.increaseF16StrikeValue(21);
        int money = Money;
        race.Tracker.SendMessage("gameOver");
        Assert.True(race.gameOverScreen.activeSelf);
        Assert.Equal("21", m.f16TextGUI.text);
        Assert.Equal("3150", m.f16ResultGUI.text);
        Assert.EndsWith("KM", m.distanceTextGUI.text);
        int distanceMoney = int.Parse(m.distanceResultGUI.text);
        Assert.True(distanceMoney > 0);
        Assert.Equal(money + distanceMoney, Money);
        int score = int.Parse(m.totalScore.text);
        Assert.Equal(score, PlayerPrefs.GetInt("HIHG_SCORE_ONE_WAY"));
        // Exactly one saveScore call is expected, with "0-" then the score, and one achievement
        // call with 3. PP_F16 must hold the 21 strikes.
        Assert.Equal(new[] { "0-" + score }, Assert.Single(Calls("saveScore")).args[0]);
        Assert.Equal(new[] { 3 }, Assert.Single(Calls("achievement")).args[0]);
        Assert.Equal(21, PlayerPrefs.GetInt("PP_F16"));
        Assert.InRange(PlayerPrefs.GetFloat("GAS"), 99, 100);
    }

    [Fact]
    public void AnEqualOrLowerScoreKeepsTheBest()
    {
        PlayerPrefs.SetString("GAME_MODE", "ONE_WAY");
        // A stored best of 5000 is above anything this short run scores, so it must stay
        // unchanged.
        PlayerPrefs.SetInt("HIHG_SCORE_ONE_WAY", 5000);
        Scenes.Race race = Race();
        race.Tracker.SendMessage("gameOver");
        Assert.Equal(5000, PlayerPrefs.GetInt("HIHG_SCORE_ONE_WAY"));
    }

    [Fact]
    public void TheModeMultipliesTheScoreAndTheRunEndsOnce()
    {
        PlayerPrefs.SetString("GAME_MODE", "TWO_WAY");
        Scenes.Race race = Race();
        Movement m = race.Movement;
        GameObject[] cars = Cars;
        GameObject near = GameObject.Find(cars[0].name + "/near");
        // Two near misses and one missile attack in TWO_WAY score 390 or 391, and the saved entry
        // starts with "1-39".
        for (int i = 0; i < 2; i++)
        {
            near.SendMessage("OnTriggerEnter", Body);
            near.SendMessage("OnTriggerExit", Body);
        }
        m.increaseMissileAttackValue(1);
        Crash(cars[0]);
        Assert.InRange(int.Parse(m.totalScore.text), 390, 391);
        Assert.StartsWith("1-39", (string)((string[])Calls("saveScore")[0].args[0])[0]);
        // Snapshots the score, the best score, the counters, the money and the saveScore count. A
        // second crash must leave all of them unchanged, so end-of-run work runs once.
        string Ended() => string.Join(",", m.totalScore.text, PlayerPrefs.GetInt("HIHG_SCORE_TWO_WAY"), PlayerPrefs.GetInt("PP_DESTROY"),
            PlayerPrefs.GetInt("PP_MISSILE"), PlayerPrefs.GetInt("USER_MONEY"), Calls("saveScore").Length);
        string ended = Ended();
        Crash(cars[1]);
        Assert.Equal(ended, Ended());
        Assert.Equal(1, PlayerPrefs.GetInt("PP_MISSILE"));
    }

    [Fact]
    public void RunningOutOfFuelEndsTheRunWithoutACrash()
    {
        // A tiny fuel amount runs out within 10 frames. The gas warning must show without the
        // crash sound. A later crash must not open the game-over screen or save a second score.
        PlayerPrefs.SetFloat("GAS", 0.001f);
        Scenes.Race race = Race();
        Frames(10);
        Assert.True(race.gasWarningScreen.activeSelf);
        Assert.False(race.raceGui.activeSelf);
        Assert.False(race.crashSound.audio.isPlaying);
        Assert.True(PlayerPrefs.GetFloat("GAS") <= 0);
        Crash(Cars[0]);
        Assert.False(race.gameOverScreen.activeSelf);
        Assert.Single(Calls("saveScore"));
    }

    [Fact]
    public void GoingToTheGarageTearsTheRaceDownAndShowsTheReport()
    {
        foreach (string end in new[] { "gameOver", "gasWarning", "timesUp" })
        {
            // Engine.Reset clears the scene and the recorded calls between the three end screens,
            // so each iteration starts clean.
            Engine.Reset();
            PlayerPrefs.SetString("EXIT_MODE", "");
            Scenes.Race race = Race();
            GameObject tracker = race.Tracker;
            Camera cam = race.Movement.cam;
            race.Tracker.SendMessage(end);
            GameObject screen = new[] { race.gameOverScreen, race.gasWarningScreen, race.timesUpScreen }.Single(s => s.activeSelf);
            // timeScale is forced to 0 to check that going to the garage sets it back to 1. The
            // tracker, roads and cars must be destroyed, while the camera survives unparented.
            Time.timeScale = 0;
            Click(GameObject.Find(screen.name + "/goto_garage"));
            Frames();
            Assert.False(tracker);
            Assert.Empty(Roads);
            Assert.Empty(Cars);
            Assert.True(cam);
            Assert.Null(cam.transform.parent);
            Assert.Equal(1, Time.timeScale);
            Assert.Equal("GARAGE", PlayerPrefs.GetString("EXIT_MODE"));
            Assert.False(screen.activeSelf);
            Assert.True(race.reportScreen.activeSelf);
        }
    }

    [Fact]
    public void AfterTheReportTheGameGoesToTheGarageOrRestarts()
    {
        Scenes.Race race = Race();
        race.Tracker.SendMessage("gameOver");
        // Restarting from game over must restore timeScale 1, store the level name in EXIT_MODE,
        // hide that screen and show the report.
        RestartAplication again = Scenes.Script<RestartAplication>("restart", race.gameOverScreen);
        again.levelName = "all_road";
        again.gameOverScreen = race.gameOverScreen;
        again.reportScreen = race.reportScreen;
        Time.timeScale = 0;
        Click(again.gameObject);
        Assert.Equal(1, Time.timeScale);
        Assert.False(race.gameOverScreen.activeSelf);
        Assert.Equal("all_road", PlayerPrefs.GetString("EXIT_MODE"));
        Assert.True(race.reportScreen.activeSelf);

        PlayerPrefs.SetString("EXIT_MODE", "");
        // The report is hidden and the times-up screen shown, so the times-up restart button acts
        // from its own screen.
        race.reportScreen.active = false;
        race.timesUpScreen.active = true;
        RestartTime restart = Scenes.Script<RestartTime>("restart_time", race.timesUpScreen);
        restart.levelName = "all_road";
        restart.timesUpScreen = race.timesUpScreen;
        restart.reportScreen = race.reportScreen;
        Click(restart.gameObject);
        Assert.Equal("all_road", PlayerPrefs.GetString("EXIT_MODE"));
        Assert.False(race.timesUpScreen.activeSelf);
        Assert.True(race.reportScreen.activeSelf);
        // With EXIT_MODE "all_road", report_next reloads that level. With "GARAGE", it shows the
        // loading screen, whose bar grows before the garage loads.
        Click(GameObject.Find("report/report_next"));
        Assert.Equal("all_road", Application.loadedLevelName);

        PlayerPrefs.SetString("EXIT_MODE", "GARAGE");
        Click(GameObject.Find("report/report_next"));
        GameObject loading = GameObject.Find("loading");
        Frames(2);
        Assert.True(loading.GetComponent<LoadingScreen>().bar_width > 0);
        Frames(3);
        Assert.Equal("garage", Application.loadedLevelName);

        // Cleared so the last assertion proves that GotoGarage itself loaded the garage.
        // GotoGarage must also remove the tracker.
        Application.loadedLevelName = "";
        GotoGarage garage = Scenes.Script<GotoGarage>("goto_garage");
        garage.loadingScreen = loading;
        Click(garage.gameObject);
        Frames(5);
        Assert.Null(GameObject.Find("tracker"));
        Assert.Equal("garage", Application.loadedLevelName);
    }

    [Fact]
    public void LaneGizmosWalkTheLaneInOrder()
    {
        foreach (System.Type type in new[] { typeof(ab), typeof(LeftWaypoint1), typeof(LeftWaypoint2), typeof(RightWaypoint1), typeof(RightWaypoint2) })
        {
            GameObject lane = Scenes.Obj(type.Name);
            Component gizmo = lane.AddComponent(type);
            // Three waypoints at z 10, 20 and 30. Each gizmo type must have exactly one
            // UnityScript array field, which ends with length 4, and one Vector3 field, which ends
            // at the last waypoint (0,0,30); Single throws if there is more than one.
            for (int i = 1; i <= 3; i++) Scenes.Obj("wp_" + i, lane).transform.localPosition = new Vector3(0, 0, 10 * i);
            lane.SendMessage("OnDrawGizmos");
            var fields = type.GetFields();
            Assert.Equal(4, ((UnityScript.Lang.Array)fields.Single(f => f.FieldType == typeof(UnityScript.Lang.Array)).GetValue(gizmo)).length);
            Assert.Equal(new Vector3(0, 0, 30), (Vector3)fields.Single(f => f.FieldType == typeof(Vector3)).GetValue(gizmo));
        }
    }
}
