/// <summary>
/// Drives the player's car along an endless road that is built piece by piece, and runs the race
/// session around it. Start reads stored settings (weather, mode, level, colours, fuel, money),
/// connects the on-screen control scripts to this object and lays six road pieces. OnTriggerEnter
/// adds a piece at each road end and destroys old ones. Update runs an rpm and five-gear engine
/// model that gives the speed, moves the car along a shared waypoint list and sideways within lane
/// limits, and burns fuel. The event methods add score and money and save money to PlayerPrefs.
/// gameOver, timesUp and gasWarning stop the driving and fill the report screen.
/// </summary>
[System.Serializable]
public class Movement : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// On-screen controls. Start gets a control script from each of these objects through
    /// GetComponent and points it back at this object or at the car container.
    /// </summary>
    public UnityEngine.GameObject gasGUI;
    public UnityEngine.GameObject breakGUI;
    public UnityEngine.GameObject directWhell;
    public UnityEngine.GameObject f16BonusButton;
    public UnityEngine.GameObject deathBonusButton;
    public UnityEngine.GameObject missileBonusButton;
    public UnityEngine.GameObject hornButton;
    public UnityEngine.GameObject camButton;
    public UnityEngine.GameObject turboParticle;
    /// <summary>
    /// Tinted in Start with the stored body and reflection colours for the selected car.
    /// </summary>
    public UnityEngine.Material bodyColorMaterial;
    /// <summary>
    /// Steering input used in place of the accelerometer when CONTROLLER_MODE is not SENSOR. Like
    /// the tilt value, it is multiplied by the frame time.
    /// </summary>
    public float whellPosX;
    /// <summary>
    /// Compared with the stored ID_KEY in Awake and Start. An instance with a different id destroys
    /// its own game object. myId + 1 also forms the colour keys, so id 0 reads CAR_1_COLOR.
    /// </summary>
    public int myId;
    public UnityEngine.Camera cam;
    public UnityEngine.AudioSource engineSound;
    public UnityEngine.GameObject guiContainer;
    /// <summary>
    /// Road pieces in creation order. Entries are never removed: old pieces are destroyed in place
    /// and then compare equal to null, so the length keeps counting every piece ever built.
    /// </summary>
    private UnityScript.Lang.Array allRoads = new UnityScript.Lang.Array();
    public UnityEngine.GameObject[] possibleRoads;
    /// <summary>
    /// Waypoint transforms the car steers through, appended in road order as pieces are built.
    /// waypointIndex only moves forward through this list.
    /// </summary>
    private UnityScript.Lang.Array allWaypoints = new UnityScript.Lang.Array();
    public uint waypointIndex;
    /// <summary>
    /// Waypoint the car is heading to. When the car passes it, Update moves on to the next entry in
    /// allWaypoints.
    /// </summary>
    private UnityEngine.Transform nextWaypoint;
    public UnityEngine.GameObject[] urbanRoads;
    public UnityEngine.GameObject[] cityRoads;
    public UnityEngine.GameObject[] countryRoads;
    public UnityEngine.Material skyboxClear;
    public UnityEngine.Material skyboxDark;
    public UnityEngine.Light directLight;
    public UnityEngine.GameObject rainParticle;
    public UnityEngine.GameObject snowParticle;
    public UnityEngine.GameObject allRoadsGO;
    /// <summary>
    /// Lane waypoint collector on allRoadsGO. It receives the four lane child transforms of every
    /// new road piece.
    /// </summary>
    private TrafficWaypoints trafficWaypoints;
    private float distancePoint;
    private object relativePosition;
    private object transformRotation;
    private float totalDistance;
    /// <summary>
    /// Set after a piece whose rolled prefab name contains "right" or "left". While it is set, the
    /// next piece is forced to possibleRoads[0]. It starts true, so the first piece built is always
    /// possibleRoads[0].
    /// </summary>
    private bool turnFlag = true;
    private bool gameOverFlag;
    private bool lookAtFlag;
    private float eulerAngle;
    /// <summary>
    /// Small yaw added to the curve interpolation in Update. It is +0.415 after a waypoint turned
    /// to 35 degrees and -0.415 after one turned to 325.
    /// </summary>
    private float angleFix = 0.415f;
    private UnityEngine.Transform prevWaypoint;
    /// <summary>
    /// Distance between the previous and next waypoint. It is the denominator that turns the
    /// distance still to travel into a fraction of the turn.
    /// </summary>
    private float roadDistance;
    /// <summary>
    /// Heading that the next waypoint leads to, built from 35 and 325 degree waypoint turns and
    /// kept in about -360..360. lastAngle does the same for the previous waypoint. When the two are
    /// equal, the car is on a straight.
    /// </summary>
    private float roadAngle;
    private float lastAngle;
    /// <summary>
    /// Running sum of the yaw of every road node placed so far, with 325 counted as -35 and kept
    /// within -360..360. It is passed to TrafficWaypoints with each lane.
    /// </summary>
    public float totalRoadRotation;
    public UnityEngine.GameObject body;
    public UnityEngine.GameObject carContainer;
    public bool freezeTrafficFlag;
    private bool breakAnimationFlag = true;
    /// <summary>
    /// While true, getLucky ignores new offers. callF16, gameSoundOn and the end of the death bonus
    /// countdown clear it.
    /// </summary>
    private bool bonusFlag;
    public UnityEngine.GameObject[] bonusButtons;
    private float bodyZAngle;
    private float bodyXAngle;
    private float carContainerYAngle;
    public UnityEngine.GameObject whellFL;
    public UnityEngine.GameObject whellFR;
    public UnityEngine.GameObject whellBL;
    public UnityEngine.GameObject whellBR;
    /// <summary>
    /// null while the car is away from the lane limits, "LEFT" or "RIGHT" while it sits exactly on
    /// -5.25 or 5.25. While it is set, pressing gas drains rpm instead of adding it.
    /// </summary>
    private object sideCrash;
    public UnityEngine.GameObject leftSpark;
    public UnityEngine.GameObject rightSpark;
    public UnityEngine.GameObject sideCrashSound;
    private bool sideCrashSoundFlag;
    /// <summary>
    /// Touch pedal state read by Update: 1 accelerates, 2 brakes, and any other value (default -1)
    /// lets the car coast.
    /// </summary>
    public int force = -1;
    /// <summary>
    /// 1 acts as the brake. Accelerating also requires this to be 0, so the brake wins when both
    /// are held.
    /// </summary>
    public float breakForceFlag;
    /// <summary>
    /// Speed in km/h removed per second of braking.
    /// </summary>
    public float breakForce = 45f;
    public float directionIntensity = 30f;
    /// <summary>
    /// Rpm gained per second while accelerating, before the gear's torque ratio. The same amount is
    /// lost per second while coasting.
    /// </summary>
    private float torque = 350f;
    private float rpm = 1000f;
    public float maxRpm = 8000f;
    private float minRpm = 2500f;
    public float gearUpLimit = 6200f;
    public float speed;
    /// <summary>
    /// Displayed speed: the gear-model speed times the car's stored speed percentage. It drives
    /// forward motion, fuel use, distance, score, over-speed time and the speed gauge.
    /// </summary>
    private float directSpeedNum = 25f;
    /// <summary>
    /// Top displayed speed, used by the speed gauge and the over-speed threshold. It is set in
    /// ratiosSettings.
    /// </summary>
    private float maxTransformSpeed;
    private float transformSpeedRecent;
    public float maxSpeed = 220f;
    public int minSpeed = 25;
    /// <summary>
    /// whellRpm and lastMultiplier are the constants of rpm = speed * whellRpm / 60 *
    /// lastMultiplier * gearRatio. Update inverts this formula to get speed from rpm.
    /// </summary>
    private uint whellRpm = 518;
    private float lastMultiplier = 4.82f;
    /// <summary>
    /// Five gear ratios indexed by currentRatio. Higher gears have smaller ratios, so the same rpm
    /// gives more speed.
    /// </summary>
    private UnityScript.Lang.Array gearRatios = new UnityScript.Lang.Array();
    /// <summary>
    /// Rpm below which Update shifts down from each gear. Every entry starts at 3200 and is
    /// replaced once, the first time an upshift reaches that gear, by the rpm just after that
    /// shift.
    /// </summary>
    private UnityScript.Lang.Array gearDownRPM = new UnityScript.Lang.Array(new object[]{3200, 3200, 3200, 3200, 3200});
    /// <summary>
    /// Multiplier on torque per gear. Lower gears gain rpm faster.
    /// </summary>
    private UnityScript.Lang.Array torqueRatios = new UnityScript.Lang.Array();
    /// <summary>
    /// Current gear index, 0 to gearRatios.length - 1.
    /// </summary>
    private uint currentRatio;
    public UnityEngine.GameObject gearSound;
    public UnityEngine.GameObject wooshSound;
    public UnityEngine.GameObject moneySound;
    public UnityEngine.GameObject skidmarkSound;
    public UnityEngine.GameObject f16Sound;
    public UnityEngine.GameObject explodeSound;
    public UnityEngine.GameObject hornSound;
    public UnityEngine.GameObject lightObject;
    public UnityEngine.GameObject backLightObject;
    private object roadRotation;
    private float camPos = 2f;
    /// <summary>
    /// Divisor applied to forward motion, distance and score. A larger value moves the car less per
    /// unit of displayed speed.
    /// </summary>
    public float turboMultiplier = 3f;
    public UnityEngine.GUIText speedLabel;
    public UnityEngine.GUITexture speedLine;
    public UnityEngine.GUIText gasLabel;
    public UnityEngine.GUITexture gasLine;
    /// <summary>
    /// Full width in pixels of the fuel and speed bars, taken from the screen width in Start.
    /// </summary>
    private float maxLineWidth;
    private float distance;
    /// <summary>
    /// Fuel in percent, 0 to 100. It is kept in PlayerPrefs "GAS" between runs.
    /// </summary>
    private float gas = 100;
    public UnityEngine.GUIText distanceLabel;
    public UnityEngine.GameObject raceGUI;
    public UnityEngine.GameObject gameOverScreen;
    public UnityEngine.GameObject gasWarningScreen;
    public UnityEngine.GameObject timesUpScreen;
    public UnityEngine.GameObject nearTextGUI;
    public UnityEngine.GameObject pointer;
    public UnityEngine.GameObject explodeTextGUI;
    /// <summary>
    /// Screen position of the pointer object. Update refreshes it only while a near-miss or
    /// explosion popup is showing.
    /// </summary>
    private UnityEngine.Vector3 generalPointer;
    /// <summary>
    /// "left" or "right" for a short sideways shove set by afterExplode. Any other value means no
    /// shove.
    /// </summary>
    private string explodeSide;
    private float skiTime;
    private float nearTime;
    private bool nearFlag;
    /// <summary>
    /// Near misses counted for the "x" label. It resets when 3 seconds pass without a new one.
    /// explodeCount works the same way for destroyed cars.
    /// </summary>
    private uint nearCount;
    private float explodeTime;
    private bool explodeFlag;
    private uint explodeCount;
    public UnityEngine.GameObject[] moneyGUI;
    public UnityEngine.GameObject moneyPointer;
    public UnityEngine.GUIText moneyTextGUI;
    private int moneyVal;
    public UnityEngine.GameObject trailPrefab;
    public UnityEngine.GameObject leftTrailContainer;
    public UnityEngine.GameObject rightTrailContainer;
    private float trailTime;
    private float breakTime;
    private UnityEngine.GameObject newLeftTrail;
    private UnityEngine.GameObject newRightTrail;
    public UnityEngine.GameObject turboParticalObject;
    public bool deathBonusFlag;
    public UnityEngine.GameObject deathScreen;
    public float deathCurrentSeconds;
    /// <summary>
    /// Length of the death bonus countdown. 0 means no countdown is running, which is the only
    /// state in which deathBonusEnable starts one.
    /// </summary>
    public float deathTargetSeconds;
    public UnityEngine.GUIText deathScreenCounter;
    public UnityEngine.GameObject[] bonusObjects;
    public UnityEngine.GameObject f16Prefab;
    public UnityEngine.GameObject f16Object;
    private uint level = 1;
    public UnityEngine.GameObject reportScreen;
    /// <summary>
    /// Points per unit for each report category (per km, per second of over-speed, per car
    /// destroyed, near miss, missile hit, F16 strike). The same rates give both the report values
    /// and the money.
    /// </summary>
    private float distancePP = 50f;
    private float overSpeedPP = 5f;
    private float carDestroyedPP = 10f;
    private float nearMissPP = 25f;
    private float missileAttackPP = 100;
    private float f16StrikePP = 150f;
    /// <summary>
    /// Seconds spent above maxTransformSpeed - 30 displayed speed.
    /// </summary>
    private float overSpeedValue;
    private uint carDestroyedValue;
    private uint nearMissValue;
    private float score;
    /// <summary>
    /// Score multiplier for the stored game mode. It is applied once in updateReportScreen.
    /// </summary>
    private float scoreMultipier;
    public int missileAttackValue;
    public int f16StrikeValue;
    public UnityEngine.GUIText distanceTextGUI;
    public UnityEngine.GUIText distanceResultGUI;
    public UnityEngine.GUIText overSpeedTextGUI;
    public UnityEngine.GUIText overSpeedResultGUI;
    public UnityEngine.GUIText carDestroyedTextGUI;
    public UnityEngine.GUIText carDestroyedResultGUI;
    public UnityEngine.GUIText nearMissTextGUI;
    public UnityEngine.GUIText nearMissResultGUI;
    public UnityEngine.GUIText missileAttackTextGUI;
    public UnityEngine.GUIText missileAttackResultGUI;
    public UnityEngine.GUIText f16TextGUI;
    public UnityEngine.GUIText f16ResultGUI;
    public UnityEngine.GUIText totalScore;
    public UnityEngine.GUIText moneyGained;

    /// <summary>
    /// Reads the first six characters as RRGGBB hex pairs and sets alpha to 255. For example,
    /// "FF8000" gives (255, 128, 0). Characters after the sixth are ignored. A shorter string makes
    /// Substring throw, and non-hex digits make byte.Parse throw.
    /// </summary>
    public UnityEngine.Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

        return new UnityEngine.Color32(r, g, b, 255);
    }

    /// <summary>
    /// Fills the gear and torque tables and derives the top displayed speed. With the default
    /// CUR_CAR_SPEED_RECENT of 70 and maxSpeed 220, maxTransformSpeed is 70 * 220 / 100 = 154.
    /// Update calls this again if it finds the tables empty.
    /// </summary>
    public void ratiosSettings()
    {
        this.gearRatios[0] = 3.5f;
        this.gearRatios[1] = 2f;
        this.gearRatios[2] = 1.15f;
        this.gearRatios[3] = 0.85f;
        this.gearRatios[4] = 0.6f;
        this.torqueRatios[0] = 6.5f;
        this.torqueRatios[1] = 5f;
        this.torqueRatios[2] = 2.25f;
        this.torqueRatios[3] = 1.5f;
        this.torqueRatios[4] = 0.85f;
        this.transformSpeedRecent = UnityEngine.PlayerPrefs.GetInt("CUR_CAR_SPEED_RECENT", 70);
        this.maxTransformSpeed = this.transformSpeedRecent * this.maxSpeed / 100;
    }

    /// <summary>
    /// Several car objects can be present. Only the one whose myId equals the stored ID_KEY
    /// (default 0) keeps its game object.
    /// </summary>
    public void Awake()
    {
        int myKey = UnityEngine.PlayerPrefs.GetInt("ID_KEY", 0);
        if (this.myId != myKey)
        {
            UnityEngine.Object.Destroy(this.transform.gameObject);
        }
    }

    public void Start()
    {
        // Every run starts with bonuses allowed. The tunnel triggers in OnTriggerEnter turn this
        // off and on again in rain or snow.
        UnityEngine.PlayerPrefs.SetString("BONUS_AVAILABLE", "TRUE");
        UnityEngine.PlayerPrefs.Save();
        int myKey = UnityEngine.PlayerPrefs.GetInt("ID_KEY", 0);
        if (this.myId != myKey)
        {
            UnityEngine.Object.Destroy(this.transform.gameObject);
        }
        this.guiContainer.active = true;
        // These components must exist on the assigned objects, because the assignments below use
        // them without a null check.
        Gas gasGUIScript = (Gas)(this.gasGUI.GetComponent(typeof(Gas)));
        Break breakGUIScript = (Break)(this.breakGUI.GetComponent(typeof(Break)));
        Direction directGUIScript = (Direction)(this.directWhell.GetComponent(typeof(Direction)));
        CallF16 callF16BonusScript = (CallF16)(this.f16BonusButton.GetComponent(typeof(CallF16)));
        DeathBonusClick deathBonusGuiScript = (DeathBonusClick)(this.deathBonusButton.GetComponent(typeof(DeathBonusClick)));
        ChooseRocketTarget chooseRocketTargetGuiScript = (ChooseRocketTarget)(this.missileBonusButton.GetComponent(typeof(ChooseRocketTarget)));
        HornAndLight hornAndLightGuiScript = (HornAndLight)(this.hornButton.GetComponent(typeof(HornAndLight)));
        ChangeCameraAngle changeCameraAngleGuiScript = (ChangeCameraAngle)(this.camButton.GetComponent(typeof(ChangeCameraAngle)));
        gasGUIScript.carContainer = (this.gameObject);
        breakGUIScript.carContainer = (this.gameObject);
        callF16BonusScript.tracker = (this.gameObject);
        deathBonusGuiScript.tracker = (this.gameObject);
        chooseRocketTargetGuiScript.tracker = (this.gameObject);
        chooseRocketTargetGuiScript.carContainer = (this.carContainer);
        changeCameraAngleGuiScript.tracker = (this.gameObject);
        changeCameraAngleGuiScript.carContainer = (this.carContainer);
        changeCameraAngleGuiScript.cam = (this.cam);
        changeCameraAngleGuiScript.turboParticle = (this.turboParticle);
        directGUIScript.carContainer = (this.gameObject);
        // Weather sets the skybox, the light tint and which particle system runs. Unknown values
        // fall back to the sunny setup.
        string weatherMode = UnityEngine.PlayerPrefs.GetString("WEATHER_MODE", "SUNNY");
        if (weatherMode == "SUNNY")
        {
            UnityEngine.RenderSettings.skybox = (this.skyboxClear);
            this.directLight.color = new UnityEngine.Color32(255, 255, 255, 1);
            this.rainParticle.active = false;
            this.snowParticle.active = false;
        }
        else if (weatherMode == "RAINY")
        {
            UnityEngine.RenderSettings.skybox = (this.skyboxDark);
            this.directLight.color = new UnityEngine.Color32(119, 126, 152, 1);
            this.rainParticle.active = true;
            this.snowParticle.active = false;
        }
        else if (weatherMode == "SNOWY")
        {
            UnityEngine.RenderSettings.skybox = (this.skyboxDark);
            this.directLight.color = new UnityEngine.Color32(119, 126, 152, 1);
            this.rainParticle.active = false;
            this.snowParticle.active = true;
        }
        else
        {
            UnityEngine.RenderSettings.skybox = (this.skyboxClear);
            this.directLight.color = new UnityEngine.Color32(255, 255, 255, 1);
            this.rainParticle.active = false;
            this.snowParticle.active = false;
        }
        // Unknown modes score like ONE_WAY. The multiplier is used only when the run ends.
        string myGameMode = UnityEngine.PlayerPrefs.GetString("GAME_MODE", "ONE_WAY");
        if (myGameMode == "ONE_WAY")
        {
            this.scoreMultipier = 1.0f;
        }
        else if (myGameMode == "TWO_WAY")
        {
            this.scoreMultipier = 1.3f;
        }
        else if (myGameMode == "TIME")
        {
            this.scoreMultipier = 2.0f;
        }
        else
        {
            this.scoreMultipier = 1.0f;
        }
        // Both keys come from the selected car, for example CAR_1_COLOR and CAR_1_REFCOLOR for
        // myId 0. The stored values must be six-digit hex strings for HexToColor.
        this.bodyColorMaterial.color = this.HexToColor(UnityEngine.PlayerPrefs.GetString((("CAR_" + (this.myId + 1)) + "_COLOR")));
        this.bodyColorMaterial.SetColor("_ReflectColor", this.HexToColor(UnityEngine.PlayerPrefs.GetString((("CAR_" + (this.myId + 1)) + "_REFCOLOR"))));
        // Must run before minRpm is computed, which reads gearRatios[0].
        this.ratiosSettings();
        // Must be set before the road loop, which passes every lane to it.
        this.trafficWaypoints = (TrafficWaypoints)(this.allRoadsGO.GetComponent("TrafficWaypoints"));
        System.Single naturalGear = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(this.gearRatios[0]);
        // Idle rpm in first gear at minSpeed. Here 25 * 518 / 60 is integer arithmetic and gives
        // 215 (not 215.8), then 215 * 4.82 * 3.5 is about 3627 rpm.
        this.minRpm = this.minSpeed * this.whellRpm / 60 * this.lastMultiplier * naturalGear;
        // Level index 0 uses urban, 1 country and 2 city pieces. Other values use urban.
        int myLevelIndex = UnityEngine.PlayerPrefs.GetInt("LEVEL_INDEX", 0);
        if (myLevelIndex == 0)
        {
            this.possibleRoads = (this.urbanRoads);
        }
        else if (myLevelIndex == 1)
        {
            this.possibleRoads = (this.countryRoads);
        }
        else if (myLevelIndex == 2)
        {
            this.possibleRoads = (this.cityRoads);
        }
        else
        {
            this.possibleRoads = (this.urbanRoads);
        }
        // pos and roadRotation carry the end node of the last placed piece, so each new piece
        // starts where the previous one ends.
        UnityEngine.Vector3 pos;
        pos = (new UnityEngine.Vector3(0, 0, 0));
        UnityEngine.Vector3 temppos = UnityEngine.Vector3.zero;
        UnityEngine.Vector3 tempang = UnityEngine.Vector3.zero;
        // Builds six pieces up front. OnTriggerEnter adds the rest while driving.
        for (uint roadIndex = 0; roadIndex < 6; roadIndex++)
        {
            // A random prefab index is rolled on every pass, including passes where turnFlag
            // forces possibleRoads[0].
            int temp = UnityEngine.Random.Range(0, this.possibleRoads.Length);
            UnityEngine.Quaternion rot;
            rot = (UnityEngine.Quaternion.identity);
            UnityEngine.GameObject newRoad = null;
            if (this.turnFlag == true)
            {
                newRoad = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.possibleRoads[0], pos, rot);
                this.turnFlag = false;
            }
            else
            {
                newRoad = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.possibleRoads[temp], pos, rot);
            }
            // Turn pieces are recognised only by "right" or "left" in the prefab name.
            if (this.possibleRoads[temp].name.Contains("right") || this.possibleRoads[temp].name.Contains("left"))
            {
                this.turnFlag = true;
            }
            // roadRotation is null only for the first piece, which keeps the identity rotation.
            // Every later piece takes the world rotation of the previous piece's end node.
            if (!object.ReferenceEquals(this.roadRotation, null))
            {
                newRoad.transform.eulerAngles = (UnityEngine.Vector3)this.roadRotation;
            }
            // Requires a scene object named "all_roads". Every piece is parented under it.
            newRoad.transform.parent = UnityEngine.GameObject.Find("all_roads").transform;
            newRoad.active = true;
            this.allRoads.Push(newRoad);
            UnityEngine.GameObject currentRoad = null;
            // Reads back the piece just pushed, because pieces are pushed in loop order.
            currentRoad = (UnityEngine.GameObject)this.allRoads[(int)roadIndex];
            // The end node is the child named "node". If a piece had several, the last one would
            // set the position, but each of them would add to totalRoadRotation.
            foreach (UnityEngine.Transform t in currentRoad.transform)
            {
                if (t.name == "node")
                {
                    temppos = t.transform.position;
                    tempang = t.transform.rotation.eulerAngles;
                    // The node yaw is rounded, and 325 is counted as -35. For example, a 35 degree
                    // node takes the total from 0 to 35, and a following 325 degree node brings it
                    // back to 0. Straight nodes add their rounded yaw, usually 0.
                    this.totalRoadRotation = this.totalRoadRotation + ((UnityEngine.Mathf.Round(t.localRotation.eulerAngles.y) == 325 || UnityEngine.Mathf.Round(t.localRotation.eulerAngles.y) == -35) ? -35 : UnityEngine.Mathf.Round(t.localRotation.eulerAngles.y));
                    // Keeps the running total within -360..360. For example, 380 becomes 20.
                    if (!(this.totalRoadRotation <= 360)) this.totalRoadRotation = this.totalRoadRotation - 360;
                    if (!(this.totalRoadRotation >= -360)) this.totalRoadRotation = this.totalRoadRotation + 360;
                }
            }
            pos = temppos;
            this.roadRotation = tempang;
            // Waypoints of the piece are appended in child order, which is the order the car and
            // callF16 follow them.
            foreach (UnityEngine.Transform t in currentRoad.transform)
            {
                if (t.name == "waypoints")
                {
                    foreach (UnityEngine.Transform pt in t)
                    {
                        this.allWaypoints.Push(pt);
                    }
                }
                if (t.name == "left_waypoint_1")
                {
                    // Each lane child goes to TrafficWaypoints with its lane code. The turnFlag
                    // passed here already reflects this piece, so it tells whether the next piece
                    // will be forced straight.
                    this.trafficWaypoints.addWaypointsToLane(t, "LW1", turnFlag, totalRoadRotation);
                }
                if (t.name == "left_waypoint_2")
                {
                    this.trafficWaypoints.addWaypointsToLane(t, "LW2", turnFlag, totalRoadRotation);
                }
                if (t.name == "right_waypoint_1")
                {
                    this.trafficWaypoints.addWaypointsToLane(t, "RW1", turnFlag, totalRoadRotation);
                }
                if (t.name == "right_waypoint_2")
                {
                    this.trafficWaypoints.addWaypointsToLane(t, "RW2", turnFlag, totalRoadRotation);
                }
            }
        }
        // Needs at least one waypoint. The first segment length is measured from the world origin,
        // where the first piece is placed.
        this.nextWaypoint = (UnityEngine.Transform)this.allWaypoints[0];
        this.roadDistance = UnityEngine.Vector3.Distance(new UnityEngine.Vector3(0, 0, 0), this.nextWaypoint.position);
        float sWidth = UnityEngine.Screen.width;
        // Scales a 205-pixel bar from a 1120-pixel-wide layout. A 2240-pixel screen gives 410.
        this.maxLineWidth = sWidth * 205 / 1120f;
        this.distance = 0;
        // Fuel carries over between runs. It is written back by updateReportScreen and OnDestroy.
        if (UnityEngine.PlayerPrefs.HasKey("GAS"))
        {
            this.gas = UnityEngine.PlayerPrefs.GetFloat("GAS");
        }
        else
        {
            UnityEngine.PlayerPrefs.SetFloat("GAS", 100);
            UnityEngine.PlayerPrefs.Save();
            this.gas = 100f;
        }
        this.engineSound.Play();
        this.reportScreen.active = false;
        this.overSpeedValue = 0;
        this.score = 0;
        // Money starts at 5000 when nothing is stored. moneyVal is the running total that every
        // reward adds to and saves.
        this.moneyTextGUI.text = UnityEngine.PlayerPrefs.GetInt("USER_MONEY", 5000).ToString();
        this.moneyVal = UnityEngine.PlayerPrefs.GetInt("USER_MONEY", 5000);
    }

    /// <summary>
    /// Handles the three trigger kinds the car meets: tunnel entry, tunnel exit and the end
    /// collider of a road piece.
    /// </summary>
    public void OnTriggerEnter(UnityEngine.Collider col)
    {
        if (col.CompareTag("TunnelEnter"))
        {
            // Inside a tunnel, rain or snow is hidden and bonuses are blocked. In sunny weather,
            // tunnels change nothing.
            if (UnityEngine.PlayerPrefs.GetString("WEATHER_MODE", "SUNNY") == "RAINY" || UnityEngine.PlayerPrefs.GetString("WEATHER_MODE", "SUNNY") == "SNOWY")
            {
                this.rainParticle.active = false;
                this.snowParticle.active = false;
                UnityEngine.PlayerPrefs.SetString("BONUS_AVAILABLE", "FALSE");
                UnityEngine.PlayerPrefs.Save();
            }
        }
        // On exit, only the particle for the current weather comes back, and bonuses are allowed
        // again.
        if (col.CompareTag("TunnelExit"))
        {
            if (UnityEngine.PlayerPrefs.GetString("WEATHER_MODE", "SUNNY") == "RAINY")
            {
                this.rainParticle.active = true;
                UnityEngine.PlayerPrefs.SetString("BONUS_AVAILABLE", "TRUE");
                UnityEngine.PlayerPrefs.Save();
            }
            if (UnityEngine.PlayerPrefs.GetString("WEATHER_MODE", "SUNNY") == "SNOWY")
            {
                this.snowParticle.active = true;
                UnityEngine.PlayerPrefs.SetString("BONUS_AVAILABLE", "TRUE");
                UnityEngine.PlayerPrefs.Save();
            }
        }
        // Hitting a road end builds one more piece after the newest one. This keeps pieces ahead
        // of the car, and with them waypoints for Update to advance to.
        if (col.CompareTag("RoadEndCollider") == true)
        {
            int temp = UnityEngine.Random.Range(0, this.possibleRoads.Length);
            UnityEngine.GameObject lastRoad = null;
            // The newest piece is the last entry in the list. Older slots may hold destroyed
            // pieces, but the last one never does.
            lastRoad = (UnityEngine.GameObject)this.allRoads[this.allRoads.length - 1];
            UnityEngine.Vector3 temppos = UnityEngine.Vector3.zero;
            UnityEngine.Vector3 tempang = UnityEngine.Vector3.zero;
            foreach (UnityEngine.Transform t in lastRoad.transform)
            {
                if (t.name == "node")
                {
                    temppos = t.transform.position;
                    tempang = t.transform.rotation.eulerAngles;
                    // Same running-yaw rule as in Start: the rounded node yaw is added, 325 counts
                    // as -35, and the total stays within -360..360.
                    this.totalRoadRotation = this.totalRoadRotation + ((UnityEngine.Mathf.Round(t.localRotation.eulerAngles.y) == 325 || UnityEngine.Mathf.Round(t.localRotation.eulerAngles.y) == -35) ? -35 : UnityEngine.Mathf.Round(t.localRotation.eulerAngles.y));
                    if (!(this.totalRoadRotation <= 360)) this.totalRoadRotation = this.totalRoadRotation - 360;
                    if (!(this.totalRoadRotation >= -360)) this.totalRoadRotation = this.totalRoadRotation + 360;
                }
            }
            // Set before the new piece is created, so the rotation check below always applies the
            // previous node's rotation here.
            this.roadRotation = tempang;
            UnityEngine.Quaternion rot;
            rot = (UnityEngine.Quaternion.identity);
            UnityEngine.Vector3 pos;
            pos = (temppos);
            UnityEngine.GameObject newRoad = null;
            if (this.turnFlag == true)
            {
                newRoad = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.possibleRoads[0], pos, rot);
                this.turnFlag = false;
            }
            else
            {
                newRoad = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.possibleRoads[temp], pos, rot);
            }
            if (this.possibleRoads[temp].name.Contains("right") || this.possibleRoads[temp].name.Contains("left"))
            {
                this.turnFlag = true;
            }
            if (!object.ReferenceEquals(this.roadRotation, null))
            {
                newRoad.transform.eulerAngles = (UnityEngine.Vector3)this.roadRotation;
            }
            newRoad.transform.parent = UnityEngine.GameObject.Find("all_roads").transform;
            newRoad.active = true;
            // The new piece's waypoints and lanes are registered before it is pushed, matching the
            // order used in Start.
            foreach (UnityEngine.Transform t in newRoad.transform)
            {
                if (t.name == "waypoints")
                {
                    foreach (UnityEngine.Transform pt in t)
                    {
                        this.allWaypoints.Push(pt);
                    }
                }
                if (t.name == "left_waypoint_1")
                {
                    this.trafficWaypoints.addWaypointsToLane(t, "LW1", turnFlag, totalRoadRotation);
                }
                if (t.name == "left_waypoint_2")
                {
                    this.trafficWaypoints.addWaypointsToLane(t, "LW2", turnFlag, totalRoadRotation);
                }
                if (t.name == "right_waypoint_1")
                {
                    this.trafficWaypoints.addWaypointsToLane(t, "RW1", turnFlag, totalRoadRotation);
                }
                if (t.name == "right_waypoint_2")
                {
                    this.trafficWaypoints.addWaypointsToLane(t, "RW2", turnFlag, totalRoadRotation);
                }
            }
            // The push comes before the bonus check, so the new piece counts toward the multiple
            // of five.
            this.allRoads.Push(newRoad);
            // Bonuses appear on every fifth piece ever built (lengths 10, 15, 20 and so on, since
            // the first six come from Start). This works because destroyed pieces stay in the
            // list.
            if ((this.allRoads.length % 5) == 0)
            {
                // The integer Range excludes its maximum, so bonusCount is 1 or 2. The loop is
                // inclusive, so two or three bonuses are spawned.
                uint bonusCount = (uint)UnityEngine.Random.Range(1, 3);
                for (int bonusIndex = 0; bonusIndex <= bonusCount; bonusIndex++)
                {
                    int roll;
                    // roll is 1..99. It maps 1-9 to group 0, 10-14 to 1, 15-49 to 2 and 50-99 to
                    // 3. For example, a roll of 12 picks bonusObjects[1]. Groups 0 and 1 are the
                    // rare ones.
                    roll = UnityEngine.Random.Range(1, 100);
                    int group = 0;
                    if ((roll < 10) && (roll >= 1)) group = 0;
                    if ((roll < 15) && (roll >= 10)) group = 1;
                    if ((roll < 50) && (roll >= 15)) group = 2;
                    if ((roll < 100) && (roll >= 50)) group = 3;
                    // bonusObjects needs four entries. Each bonus is parented to the new piece, so
                    // it is destroyed together with that piece.
                    UnityEngine.GameObject newBonus = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.bonusObjects[group], newRoad.transform.position, UnityEngine.Quaternion.identity);
                    newBonus.transform.parent = newRoad.transform;
                    // Each bonus gets a fixed local lane offset and depth on the piece, so bonuses
                    // in the same batch never overlap.
                    if (bonusIndex == 0)
                    {
                        newBonus.transform.localPosition = new UnityEngine.Vector3(1.1f, newBonus.transform.localPosition.y, newBonus.transform.localPosition.z);
                        newBonus.transform.localPosition = new UnityEngine.Vector3(newBonus.transform.localPosition.x, newBonus.transform.localPosition.y, 0);
                    }
                    else if (bonusIndex == 1)
                    {
                        newBonus.transform.localPosition = new UnityEngine.Vector3(-0.4f, newBonus.transform.localPosition.y, newBonus.transform.localPosition.z);
                        newBonus.transform.localPosition = new UnityEngine.Vector3(newBonus.transform.localPosition.x, newBonus.transform.localPosition.y, -8);
                    }
                    else if (bonusIndex == 2)
                    {
                        newBonus.transform.localPosition = new UnityEngine.Vector3(-1.1f, newBonus.transform.localPosition.y, newBonus.transform.localPosition.z);
                        newBonus.transform.localPosition = new UnityEngine.Vector3(newBonus.transform.localPosition.x, newBonus.transform.localPosition.y, 8);
                    }
                    else if (bonusIndex == 3)
                    {
                        newBonus.transform.localPosition = new UnityEngine.Vector3(0.4f, newBonus.transform.localPosition.y, newBonus.transform.localPosition.z);
                        newBonus.transform.localPosition = new UnityEngine.Vector3(newBonus.transform.localPosition.x, newBonus.transform.localPosition.y, -18);
                    }
                }
            }
            // Once more than ten pieces have been built, each new piece destroys the oldest piece
            // still alive. The null check skips slots that were destroyed earlier.
            if (this.allRoads.length > 10)
            {
                foreach (UnityEngine.GameObject oldRoad in this.allRoads)
                {
                    if (oldRoad != null)
                    {
                        UnityEngine.Object.Destroy(oldRoad);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Per frame: engine and gear model, visual effects, steering, speed and distance accounting,
    /// fuel, following waypoints, and popup updates. After a game ending it only slows the camera
    /// drift. The death bonus countdown runs in both cases unless traffic is frozen.
    /// </summary>
    public bool Update()
    {
        float gearRatio, torqueRatio, gearDownLimit, wheelSpeed, newGearRatio;
        UnityEngine.Vector3 tilt;
        float targetX, wheelRotation, dLimiter, tempClamp, nextAngle, prevAngle;
        UnityEngine.Vector3 relative;
        if (!this.gameOverFlag)
        {
            // A freeze skips the whole frame, including the death bonus countdown, so no time
            // passes on it.
            if (this.freezeTrafficFlag == true)
            {
                return false;
            }
            // Re-fills the tables if they are empty. The gear values are read once here, and the
            // speed calculation later in the frame uses them even if a shift happens in between.
            if (this.gearRatios.length == 0) this.ratiosSettings();
            gearRatio = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(this.gearRatios[(int)this.currentRatio]);
            if (this.torqueRatios.length == 0) this.ratiosSettings();
            torqueRatio = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(this.torqueRatios[(int)this.currentRatio]);
            gearDownLimit = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(this.gearDownRPM[(int)this.currentRatio]);
            // Braking: the down arrow, force 2 or breakForceFlag 1. It takes priority over the
            // gas.
            if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.DownArrow) || this.force == 2 || this.breakForceFlag == 1)
            {
                this.engineSound.pitch = UnityEngine.Mathf.SmoothStep(this.engineSound.pitch, 1f, 0.15f);
                // In first gear, braking stops lowering the speed once rpm is at or below minRpm,
                // so the car never drops under its crawl speed.
                if (this.currentRatio <= 0)
                {
                    if (!(this.rpm <= this.minRpm)) this.speed = this.speed - this.breakForce * UnityEngine.Time.deltaTime;
                }
                else this.speed = this.speed - this.breakForce * UnityEngine.Time.deltaTime;
                wheelSpeed = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(this.gearRatios[(int)this.currentRatio]);
                // Rpm is recalculated from the reduced speed. For example, 100 km/h in gear 2
                // (ratio 1.15) gives 100 * 518 / 60 * 4.82 * 1.15, about 4786 rpm.
                this.rpm = this.speed * (int)this.whellRpm / 60 * this.lastMultiplier * wheelSpeed;
                if (UnityEngine.Mathf.Ceil(this.speed) == this.minSpeed && this.breakAnimationFlag == true) this.breakAnimationFlag = false;
                // Shifts down one gear per frame once rpm falls below this gear's recorded
                // down-shift rpm.
                if (this.currentRatio > 0 && !(this.rpm >= gearDownLimit))
                {
                    this.currentRatio = this.currentRatio - 1;
                    this.gearSound.audio.Play();
                    if (this.engineSound != null)
                        this.engineSound.pitch = this.engineSound.pitch + 0.2f;
                }
            }
            else
            {
                // Accelerating requires the brake flag to be clear. The down-arrow and force 2
                // cases are already handled above.
                if ((UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow) || this.force == 1) && this.breakForceFlag == 0)
                {
                    this.breakAnimationFlag = true;
                    if (this.sideCrash == null)
                    {
                        this.engineSound.pitch = UnityEngine.Mathf.SmoothStep(this.engineSound.pitch, 1.8f, 0.05f);
                        // Rpm rises by torque times the gear's torque ratio. In first gear that is
                        // 350 * 6.5 = 2275 rpm per second, capped at maxRpm.
                        this.rpm = this.rpm + this.torque * torqueRatio * UnityEngine.Time.deltaTime;
                        this.rpm = this.rpm <= this.maxRpm ? this.rpm : this.maxRpm;
                        // Shifts up at gearUpLimit (6200) unless already in top gear. At 6200 rpm
                        // in first gear the speed is about 42.6 km/h, and the new rpm for that
                        // speed in second gear (ratio 2) is about 3543.
                        if (!(this.rpm < this.gearUpLimit) && (int)this.currentRatio < this.gearRatios.length - 1)
                        {
                            this.currentRatio = this.currentRatio + 1;
                            this.gearSound.audio.Play();
                            if (this.engineSound != null)
                                this.engineSound.pitch = this.engineSound.pitch - 0.1f;
                            newGearRatio = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(this.gearRatios[(int)this.currentRatio]);
                            this.rpm = this.speed * (int)this.whellRpm / 60 * this.lastMultiplier * newGearRatio;
                            // Only an entry still holding its initial 3200 is replaced. From the
                            // second upshift into a gear onward, its down-shift rpm stays fixed.
                            this.gearDownRPM[(int)this.currentRatio] = this.gearDownRPM[(int)this.currentRatio].ToString() == "3200" ? (object)this.rpm : this.gearDownRPM[(int)this.currentRatio];
                        }
                    }
                    else
                    {
                        // While scraping a lane limit, pressing gas drains rpm at eight times the
                        // coasting rate (2800 per second), with the minRpm floor in first gear.
                        this.rpm = this.rpm - this.torque * 8 * UnityEngine.Time.deltaTime;
                        this.rpm = !(this.rpm >= this.minRpm) && this.currentRatio == 0 ? this.minRpm : this.rpm;
                        if (this.currentRatio > 0 && !(this.rpm >= gearDownLimit))
                        {
                            this.currentRatio = this.currentRatio - 1;
                            this.gearSound.audio.Play();
                            if (this.engineSound != null)
                                this.engineSound.pitch = this.engineSound.pitch - 0.1f;
                            newGearRatio = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(this.gearRatios[(int)this.currentRatio]);
                            this.rpm = this.speed * (int)this.whellRpm / 60 * this.lastMultiplier * newGearRatio;
                        }
                    }
                }
                else if (!UnityEngine.Input.GetKey(UnityEngine.KeyCode.DownArrow) && this.force != 2 && this.breakForceFlag == 0)
                {
                    // Coasting loses 350 rpm per second. In first gear rpm is held at minRpm, so
                    // the car keeps rolling at about minSpeed.
                    this.rpm = this.rpm - this.torque * UnityEngine.Time.deltaTime;
                    this.rpm = !(this.rpm >= this.minRpm) && this.currentRatio == 0 ? this.minRpm : this.rpm;
                    if (this.currentRatio > 0 && !(this.rpm >= gearDownLimit))
                    {
                        this.currentRatio = this.currentRatio - 1;
                        this.gearSound.audio.Play();
                        if (this.engineSound != null)
                            this.engineSound.pitch = this.engineSound.pitch - 0.1f;
                        newGearRatio = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(this.gearRatios[(int)this.currentRatio]);
                        this.rpm = this.speed * (int)this.whellRpm / 60 * this.lastMultiplier * newGearRatio;
                    }
                }
            }

            // Visual effects, chosen by the same inputs as the engine model: accelerating, braking
            // or neither.
            if ((UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow) || this.force == 1) && this.breakForceFlag == 0)
            {
                this.bodyXAngle = UnityEngine.Mathf.SmoothStep(this.bodyXAngle, -1.25f, 0.15f);
                if (this.cam.fieldOfView != 60) this.cam.fieldOfView = UnityEngine.Mathf.SmoothStep(this.cam.fieldOfView, 60, 0.1f);
                this.skidmarkSound.audio.Stop();
                this.breakTime = 0;
                // Detaching the skid trails leaves them in the world instead of following the car.
                if (this.newLeftTrail != null)
                {
                    // trailTime grows once per existing trail, so with both trails present it
                    // counts twice as fast. Trails are then removed after about 0.375 s rather
                    // than 0.75 s.
                    this.trailTime = this.trailTime + UnityEngine.Time.deltaTime;
                    this.newLeftTrail.transform.parent = null;
                }
                if (this.newRightTrail != null)
                {
                    this.trailTime = this.trailTime + UnityEngine.Time.deltaTime;
                    this.newRightTrail.transform.parent = null;
                }
                if (!(this.trailTime <= 0.75f) && this.newLeftTrail != null)
                {
                    UnityEngine.Object.Destroy(this.newLeftTrail.gameObject);
                    this.newLeftTrail = null;
                    UnityEngine.Object.Destroy(this.newRightTrail.gameObject);
                    this.newRightTrail = null;
                    this.trailTime = 0;
                }
            }
            else if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.DownArrow) || this.force == 2 || this.breakForceFlag == 1)
            {
                this.breakTime = this.breakTime + UnityEngine.Time.deltaTime;
                this.trailTime = 0;
                this.bodyXAngle = UnityEngine.Mathf.SmoothStep(this.bodyXAngle, 1f, 0.35f);
                if (!(this.speed < 90)) this.cam.fieldOfView = UnityEngine.Mathf.SmoothStep(this.cam.fieldOfView, 50, 0.1f);
                else this.cam.fieldOfView = UnityEngine.Mathf.SmoothStep(this.cam.fieldOfView, 60, 0.1f);
                // A trail is started only if none exists, so a trail left from earlier braking
                // blocks new marks until accelerating destroys it.
                if (this.newLeftTrail == null && !(this.speed < 90))
                {
                    this.skidmarkSound.audio.Play();
                    this.newLeftTrail = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.trailPrefab, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
                    this.newLeftTrail.name = "left_trail";
                    this.newLeftTrail.transform.parent = this.leftTrailContainer.transform;
                    this.newLeftTrail.transform.localPosition = (new UnityEngine.Vector3(0, 0, 0));
                    this.newLeftTrail.active = true;
                }
                if (this.newRightTrail == null && !(this.speed < 90))
                {
                    this.newRightTrail = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.trailPrefab, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
                    this.newRightTrail.name = "right_trail";
                    this.newRightTrail.transform.parent = this.rightTrailContainer.transform;
                    this.newRightTrail.transform.localPosition = (new UnityEngine.Vector3(0, 0, 0));
                    this.newRightTrail.active = true;
                }
                // After 0.75 s of continuous braking, the marks are detached and the skid sound
                // stops. The trail references stay set, so no new marks start while the brake is
                // still held.
                if (!(this.breakTime <= 0.75f))
                {
                    if (this.newLeftTrail != null)
                        this.newLeftTrail.transform.parent = null;
                    if (this.newRightTrail != null)
                        this.newRightTrail.transform.parent = null;
                    this.skidmarkSound.audio.Stop();
                    this.breakTime = 0;
                }
            }
            else
            {
                this.engineSound.pitch = UnityEngine.Mathf.SmoothStep(this.engineSound.pitch, 1f, 0.05f);
                this.bodyXAngle = UnityEngine.Mathf.SmoothStep(this.bodyXAngle, 0, 0.15f);
                if (this.cam.fieldOfView != 60) this.cam.fieldOfView = UnityEngine.Mathf.SmoothStep(this.cam.fieldOfView, 60, 0.1f);
                this.skidmarkSound.audio.Stop();
                if (this.newLeftTrail != null)
                {
                    this.trailTime = this.trailTime + UnityEngine.Time.deltaTime;
                    this.newLeftTrail.transform.parent = null;
                }
                if (this.newRightTrail != null)
                {
                    this.trailTime = this.trailTime + UnityEngine.Time.deltaTime;
                    this.newRightTrail.transform.parent = null;
                }
            }
            // Displayed speed, for example 150 km/h at the default 70% gives 105.
            this.directSpeedNum = this.speed * this.transformSpeedRecent / 100;
            tilt = (UnityEngine.Vector3.zero);
            targetX = 0;
            if (UnityEngine.PlayerPrefs.GetString("CONTROLLER_MODE", "SENSOR") == "SENSOR")
            {
                tilt.x = UnityEngine.Input.acceleration.x;
                // In sensor mode, the sideways accelerometer reading is used, limited to length 1
                // and multiplied by the frame time.
                if (!(tilt.sqrMagnitude <= 1)) tilt.Normalize();
                tilt = tilt * UnityEngine.Time.deltaTime;
                targetX = this.carContainer.transform.localPosition.x + tilt.x * (this.directSpeedNum * this.directionIntensity / 100);
            }
            else
            {
                tilt.x = this.whellPosX;
                tilt = tilt * UnityEngine.Time.deltaTime;
                targetX = UnityEngine.Mathf.SmoothStep(this.carContainer.transform.localPosition.x, this.carContainer.transform.localPosition.x + tilt.x * (this.directSpeedNum * this.directionIntensity / 750), 0.175f);
            }
            // The arrow keys add ±1 per second of steering on top of either controller mode.
            if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow))
                tilt.x = tilt.x - 1f * UnityEngine.Time.deltaTime;
            if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow))
                tilt.x = tilt.x + 1f * UnityEngine.Time.deltaTime;
            // Sideways travel is proportional to the displayed speed. At directSpeedNum 100 and
            // directionIntensity 30, a full tilt moves about 30 units per second, before clamping
            // and smoothing.
            targetX = this.carContainer.transform.localPosition.x + tilt.x * (this.directSpeedNum * this.directionIntensity / 100);
            // The car's lateral position is clamped to the road width of -5.25..5.25.
            if (!(targetX >= -5.25f)) targetX = -5.25f;
            if (!(targetX <= 5.25f)) targetX = 5.25f;
            // After afterExplode, the car is shoved sideways by the remaining skiTime each frame,
            // bypassing the lane clamp. At 60 fps, 0.25 s adds up to about 1.75 units, so the
            // total depends on the frame rate.
            if (this.explodeSide == "left")
            {
                this.skiTime = this.skiTime - UnityEngine.Time.deltaTime;
                if (!(this.skiTime > 0)) this.explodeSide = "none";
                this.carContainer.transform.localPosition = new UnityEngine.Vector3(this.carContainer.transform.localPosition.x - this.skiTime, this.carContainer.transform.localPosition.y, this.carContainer.transform.localPosition.z);
            }
            else if (this.explodeSide == "right")
            {
                this.skiTime = this.skiTime - UnityEngine.Time.deltaTime;
                if (!(this.skiTime > 0)) this.explodeSide = "none";
                this.carContainer.transform.localPosition = new UnityEngine.Vector3(this.carContainer.transform.localPosition.x + this.skiTime, this.carContainer.transform.localPosition.y, this.carContainer.transform.localPosition.z);
            }
            else
            {
                // SmoothStep with t 0.75 moves most of the way to the target each frame.
                this.carContainer.transform.localPosition = new UnityEngine.Vector3(UnityEngine.Mathf.SmoothStep(this.carContainer.transform.localPosition.x, targetX, 0.75f), this.carContainer.transform.localPosition.y, this.carContainer.transform.localPosition.z);
            }
            // Sparks need the position to equal the clamp value exactly. Any other position clears
            // sideCrash and turns the sparks off.
            if (this.carContainer.transform.localPosition.x == -5.25f)
            {
                this.sideCrash = "LEFT";
                this.sideCrashSpark();
            }
            else if (this.carContainer.transform.localPosition.x == 5.25f)
            {
                this.sideCrash = "RIGHT";
                this.sideCrashSpark();
            }
            else
            {
                this.sideCrash = null;
                this.disableSideCrashSpark();
            }
            // Tilt above 0.005 either way rolls the body by speed / 40 + 2 degrees. At 120 km/h
            // that is 5 degrees. A smaller tilt eases the body back upright.
            if (!(tilt.x <= 0.005f)) this.bodyZAngle = UnityEngine.Mathf.SmoothStep(this.bodyZAngle, this.speed / 40 + 2f, 0.25f);
            else if (!(tilt.x >= -0.005f)) this.bodyZAngle = UnityEngine.Mathf.SmoothStep(this.bodyZAngle, 0 - (this.speed / 40 + 2f), 0.25f);
            else this.bodyZAngle = UnityEngine.Mathf.SmoothStep(this.bodyZAngle, 0, 0.2f);
            this.body.transform.eulerAngles = new UnityEngine.Vector3(this.body.transform.eulerAngles.x, this.body.transform.eulerAngles.y, this.bodyZAngle);
            this.body.transform.eulerAngles = new UnityEngine.Vector3(this.bodyXAngle, this.body.transform.eulerAngles.y, this.body.transform.eulerAngles.z);
            // Inverse of the rpm formula: speed = rpm / (4.82 * gearRatio) * 60 / 518. For
            // example, 6000 rpm in top gear (0.6) is about 240 and is capped to maxSpeed 220.
            this.speed = this.rpm / (this.lastMultiplier * gearRatio);
            this.speed = this.speed * 60 / (int)this.whellRpm;
            this.speed = this.speed <= this.maxSpeed ? this.speed : this.maxSpeed;
            // Wheel spin is 25 degrees per km/h per second, capped at 150 degrees in a single
            // frame.
            wheelRotation = this.speed * 25f * UnityEngine.Time.deltaTime;
            wheelRotation = wheelRotation <= 150 ? wheelRotation : 150;
            this.whellFL.transform.Rotate(0, 0, 0 - wheelRotation);
            this.whellFR.transform.Rotate(0, 0, wheelRotation);
            this.whellBL.transform.Rotate(0, 0, 0 - wheelRotation);
            this.whellBR.transform.Rotate(0, 0, wheelRotation);
            // Over-speed time counts above maxTransformSpeed - 30, which is 124 at the defaults.
            if (!(this.directSpeedNum <= this.maxTransformSpeed - 30)) this.overSpeedValue = this.overSpeedValue + UnityEngine.Time.deltaTime;
            // Distance in km. At directSpeedNum 150 and turboMultiplier 3, that is 0.05 km per
            // second. The label shows metres below 1 km.
            this.distance = this.distance + this.directSpeedNum / 1000 * UnityEngine.Time.deltaTime / this.turboMultiplier;
            this.distanceLabel.text = this.distance >= 1f ? this.distance.ToString("#.# KM") : UnityEngine.Mathf.Round(this.distance * 1000) + "M";
            // Score grows at ten times the distance rate.
            this.score = this.score + this.directSpeedNum / 1000 * UnityEngine.Time.deltaTime / this.turboMultiplier * 10;
            // Fuel falls by directSpeedNum / 1600 percent per second. At 100 displayed speed, a
            // full tank lasts 1600 seconds.
            this.gas = this.gas - this.directSpeedNum * UnityEngine.Time.deltaTime / 1600;
            if (this.gasLine != null)
            {
                tempClamp = this.maxLineWidth / 100 * this.gas;
                UnityEngine.Rect gasRect = this.gasLine.pixelInset;
                gasRect.width = tempClamp;
                this.gasLine.pixelInset = gasRect;
            }
            if (this.gasLabel != null)
                this.gasLabel.text = this.gas.ToString("#.#") + "%";
            // An empty tank ends the run. gasWarning sets gameOverFlag, so this branch stops
            // running from the next frame.
            if (!(this.gas > 0)) this.gasWarning();
            dLimiter = UnityEngine.Vector3.Distance(this.transform.position, this.nextWaypoint.position);
            relative = this.transform.InverseTransformPoint(this.nextWaypoint.position);
            // On a straight, the car turns to face the next waypoint once. lookAtFlag stops it
            // from doing so every frame.
            if (this.roadAngle == this.lastAngle)
            {
                if ((this.lookAtFlag == false))
                {
                    this.transform.LookAt(this.nextWaypoint.position);
                    this.lookAtFlag = true;
                }
            }
            else
            {
                // In a curve, yaw is lastAngle plus the travelled fraction of the segment times
                // the turn. For example, a segment of 20 with 10 left and a turn from 0 to 35
                // gives 10 * 35 / 20 + 0.415, about 17.9. The first two branches add or remove 360
                // when lastAngle lies past ±325, so a wrapped heading still gives a small turn.
                if (!(this.lastAngle <= 325) && !(this.lastAngle >= 360)) this.eulerAngle = ((this.roadDistance - dLimiter) * ((this.roadAngle + 360 - this.lastAngle) / this.roadDistance)) + this.angleFix;
                else if (!(this.lastAngle >= -325) && !(this.lastAngle <= -360)) this.eulerAngle = ((this.roadDistance - dLimiter) * ((this.roadAngle + -360 - this.lastAngle) / this.roadDistance)) + this.angleFix;
                else this.eulerAngle = ((this.roadDistance - dLimiter) * ((this.roadAngle - this.lastAngle) / this.roadDistance)) + this.angleFix;
                // Limits the added yaw to one 35 degree turn. Values beyond ±34.8 snap to ±35.
                this.eulerAngle = this.eulerAngle <= 34.8f ? this.eulerAngle : 35;
                this.eulerAngle = this.eulerAngle >= -34.8f ? this.eulerAngle : -35;
                tempClamp = this.lastAngle + this.eulerAngle;
                UnityEngine.Quaternion rotation = this.transform.rotation;
                UnityEngine.Vector3 tempAngle = rotation.eulerAngles;
                tempAngle.y = tempClamp;
                rotation.eulerAngles = tempAngle;
                this.transform.rotation = rotation;
                this.lookAtFlag = false;
            }
            // The waypoint is reached when it is no longer in front of the car (local z ≤ 0). The
            // index then advances, so the next entry must already exist in allWaypoints.
            if (!(relative.z > 0))
            {
                this.lookAtFlag = false;
                this.waypointIndex = this.waypointIndex + 1;
                this.nextWaypoint = (UnityEngine.Transform)this.allWaypoints[(int)this.waypointIndex];
                nextAngle = UnityEngine.Mathf.Round(this.nextWaypoint.localRotation.eulerAngles.y);
                // Only rounded yaws of 35 and 325 count as turns. 325 is applied as -35. Any other
                // value leaves the heading unchanged.
                if (nextAngle == 35)
                {
                    this.roadAngle = this.roadAngle + nextAngle;
                    this.roadAngle = this.roadAngle <= 360 ? this.roadAngle : this.roadAngle - 360;
                    this.angleFix = 0.415f;
                }
                else if (nextAngle == 325)
                {
                    this.roadAngle = this.roadAngle + (nextAngle - 360);
                    this.roadAngle = this.roadAngle >= -360 ? this.roadAngle : this.roadAngle + 360;
                    this.angleFix = -0.415f;
                }
                // The previous and next waypoints set the new segment length and, through
                // lastAngle, the heading the curve starts from.
                this.prevWaypoint = (UnityEngine.Transform)this.allWaypoints[(int)this.waypointIndex - 1];
                this.roadDistance = UnityEngine.Vector3.Distance(this.prevWaypoint.position, this.nextWaypoint.position);
                prevAngle = UnityEngine.Mathf.Round(this.prevWaypoint.localRotation.eulerAngles.y);
                if (prevAngle == 35)
                {
                    this.lastAngle = this.lastAngle + prevAngle;
                    this.lastAngle = this.lastAngle <= 360 ? this.lastAngle : this.lastAngle - 360;
                }
                else if (prevAngle == 325)
                {
                    this.lastAngle = this.lastAngle + (prevAngle - 360);
                    this.lastAngle = this.lastAngle >= -360 ? this.lastAngle : this.lastAngle + 360;
                }
            }
            // Forward motion uses the displayed speed divided by turboMultiplier, so distance and
            // movement stay in step.
            this.transform.Translate(UnityEngine.Vector3.forward * (this.directSpeedNum / this.turboMultiplier) * UnityEngine.Time.deltaTime);
            if (this.nearFlag == true || this.explodeFlag == true) this.generalPointer = UnityEngine.Camera.main.WorldToScreenPoint(this.pointer.transform.position);
            if (this.nearFlag == true) this.updateNear();
            if (this.explodeFlag == true) this.updateExplode();
        }
        else if (!(this.directSpeedNum <= 0))
        {
            this.directSpeedNum = this.directSpeedNum - 150f * UnityEngine.Time.deltaTime;
            this.cam.transform.localPosition = new UnityEngine.Vector3(this.cam.transform.localPosition.x, this.cam.transform.localPosition.y, this.cam.transform.localPosition.z + this.directSpeedNum / this.turboMultiplier * UnityEngine.Time.deltaTime);
        }
        // The death bonus countdown still runs after a game ending. When it expires, the death
        // screen is hidden and bonus offers are allowed again.
        if (this.deathBonusFlag == true)
        {
            this.deathCurrentSeconds = this.deathCurrentSeconds + UnityEngine.Time.deltaTime;
            if (!(this.deathCurrentSeconds > this.deathTargetSeconds))
            {
                this.deathBonusFlag = true;
                // Shows whole seconds and hundredths. For example, 5.37 s remaining gives "05:37".
                int dec = (int)((this.deathTargetSeconds - this.deathCurrentSeconds) * 100);
                dec = dec % 100;
                this.deathScreenCounter.text = string.Format("{0:00}:{1:00}", (int)(this.deathTargetSeconds - this.deathCurrentSeconds), dec);
            }
            else
            {
                this.deathScreen.active = false;
                this.deathBonusFlag = false;
                this.bonusFlag = false;
                this.deathTargetSeconds = 0;
            }
        }
        return false;
    }

    /// <summary>
    /// Lights the spark on the side being scraped. The scrape sound starts once per contact, and
    /// sideCrashSoundFlag stops it from restarting every frame.
    /// </summary>
    public bool sideCrashSpark()
    {
        if (object.ReferenceEquals(this.sideCrash, null) || this.leftSpark == null || this.rightSpark == null)
            return false;
        if (object.Equals(this.sideCrash, "LEFT")) this.leftSpark.active = true;
        else if (object.Equals(this.sideCrash, "RIGHT")) this.rightSpark.active = true;
        if (this.sideCrashSoundFlag == false)
        {
            this.sideCrashSound.audio.Play();
            this.sideCrashSoundFlag = true;
        }
        return false;
    }

    /// <summary>
    /// Called on every frame the car is off the lane limits. The sound is stopped only when a
    /// scrape had started it.
    /// </summary>
    public bool disableSideCrashSpark()
    {
        if (this.leftSpark == null || this.rightSpark == null)
            return false;
        this.leftSpark.active = false;
        this.rightSpark.active = false;
        if (this.sideCrashSoundFlag == true)
        {
            this.sideCrashSound.audio.Stop();
            this.sideCrashSoundFlag = false;
        }
        return false;
    }

    /// <summary>
    /// Updates the speed readout on the physics step.
    /// </summary>
    public void FixedUpdate()
    {
        if (this.speedLabel != null)
            this.speedLabel.text = UnityEngine.Mathf.Round(this.directSpeedNum).ToString();
        float direct_precentage;
        // Speed as a percentage of maxTransformSpeed. For example, 77 of 154 gives 50.
        direct_precentage = (this.directSpeedNum * 100 / this.maxTransformSpeed);
        if (this.speedLine != null)
        {
            float lineWidth;
            // The bar shrinks as speed rises: at 50%, its target width is half of maxLineWidth,
            // and above 100% it goes to 0. SmoothStep eases it toward that target.
            lineWidth = UnityEngine.Mathf.SmoothStep(this.speedLine.pixelInset.width, this.maxLineWidth / 100 * direct_precentage <= this.maxLineWidth ? this.maxLineWidth - this.maxLineWidth / 100 * direct_precentage : 0, 0.25f);
            UnityEngine.Rect speedRect = this.speedLine.pixelInset;
            speedRect.width = lineWidth;
            this.speedLine.pixelInset = speedRect;
        }
    }

    /// <summary>
    /// Ends the run after a crash. gameOverFlag makes this, timesUp and gasWarning exclusive: only
    /// the first one to run shows its screen and writes the report.
    /// </summary>
    public void gameOver()
    {
        if (this.gameOverFlag == true) return;
        this.gameOverFlag = true;
        this.raceGUI.active = false;
        this.gameOverScreen.active = true;
        if (this.nearTextGUI != null)
            this.nearTextGUI.active = false;
        if (this.explodeTextGUI != null)
            this.explodeTextGUI.active = false;
        // Needs a scene object named "crash_sound".
        UnityEngine.GameObject crashSound = UnityEngine.GameObject.Find("crash_sound");
        crashSound.audio.Play();
        this.engineSound.Stop();
        this.sideCrashSound.audio.Stop();
        this.updateReportScreen();
    }

    /// <summary>
    /// Same ending as gameOver but shows the times-up screen. It also plays the crash sound.
    /// </summary>
    public void timesUp()
    {
        if (this.gameOverFlag == true) return;
        this.gameOverFlag = true;
        this.raceGUI.active = false;
        this.timesUpScreen.active = true;
        if (this.nearTextGUI != null)
            this.nearTextGUI.active = false;
        if (this.explodeTextGUI != null)
            this.explodeTextGUI.active = false;
        UnityEngine.GameObject crashSound = UnityEngine.GameObject.Find("crash_sound");
        crashSound.audio.Play();
        this.engineSound.Stop();
        this.sideCrashSound.audio.Stop();
        this.updateReportScreen();
    }

    /// <summary>
    /// Ending for an empty tank. Unlike the other two endings, it plays no crash sound.
    /// </summary>
    public void gasWarning()
    {
        if (this.gameOverFlag == true) return;
        this.gameOverFlag = true;
        this.raceGUI.active = false;
        this.gasWarningScreen.active = true;
        if (this.nearTextGUI != null)
            this.nearTextGUI.active = false;
        if (this.explodeTextGUI != null)
            this.explodeTextGUI.active = false;
        this.engineSound.Stop();
        this.sideCrashSound.audio.Stop();
        this.updateReportScreen();
    }

    /// <summary>
    /// Fills the report from the run's counters, applies the mode multiplier, saves money, the high
    /// score, lifetime totals and fuel, and reports achievements and the score to the Android
    /// activity.
    /// </summary>
    public void updateReportScreen()
    {
        this.distanceTextGUI.text = this.distance.ToString("##.##") + "KM";
        this.distanceResultGUI.text = UnityEngine.Mathf.Ceil(this.distance * this.distancePP).ToString();
        this.overSpeedTextGUI.text = UnityEngine.Mathf.Round(this.overSpeedValue).ToString() + "sec.";
        this.overSpeedResultGUI.text = (UnityEngine.Mathf.Round(this.overSpeedValue) * this.overSpeedPP).ToString();
        this.carDestroyedTextGUI.text = this.carDestroyedValue.ToString();
        this.carDestroyedResultGUI.text = ((int)this.carDestroyedValue * this.carDestroyedPP).ToString();
        this.nearMissTextGUI.text = this.nearMissValue.ToString();
        this.nearMissResultGUI.text = ((int)this.nearMissValue * this.nearMissPP).ToString();
        this.missileAttackTextGUI.text = this.missileAttackValue.ToString();
        this.missileAttackResultGUI.text = (this.missileAttackValue * this.missileAttackPP).ToString();
        this.f16TextGUI.text = this.f16StrikeValue.ToString();
        this.f16ResultGUI.text = (this.f16StrikeValue * this.f16StrikePP).ToString();
        // The displayed earnings add up every category.
        this.moneyGained.text = (UnityEngine.Mathf.Ceil(this.distance * this.distancePP) + UnityEngine.Mathf.Round(this.overSpeedValue) * this.overSpeedPP + (int)this.carDestroyedValue * this.carDestroyedPP + (int)this.nearMissValue * this.nearMissPP + this.missileAttackValue * this.missileAttackPP + this.f16StrikeValue * this.f16StrikePP).ToString();
        uint topScore = (uint)UnityEngine.PlayerPrefs.GetInt("HIHG_SCORE_" + UnityEngine.PlayerPrefs.GetString("GAME_MODE", string.Empty), 0);
        // The mode multiplier is applied here and nowhere else, once, as a run ends only once.
        // Example: 1000 raw points in TWO_WAY give 1300.
        this.score = UnityEngine.Mathf.Ceil(this.score * this.scoreMultipier);
        // Only distance and over-speed money is added here. Near misses, destroyed cars, missiles
        // and F16 strikes were already added to moneyVal and saved when they happened. For
        // example, 2.4 km (ceil of 120) plus 10.6 s over speed (11 * 5 = 55) adds 175.
        this.saveUserMoney((int)(this.moneyVal + UnityEngine.Mathf.Ceil(this.distance * this.distancePP + UnityEngine.Mathf.Round(this.overSpeedValue) * this.overSpeedPP)));
        // The high score is kept per game mode, under the key prefix HIHG_SCORE_ followed by the
        // mode.
        if (!(this.score <= (int)topScore))
        {
            UnityEngine.PlayerPrefs.SetInt("HIHG_SCORE_" + UnityEngine.PlayerPrefs.GetString("GAME_MODE"), (int)this.score);
            UnityEngine.PlayerPrefs.Save();
        }
        this.totalScore.text = this.score.ToString();
        // Requires the Android player. The activity must offer the methods named "achievement" and
        // "saveScore".
        UnityEngine.AndroidJavaClass unityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
        UnityEngine.AndroidJavaObject currentActivity = unityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
        System.Collections.Generic.List<int> arrayOfAchievement = new System.Collections.Generic.List<int>();
        int f16My = UnityEngine.PlayerPrefs.GetInt("PP_F16", 0);
        // Every threshold crossed adds its id, and all of them are sent in one call. The flags are
        // saved for every threshold crossed, so each one fires only once.
        if (f16My + this.f16StrikeValue > 20 && UnityEngine.PlayerPrefs.GetString("PP_F16_FLAG_20", "FALSE") == "FALSE")
        {
            UnityEngine.PlayerPrefs.SetString("PP_F16_FLAG_20", "TRUE");
            UnityEngine.PlayerPrefs.Save();
            arrayOfAchievement.Add(3);
        }
        if (f16My + this.f16StrikeValue > 1000 && UnityEngine.PlayerPrefs.GetString("PP_F16_FLAG_1000", "FALSE") == "FALSE")
        {
            UnityEngine.PlayerPrefs.SetString("PP_F16_FLAG_1000", "TRUE");
            UnityEngine.PlayerPrefs.Save();
            arrayOfAchievement.Add(1);
        }
        // Lifetime totals are stored after the threshold checks, so this run's values count toward
        // the thresholds.
        UnityEngine.PlayerPrefs.SetInt("PP_F16", f16My + this.f16StrikeValue);
        UnityEngine.PlayerPrefs.Save();
        int missileMy = UnityEngine.PlayerPrefs.GetInt("PP_MISSILE", 0);
        if (missileMy + this.missileAttackValue > 20 && UnityEngine.PlayerPrefs.GetString("PP_MISSILE_FLAG_20", "FALSE") == "FALSE")
        {
            UnityEngine.PlayerPrefs.SetString("PP_MISSILE_FLAG_20", "TRUE");
            UnityEngine.PlayerPrefs.Save();
            arrayOfAchievement.Add(4);
        }
        if (missileMy + this.missileAttackValue > 1000 && UnityEngine.PlayerPrefs.GetString("PP_MISSILE_FLAG_1000", "FALSE") == "FALSE")
        {
            UnityEngine.PlayerPrefs.SetString("PP_MISSILE_FLAG_1000", "TRUE");
            UnityEngine.PlayerPrefs.Save();
            arrayOfAchievement.Add(2);
        }
        UnityEngine.PlayerPrefs.SetInt("PP_MISSILE", missileMy + this.missileAttackValue);
        UnityEngine.PlayerPrefs.Save();
        int destroyMy = UnityEngine.PlayerPrefs.GetInt("PP_DESTROY", 0);
        // The destruction total counts missile hits, F16 strikes and destroyed cars together.
        long destroyTotal = (long)(destroyMy + this.missileAttackValue + this.f16StrikeValue) + (int)this.carDestroyedValue;
        if (destroyTotal > 100 && UnityEngine.PlayerPrefs.GetString("PP_DESTROY_FLAG_100", "FALSE") == "FALSE")
        {
            UnityEngine.PlayerPrefs.SetString("PP_DESTROY_FLAG_100", "TRUE");
            UnityEngine.PlayerPrefs.Save();
            arrayOfAchievement.Add(6);
        }
        if (destroyTotal > 1000 && UnityEngine.PlayerPrefs.GetString("PP_DESTROY_FLAG_1000", "FALSE") == "FALSE")
        {
            UnityEngine.PlayerPrefs.SetString("PP_DESTROY_FLAG_1000", "TRUE");
            UnityEngine.PlayerPrefs.Save();
            arrayOfAchievement.Add(7);
        }
        if (destroyTotal > 5000 && UnityEngine.PlayerPrefs.GetString("PP_DESTROY_FLAG_5000", "FALSE") == "FALSE")
        {
            UnityEngine.PlayerPrefs.SetString("PP_DESTROY_FLAG_5000", "TRUE");
            UnityEngine.PlayerPrefs.Save();
            arrayOfAchievement.Add(8);
        }
        UnityEngine.PlayerPrefs.SetInt("PP_DESTROY", (int)destroyTotal);
        UnityEngine.PlayerPrefs.Save();
        // The activity is called only when at least one new threshold was crossed in this run.
        if (arrayOfAchievement.Count > 0)
        {
            System.IntPtr rawArray = UnityEngine.AndroidJNIHelper.ConvertToJNIArray(arrayOfAchievement.ToArray());
            UnityEngine.jvalue[] pargs = new UnityEngine.jvalue[1];
            pargs[0].l = rawArray;
            System.IntPtr m = UnityEngine.AndroidJNIHelper.GetMethodID(currentActivity.GetRawClass(), "achievement");
            UnityEngine.AndroidJNI.CallVoidMethod(currentActivity.GetRawObject(), m, pargs);
        }
        // The leaderboard entry is the mode digit, a dash and the final score. For example,
        // "1-1300" for TWO_WAY.
        string userId = string.Empty;
        string myGameMode = UnityEngine.PlayerPrefs.GetString("GAME_MODE", "ONE_WAY");
        if (myGameMode == "ONE_WAY")
        {
            userId = "0";
        }
        else if (myGameMode == "TWO_WAY")
        {
            userId = "1";
        }
        else if (myGameMode == "TIME")
        {
            userId = "2";
        }
        else
        {
            userId = "0";
        }
        string[] arrayOfUser = new string[] { userId + "-" + this.score.ToString() };
        System.IntPtr rawArrayUser = UnityEngine.AndroidJNIHelper.ConvertToJNIArray(arrayOfUser);
        UnityEngine.jvalue[] pargsUser = new UnityEngine.jvalue[1];
        pargsUser[0].l = rawArrayUser;
        System.IntPtr mU = UnityEngine.AndroidJNIHelper.GetMethodID(currentActivity.GetRawClass(), "saveScore");
        UnityEngine.AndroidJNI.CallVoidMethod(currentActivity.GetRawObject(), mU, pargsUser);
        // Saves the remaining fuel, so the next run starts with this amount.
        UnityEngine.PlayerPrefs.SetFloat("GAS", this.gas);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// Each missile hit adds 100 money right away. updateReportScreen later shows these hits but
    /// does not add them again.
    /// </summary>
    public void increaseMissileAttackValue(int per)
    {
        this.missileAttackValue += per;
        this.moneyVal = (int)(this.moneyVal + this.missileAttackPP * per);
        this.moneyTextGUI.text = this.moneyVal.ToString();
        this.saveUserMoney(this.moneyVal);
    }

    /// <summary>
    /// Counts a near miss: +150 score, +25 money, saved immediately. It then shows the popup at the
    /// pointer unless camera index 2 is active or there is no popup object.
    /// </summary>
    public bool nearAction()
    {
        if (this.gameOverFlag == true) return false;
        // nearCount keeps growing while misses come less than 3 s apart, because nearTime is reset
        // on each one. The popup therefore shows "x2", "x3" and so on.
        this.nearCount = this.nearCount + 1;
        this.nearFlag = false;
        this.nearTime = 0;
        this.nearMissValue = this.nearMissValue + 1;
        this.score = this.score + 150;
        this.moneyVal = (int)(this.moneyVal + this.nearMissPP);
        this.moneyTextGUI.text = this.moneyVal.ToString();
        this.saveUserMoney(this.moneyVal);
        this.wooshSound.audio.Play();
        int camType = UnityEngine.PlayerPrefs.GetInt("CAM_POS_INDEX", 0);
        if (this.nearTextGUI == null || camType == 2) return false;
        this.nearFlag = true;
        UnityEngine.Vector3 newPointer;
        newPointer = (this.generalPointer);
        this.nearTextGUI.active = true;
        UnityEngine.GameObject bgGui = UnityEngine.GameObject.Find("near_bg");
        UnityEngine.GameObject textGui;
        textGui = (UnityEngine.GameObject.Find("near_text"));
        UnityEngine.Rect bgRect = (bgGui.guiTexture.pixelInset);
        bgRect.x = newPointer.x;
        bgGui.guiTexture.pixelInset = bgRect;
        bgRect = (bgGui.guiTexture.pixelInset);
        bgRect.y = newPointer.y + 30;
        bgGui.guiTexture.pixelInset = bgRect;
        UnityEngine.Vector2 textOffset;
        textOffset = (textGui.guiText.pixelOffset);
        textOffset.x = newPointer.x + 50;
        textGui.guiText.pixelOffset = textOffset;
        textOffset = (textGui.guiText.pixelOffset);
        textOffset.y = newPointer.y + 52;
        textGui.guiText.pixelOffset = textOffset;
        textGui.guiText.text = "x" + this.nearCount;
        UnityEngine.Vector3 moneyPoint;
        moneyPoint = (UnityEngine.Camera.main.WorldToScreenPoint(this.moneyPointer.transform.position));
        // moneyGUI[2] is the near-miss money popup. It is placed at the money pointer's screen
        // position and animated by its UpMoney script.
        UnityEngine.GameObject newMoney = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.moneyGUI[2], new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
        UnityEngine.Rect moneyRect = newMoney.guiTexture.pixelInset;
        moneyRect.x = moneyPoint.x;
        newMoney.guiTexture.pixelInset = moneyRect;
        moneyRect = newMoney.guiTexture.pixelInset;
        moneyRect.y = moneyPoint.y;
        newMoney.guiTexture.pixelInset = moneyRect;
        UpMoney upMoneyScript = (UpMoney)(newMoney.GetComponent(typeof(UpMoney)));
        upMoneyScript.enabled = true;
        return false;
    }

    /// <summary>
    /// Each frame the popup eases toward the pointer position that Update refreshed. After 3 s, or
    /// on a game ending, it hides and the combo count resets.
    /// </summary>
    public bool updateNear()
    {
        this.nearTime = this.nearTime + UnityEngine.Time.deltaTime;
        if (this.nearTime > 3 || this.gameOverFlag == true)
        {
            this.nearFlag = false;
            this.nearTextGUI.active = false;
            this.nearTime = 0;
            this.nearCount = 0;
            return false;
        }
        if (this.nearTextGUI == null)
        {
            return false;
        }
        UnityEngine.Vector3 newPointer;
        newPointer = (this.generalPointer);
        UnityEngine.GameObject bgGui = UnityEngine.GameObject.Find("near_bg");
        UnityEngine.GameObject textGui;
        textGui = (UnityEngine.GameObject.Find("near_text"));
        if (bgGui == null || textGui == null)
        {
            return false;
        }
        float bgX = UnityEngine.Mathf.SmoothStep(bgGui.guiTexture.pixelInset.x, newPointer.x, 0.25f);
        UnityEngine.Rect bgRect = (bgGui.guiTexture.pixelInset);
        bgRect.x = bgX;
        bgGui.guiTexture.pixelInset = bgRect;
        float bgY = UnityEngine.Mathf.SmoothStep(bgGui.guiTexture.pixelInset.y, newPointer.y + 30, 0.25f);
        bgRect = bgGui.guiTexture.pixelInset;
        bgRect.y = bgY;
        bgGui.guiTexture.pixelInset = bgRect;
        float textX = UnityEngine.Mathf.SmoothStep(textGui.guiText.pixelOffset.x, newPointer.x + 50, 0.25f);
        UnityEngine.Vector2 textOffset = textGui.guiText.pixelOffset;
        textOffset.x = textX;
        textGui.guiText.pixelOffset = textOffset;
        float textY = UnityEngine.Mathf.SmoothStep(textGui.guiText.pixelOffset.y, newPointer.y + 52, 0.25f);
        textOffset = textGui.guiText.pixelOffset;
        textOffset.y = textY;
        textGui.guiText.pixelOffset = textOffset;
        return false;
    }

    /// <summary>
    /// Counts a destroyed car: +100 score, +10 money. The popup follows the same combo and 3-second
    /// rules as nearAction, but sits below the pointer instead of above it.
    /// </summary>
    public bool explodeAction()
    {
        if (this.gameOverFlag == true) return false;
        this.explodeCount = this.explodeCount + 1;
        this.explodeFlag = false;
        this.explodeTime = 0;
        this.carDestroyedValue = this.carDestroyedValue + 1;
        this.score = this.score + 100;
        this.moneyVal = (int)(this.moneyVal + this.carDestroyedPP);
        this.moneyTextGUI.text = this.moneyVal.ToString();
        this.saveUserMoney(this.moneyVal);
        int camType = UnityEngine.PlayerPrefs.GetInt("CAM_POS_INDEX", 0);
        if (this.explodeTextGUI == null || camType == 2) return false;
        this.explodeFlag = true;
        UnityEngine.Vector3 newPointer;
        newPointer = (this.generalPointer);
        this.explodeTextGUI.active = true;
        UnityEngine.GameObject bgGui = UnityEngine.GameObject.Find("explode_bg");
        UnityEngine.GameObject textGui;
        textGui = (UnityEngine.GameObject.Find("explode_text"));
        UnityEngine.Rect bgRect = (bgGui.guiTexture.pixelInset);
        bgRect.x = newPointer.x;
        bgGui.guiTexture.pixelInset = bgRect;
        bgRect = (bgGui.guiTexture.pixelInset);
        bgRect.y = newPointer.y - 30;
        bgGui.guiTexture.pixelInset = bgRect;
        UnityEngine.Vector2 textOffset;
        textOffset = (textGui.guiText.pixelOffset);
        textOffset.x = newPointer.x + 50;
        textGui.guiText.pixelOffset = textOffset;
        textOffset = (textGui.guiText.pixelOffset);
        textOffset.y = newPointer.y - 10;
        textGui.guiText.pixelOffset = textOffset;
        textGui.guiText.text = "x" + this.explodeCount;
        UnityEngine.Vector3 moneyPoint;
        moneyPoint = (UnityEngine.Camera.main.WorldToScreenPoint(this.moneyPointer.transform.position));
        // moneyGUI[1] is the popup used for a destroyed car.
        UnityEngine.GameObject newMoney = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.moneyGUI[1], new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
        UnityEngine.Rect moneyRect = newMoney.guiTexture.pixelInset;
        moneyRect.x = moneyPoint.x;
        newMoney.guiTexture.pixelInset = moneyRect;
        moneyRect = newMoney.guiTexture.pixelInset;
        moneyRect.y = moneyPoint.y;
        newMoney.guiTexture.pixelInset = moneyRect;
        UpMoney upMoneyScript = (UpMoney)(newMoney.GetComponent(typeof(UpMoney)));
        upMoneyScript.enabled = true;
        return false;
    }

    /// <summary>
    /// Same easing and 3-second timeout as updateNear, for the explosion popup.
    /// </summary>
    public bool updateExplode()
    {
        this.explodeTime = this.explodeTime + UnityEngine.Time.deltaTime;
        if (this.explodeTime > 3 || this.gameOverFlag == true)
        {
            this.explodeFlag = false;
            this.explodeTextGUI.active = false;
            this.explodeTime = 0;
            this.explodeCount = 0;
            return false;
        }
        if (this.explodeTextGUI == null)
        {
            return false;
        }
        UnityEngine.Vector3 newPointer;
        newPointer = (this.generalPointer);
        UnityEngine.GameObject bgGui = UnityEngine.GameObject.Find("explode_bg");
        UnityEngine.GameObject textGui;
        textGui = (UnityEngine.GameObject.Find("explode_text"));
        if (bgGui == null || textGui == null)
        {
            return false;
        }
        float bgX = UnityEngine.Mathf.SmoothStep(bgGui.guiTexture.pixelInset.x, newPointer.x, 0.25f);
        UnityEngine.Rect bgRect = (bgGui.guiTexture.pixelInset);
        bgRect.x = bgX;
        bgGui.guiTexture.pixelInset = bgRect;
        float bgY = UnityEngine.Mathf.SmoothStep(bgGui.guiTexture.pixelInset.y, newPointer.y - 30, 0.25f);
        bgRect = bgGui.guiTexture.pixelInset;
        bgRect.y = bgY;
        bgGui.guiTexture.pixelInset = bgRect;
        float textX = UnityEngine.Mathf.SmoothStep(textGui.guiText.pixelOffset.x, newPointer.x + 50, 0.25f);
        UnityEngine.Vector2 textOffset = textGui.guiText.pixelOffset;
        textOffset.x = textX;
        textGui.guiText.pixelOffset = textOffset;
        float textY = UnityEngine.Mathf.SmoothStep(textGui.guiText.pixelOffset.y, newPointer.y - 10, 0.25f);
        textOffset = textGui.guiText.pixelOffset;
        textOffset.y = textY;
        textGui.guiText.pixelOffset = textOffset;
        return false;
    }

    public void pointToMoney(uint point)
    {
    }

    /// <summary>
    /// Starts a 0.25 s sideways shove toward the given side. Null, empty or "none" leaves any
    /// current shove unchanged.
    /// </summary>
    public bool afterExplode(string colName)
    {
        if ((string.IsNullOrEmpty(colName) || colName == "none"))
            return false;
        this.explodeSide = colName;
        this.skiTime = 0.25f;
        return false;
    }

    public void moneyUp()
    {
        if (this.moneySound != null)
            this.moneySound.audio.Play();
    }

    /// <summary>
    /// Starts an 8-second death bonus and hides all three offer buttons. It does nothing while a
    /// countdown is already running. Update replaces this first counter text on the next frame.
    /// </summary>
    public bool deathBonusEnable()
    {
        if ((this.deathTargetSeconds != 0)) return false;
        this.deathBonusFlag = true;
        this.deathCurrentSeconds = 0;
        this.deathTargetSeconds = this.deathTargetSeconds + 8;
        this.deathScreenCounter.text = (this.deathTargetSeconds - this.deathCurrentSeconds).ToString("00:00");
        this.deathScreen.active = true;
        this.bonusButtons[0].active = false;
        this.bonusButtons[1].active = false;
        this.bonusButtons[2].active = false;
        return false;
    }

    public void resetGUI()
    {
        this.raceGUI.active = true;
    }

    /// <summary>
    /// Adds fuel percent, capped at 100.
    /// </summary>
    public void increaseFuel(int recent)
    {
        this.gas = this.gas + recent;
        this.gas = this.gas <= 100 ? this.gas : 100;
    }

    /// <summary>
    /// Maps a roll to a reward of 5, 10, 25 or 100: 1-500 gives 25, 501-700 gives 5, 701-900 gives
    /// 10 and 901-1000 gives 100. A value of 481 goes straight to 100. Values outside 1..1000 give
    /// 5. The same index picks the popup prefab.
    /// </summary>
    public void increaseMoney(int recent)
    {
        uint lucky = 0;
        UnityScript.Lang.Array arrMoneys = new UnityScript.Lang.Array(new object[]{5, 10, 25, 100});
        if (recent == 481) lucky = 3;
        else
        {
            if (recent > 500 && recent <= 700) lucky = 0;
            if (recent > 700 && recent <= 900) lucky = 1;
            if (recent >= 1 && recent <= 500) lucky = 2;
            if (recent > 900 && recent <= 1000) lucky = 3;
        }
        int moneyAmount = UnityScript.Lang.UnityBuiltins.parseInt((arrMoneys[(int)lucky]).ToString());
        this.moneyVal = this.moneyVal + moneyAmount;
        this.moneyTextGUI.text = this.moneyVal.ToString();
        this.saveUserMoney(this.moneyVal);
        UnityEngine.Vector3 moneyPoint;
        moneyPoint = (UnityEngine.Camera.main.WorldToScreenPoint(this.moneyPointer.transform.position));
        UnityEngine.GameObject newMoney = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.moneyGUI[(int)lucky], new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
        UnityEngine.Rect moneyRect = newMoney.guiTexture.pixelInset;
        moneyRect.x = moneyPoint.x;
        newMoney.guiTexture.pixelInset = moneyRect;
        moneyRect = newMoney.guiTexture.pixelInset;
        moneyRect.y = moneyPoint.y;
        newMoney.guiTexture.pixelInset = moneyRect;
        UpMoney upMoneyScript = (UpMoney)(newMoney.GetComponent(typeof(UpMoney)));
        upMoneyScript.enabled = true;
    }

    /// <summary>
    /// Shows one of three bonus buttons by roll: 1-500 the first, 501-750 the second, 751-1000 the
    /// third. Out-of-range rolls still block further offers.
    /// </summary>
    public bool getLucky(int rangeIndex)
    {
        if (this.bonusFlag == true) return false;
        this.bonusFlag = true;
        this.bonusButtons[0].active = false;
        this.bonusButtons[1].active = false;
        this.bonusButtons[2].active = false;
        if (rangeIndex >= 1 && rangeIndex <= 500) this.bonusButtons[0].active = true;
        else if (rangeIndex >= 501 && rangeIndex <= 750) this.bonusButtons[1].active = true;
        else if (rangeIndex >= 751 && rangeIndex <= 1000) this.bonusButtons[2].active = true;
        return false;
    }

    /// <summary>
    /// Spawns a new F16, replacing any current one. It follows the car's waypoint list starting one
    /// waypoint back, at distance limit 150 and speed 280. The call also closes the bonus offer.
    /// </summary>
    public bool callF16()
    {
        if (this.f16Prefab == null) return false;
        if (this.f16Object != null)
            UnityEngine.Object.Destroy(this.f16Object);
        this.f16Object = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.f16Prefab, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
        F16 f16Script = (F16)(this.f16Object.GetComponent(typeof(F16)));
        f16Script.allWaypoints = (this.allWaypoints);
        // Starting one waypoint back gives -1 when waypointIndex is still 0.
        f16Script.waypointIndex = (int)this.waypointIndex - 1;
        f16Script.distanceLimit = 150;
        f16Script.speed = 280;
        f16Script.enabled = true;
        this.f16Sound.audio.Play();
        this.bonusFlag = false;
        this.bonusButtons[0].active = false;
        this.bonusButtons[1].active = false;
        this.bonusButtons[2].active = false;
        return false;
    }

    public void destroyF16()
    {
        UnityEngine.Object.Destroy(this.f16Object);
    }

    /// <summary>
    /// Each F16 strike adds 150 money right away. Like missile hits, these are not added again in
    /// the report.
    /// </summary>
    public void increaseF16StrikeValue(int per)
    {
        this.f16StrikeValue += per;
        this.moneyVal = (int)(this.moneyVal + this.f16StrikePP * per);
        this.moneyTextGUI.text = this.moneyVal.ToString();
        this.saveUserMoney(this.moneyVal);
    }

    public void explodeSoundPlay()
    {
        if (this.explodeSound != null)
            this.explodeSound.audio.Play();
    }

    /// <summary>
    /// The argument must be a boxed bool, or the unboxing throws. Passing false lets Update drive
    /// again and allows another ending to run.
    /// </summary>
    public void updateGameOverFlag(object sti)
    {
        this.gameOverFlag = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(sti);
    }

    /// <summary>
    /// Plays the horn and turns on the light object. It does nothing if either object is
    /// unassigned.
    /// </summary>
    public bool hornAndLight()
    {
        if (this.hornSound == null || this.lightObject == null) return false;
        this.hornSound.audio.Play();
        this.lightObject.active = true;
        return false;
    }

    public bool disableHornAndLight()
    {
        if (this.hornSound == null || this.lightObject == null) return false;
        this.hornSound.audio.Stop();
        this.lightObject.active = false;
        return false;
    }

    public void backLight()
    {
        this.backLightObject.active = true;
    }

    public void disableBackLight()
    {
        this.backLightObject.active = false;
    }

    /// <summary>
    /// Mutes the engine and the camera's audio source.
    /// </summary>
    public void gameSoundOff()
    {
        this.engineSound.volume = 0;
        this.cam.audio.volume = 0;
    }

    /// <summary>
    /// Restores the volumes and also withdraws any bonus offer on screen.
    /// </summary>
    public void gameSoundOn()
    {
        this.engineSound.volume = 0.6f;
        this.cam.audio.volume = 1f;
        this.bonusFlag = false;
        this.bonusButtons[0].active = false;
        this.bonusButtons[1].active = false;
        this.bonusButtons[2].active = false;
    }

    /// <summary>
    /// Every money change is written and saved at once, so money survives even if the run never
    /// reaches a report.
    /// </summary>
    public void saveUserMoney(int val)
    {
        UnityEngine.PlayerPrefs.SetInt("USER_MONEY", val);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// Saves fuel again when the object goes away, including paths that never reach
    /// updateReportScreen.
    /// </summary>
    public void OnDestroy()
    {
        UnityEngine.PlayerPrefs.SetFloat("GAS", this.gas);
        UnityEngine.PlayerPrefs.Save();
    }
}
