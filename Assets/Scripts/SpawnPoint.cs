/*
 * Runs one wave-based level: Awake finds the scene's UI objects by name, creates the player from
 * the "team" preference and textures the enemy materials, and Start loads saved progress or
 * starting enemy stats into static Global fields. Update drives a string state machine in
 * gameState that shows messages, spawns enemy groups on a timer via SpawnWave, and closes a wave
 * once killAmount (raised by IncreaseScore and UpKillAmount) reaches killTarget (raised by the
 * enemy Spawn methods). LateUpdate turns kills counted within one frame into combo rewards, and
 * PressedButton handles pause, wave and exit actions. Progress and unlocks are kept in PlayerPrefs
 * under keys built from logLevel, which Start sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnPoint : MonoBehaviour {
    /// <summary>
    /// Sizes of the waypoint arrays created in Awake. The Grab methods and SpawnSquad write indexes
    /// 0 to 5, so a value below 6 makes those writes throw IndexOutOfRangeException. The array
    /// sized by noOfBoatGuyWayPoints is filled by GrabBoatWaypoints together with the boat route.
    /// </summary>
    public int noOfSquadWayPoints = 6;
    public int noOfCannonWayPoints = 6;
    public int noOfBoatWayPoints = 6;
    public int noOfBoatGuyWayPoints = 6;
    public int noOfShipWayPoints = 6;
    public int noOfCavWaypoints = 6;

    /// <summary>
    /// Bounds for the float that each SpawnSquad call draws once and passes to every member of that
    /// squad through SetOfficer. Float Random.Range may return either bound, so with these defaults
    /// any value from 25 to 40 inclusive is possible.
    /// </summary>
    public float minRange = 25f;
    public float maxRange = 40f;

    /// <summary>
    /// Skirmish (gameMode 1) tuning. skirmishGroupNumber is how many SpawnWave calls make up one
    /// wave, and skirmishFreqNumber is the number of seconds between those calls. FINISHINGWAVE
    /// raises both after every skirmish wave.
    /// </summary>
    public int skirmishGroupNumber = 10;
    public int skirmishFreqNumber = 7;
    public int sharkGroupNumber = 2;
    public int sharkFreqNumber = 10;
    /// <summary>
    /// Wave number shown to the player in skirmish mode. It starts at 1 and goes up by one in
    /// FINISHINGWAVE, independently of currentWave.
    /// </summary>
    int skirmishWaveCount = 1;

    /// <summary>
    /// Last world position passed to SetLastImpactPoint. Combo popups and coin popups from
    /// LateUpdate, ShipMoney and BoatMoney are instantiated here.
    /// </summary>
    Vector3 lastImpactPoint;
    GameObject playerGO;
    public GameObject ship;
    public GameObject sharkShip;
    public Transform sharkShipSpawnPos;
    public GameObject sharkShip2;
    public Transform sharkShipSpawnPos2;
    public Transform initBoat1;
    public Transform initBoat2;
    public Transform initBoat3;
    public Transform initBoat4;
    public Transform initSquad1;
    public Transform initSquad2;
    public Transform initSquad3;
    public Transform initSquad4;
    public Transform flagPos;
    public GameObject confedFlag;
    public GameObject unionFlag;
    /// <summary>
    /// Mode 0 wave table: noInWaves[i] is the number of groups wave i spawns, and waveTimes[i] is
    /// the seconds between them. Once currentWave runs past the last entry of noInWaves, both
    /// arrays are read at their last index. Below that point waveTimes is indexed by currentWave,
    /// so it needs at least as many entries as noInWaves.
    /// </summary>
    public int[] noInWaves;
    public int[] waveTimes;
    int startingAmmo;
    public int ammoFillUP;
    public float playerHealth;
    /// <summary>
    /// Seconds a wave message stays up, the delay before the first wave is announced, and the pause
    /// between a finished wave and the upgrade screen. guiTime counts down from this value for all
    /// three.
    /// </summary>
    public float guiTimeOut;
    public string level;
    public Transform playerPos;
    public Quaternion playerRot;
    public AudioClip confederateLooseTune;
    public AudioClip confederateWinTune;
    public AudioClip unionLooseTune;
    public AudioClip unionWinTune;
    public AudioClip nextWaveTune;

    /// <summary>
    /// score is the running level score. It is saved under logLevel + "currentscore" after each
    /// wave and read back on continue or restart.
    /// </summary>
    int score;
    /// <summary>
    /// currentWave counts completed waves and indexes noInWaves in mode 0. waveCount counts the
    /// groups spawned in the wave now running and is zeroed when the wave is finished.
    /// </summary>
    int currentWave;
    int waveCount;
    /// <summary>
    /// Seconds until the next SpawnWave while the state is WAVES. It starts at 1, so the first
    /// group of every wave appears one second after the wave begins.
    /// </summary>
    float spawnTime;
    /// <summary>
    /// Shared countdown for both message timeouts. Update lowers it only while startWaveTimeout or
    /// endWaveTimeout is set.
    /// </summary>
    float guiTime;
    /// <summary>
    /// Cleared by PlayerDead and reported by CheckPlayer.
    /// </summary>
    bool isPlayer;
    /// <summary>
    /// isCannon and isShip limit SpawnCannon and SpawnShip to one unit each. isCannon is cleared
    /// when SpawnWave ends a wave, so each wave gets a fresh cannon.
    /// </summary>
    bool isCannon;
    bool isShip;
    bool isBoat;
    bool isBoatGuy;
    /// <summary>
    /// Current state of the Update state machine. States are compared as strings, so a new state
    /// must match its case label exactly. Unknown values, including END, fall to the empty default
    /// case.
    /// </summary>
    string gameState;
    /// <summary>
    /// killTarget sums the kill value of every enemy spawned this wave: squad 3 or 5, cavalry 4,
    /// and cannon, ship, boat or boat guy 1 each. killAmount counts reported kills. FINISHINGWAVE
    /// waits until killAmount &gt;= killTarget and then zeroes both.
    /// </summary>
    int killTarget;
    int killAmount;
    /// <summary>
    /// startWaveTimeout hides the wave message guiTimeOut seconds after it appears. endWaveTimeout
    /// holds back the first wave announcement, or the upgrade screen after a wave, by the same
    /// time.
    /// </summary>
    bool startWaveTimeout;
    bool endWaveTimeout;

    /// <summary>
    /// Waypoint arrays refilled by the Grab methods before each spawn and handed to the spawned
    /// unit. The matching Pos object is the route start, where that unit is instantiated.
    /// </summary>
    GameObject[] squadWaypoints;
    GameObject squadWaypointPos;
    GameObject[] boatWayPoints;
    GameObject boatWayPointPos;
    GameObject[] boatguyWayPoints;
    GameObject boatguyWayPointPos;
    GameObject[] cannonWayPoints;
    GameObject cannonWayPointPos;
    GameObject[] cavalryWayPoints;
    GameObject cavalryWayPointPos;

    GameObject playerCamera;
    /// <summary>
    /// comboKillCount goes up with each kill reported through IncreaseScore or JustScore.
    /// LateUpdate compares it with previousComboKillCount to find how many kills landed since its
    /// last run.
    /// </summary>
    int comboKillCount;
    int previousComboKillCount;
    /// <summary>
    /// enemyTeam is "union" or "confed" and only picks the win or loss tune. enemyTeamName is the
    /// enemy side whose textures and hats are loaded, and it is used as the prefix of resource
    /// names.
    /// </summary>
    string enemyTeam;
    bool isPaused;
    /// <summary>
    /// isDisabled is set when the level is won and cleared on loss or surrender; CheckState returns
    /// it.
    /// </summary>
    bool isDisabled;
    /// <summary>
    /// isGameOver is set by every ending state and returned by GetState.
    /// </summary>
    bool isGameOver;

    public GameObject doubleKillCombo;
    public GameObject tripleKillCombo;
    public GameObject quadKillCombo;
    public GameObject epicKillCombo;
    public GameObject legKillCombo;

    public GameObject plusAmmo;

    public GameObject oneDollar;
    public GameObject twoDollar;
    public GameObject threeDollar;
    public GameObject fourDollar;
    public GameObject fiveDollar;
    public GameObject sixDollar;
    public GameObject tenDollar;
    public GameObject twelveDollar;
    public GameObject fifteenDollar;
    public GameObject thirtyDollar;

    public Camera mainCamera;
    public Camera cameraWin;
    public Camera cameraLoose;

    /// <summary>
    /// 0 for the wave-table campaign and 1 for endless skirmish. Start reads it from the "gamemode"
    /// preference.
    /// </summary>
    int gameMode;
    /// <summary>
    /// Copy of level made in Start and used to build per-level PlayerPrefs keys. For level "mine"
    /// these are "contmine", "minecurrentscore", "minewavecount" and "officer_current_healthmine".
    /// </summary>
    string logLevel;
    public bool isIOSPaid;

    //for alayltics
    int startingMoney;
    int totalDoubleKills;
    int totalTripleKills;
    int totalQuadKills;
    int totalEpicKills;
    int totalLegendKills;

    LifeTimerNew lifeTimer;

    public GameObject player;
    public Material playerMat;
    public GameObject hatStetson;
    public GameObject hatKepi;
    public GameObject hatRussFur;
    public GameObject hatChapFrench;
    public GameObject hatChapBritish;
    public GameObject hatChapRussian;
    public GameObject officer;
    public GameObject flagOfficer;
    public Material officerMat;
    public Material flagMaterial;
    public GameObject squadMember;
    public Material squadMemberMat;
    public GameObject enemyCannon;
    public GameObject cavalryLead;
    public GameObject cavalary;
    public Material cavLeadMaterial;
    public Material cavMaterial;
    public GameObject boatGuy;
    public GameObject sharkBoatGuy;
    public GameObject boat;
    public GameObject sharkBoat;
    public GameObject friendlyTroopPrefab;
    public Transform[] friendlyPositions;
    /// <summary>
    /// Index into friendlyPositions of the next free friendly slot. SpawnFriendly stops once every
    /// slot has been used.
    /// </summary>
    int friendlyPosCount;

    /// <summary>
    /// Hat prefabs chosen in Awake for the enemy side, with their materials already swapped. They
    /// are cloned onto each spawned officer, soldier and cannon crew member.
    /// </summary>
    GameObject officerHat;
    GameObject infantaryHat;
    string enemyTeamName;

    //tweening
    TweenPosition persistPanelTween;
    TweenPosition nextWavePanelTween;
    TweenPosition upgradeScreenTween;
    TweenPosition restartScreenTween;

    ButtonPress restartLevelButton;
    ButtonPress exitLevelButton;

    ButtonPress useMenuButtonPress;

    GameObject menuBG;

    GameObject continueWaveButton;
    ButtonPress continueWavePress;
    GameObject nextWaveButton;
    ButtonPress nextWavePress;

    GameObject continueWaveButtonTwo;
    ButtonPress continueWavePressTwo;
    GameObject nextWaveButtonTwo;
    ButtonPress nextWavePressTwo;

    GameObject gameHUD;

    ButtonPress mutedButton;
    bool isSoundMuted;
    UILabel soundMuteLabel;

    ButtonPress inverseButton;
    bool invToggle;
    UILabel invertYLabel;

    ButtonPress controlTypeButton;
    UILabel controlTypeLabel;

    ButtonPress gameExitButton;

    UISlider healthSlider;

    UILabel scoreLabel;
    UILabel coinsLabel;
    UILabel diamondsLabel;
    UILabel wavesLeftLabel;

    TweenPosition ingameMessageTween;
    UILabel ingameMessageLabel;

    //orbitControlls
    GameObject leftJoyCircle;
    JoystickCircle leftJoyCircleComp;
    GameObject dpad;
    GameObject leftJoy;

    public AudioListener audioList;

    public GQFbListener fbListener;

    HeyzapManager heyzap;

    // new singular manager:
    Manager manager;

    // In-Game GUI items for Mortars and Health Packs
    UILabel mortarAmountLabel;
    UILabel healthAmountLabel;
    UISprite mortaButton;
    UISprite healthButton;
    UISprite zoomButton;

    public bool isTesting;
    public int xpWaveGain;
    public int coinsGain;

    /// <summary>
    /// Target value for the health bar: the player's current total health over its default total,
    /// read from Global each frame.
    /// </summary>
    public float tmphp;

    /// <summary>
    /// Cleared by escapeDelay 0.1 seconds after that coroutine starts.
    /// </summary>
    public bool isPressDelay;

    /// <summary>
    /// Returns the player instance created in Awake or in the latest RestartLevel, not the prefab
    /// held in player.
    /// </summary>
    public GameObject GetPlayerObject()
    {
        return playerGO;
    }

    /// <summary>
    /// Debug button drawn only when isTesting is set. Zeroing "cont" + logLevel makes the next
    /// Start take the fresh-start branch at wave 0.
    /// </summary>
    public void OnGUI()
    {
        if (isTesting && GUI.Button(new Rect(10f, 40f, 100f, 100f), "RESET WAVES"))
        {
            PlayerPrefs.SetInt("cont" + logLevel, 0);
        }
    }

    /// <summary>
    /// Lookups here use GameObject.Find, which returns only active objects. Each named object must
    /// therefore be active when the scene loads; otherwise Find returns null and the following
    /// GetComponent call throws NullReferenceException.
    /// </summary>
    public void Awake()
    {
        if (!isTesting)
        {
            // Skipped in test mode, which is why every later use of manager, heyzap and lifeTimer
            // checks isTesting. fbListener is not found in test mode, so it keeps the inspector
            // value, and its later uses are not guarded.
            manager = GameObject.Find("LevelManager").GetComponent<Manager>();
            heyzap = GameObject.Find("Heyzap").GetComponent<HeyzapManager>();
            fbListener = GameObject.Find("FENDATRAFbListener").GetComponent<GQFbListener>();
        }

        // NGUI position tweens for the panels. Play() runs a tween forward and Play(false) runs it
        // back, and the code below uses both to show and hide panels.
        persistPanelTween = GameObject.Find("PersistanPanel").GetComponent<TweenPosition>();
        nextWavePanelTween = GameObject.Find("NextWavePanel").GetComponent<TweenPosition>();
        upgradeScreenTween = GameObject.Find("CannonUpgradeScreen").GetComponent<TweenPosition>();
        restartScreenTween = GameObject.Find("RestartScreen").GetComponent<TweenPosition>();
        ingameMessageTween = GameObject.Find("GameMessage").GetComponent<TweenPosition>();
        ingameMessageLabel = GameObject.Find("ingamemessageLabel").GetComponent<UILabel>();

        // Health bar and HUD labels. Update writes the bar and the kill label, and UpdateText
        // writes the coin, score and diamond labels.
        healthSlider = GameObject.Find("HealthProgressBar").GetComponent<UISlider>();
        wavesLeftLabel = GameObject.Find("WavesLeftLabel").GetComponent<UILabel>();
        scoreLabel = GameObject.Find("GameScoreLabel").GetComponent<UILabel>();
        coinsLabel = GameObject.Find("GameCoinsLabel").GetComponent<UILabel>();
        diamondsLabel = GameObject.Find("GameDiamondsLabel").GetComponent<UILabel>();
        soundMuteLabel = GameObject.Find("SoundMuteLabel").GetComponent<UILabel>();
        invertYLabel = GameObject.Find("invertYLabel").GetComponent<UILabel>();

        controlTypeLabel = GameObject.Find("controlTypeLabel").GetComponent<UILabel>();

        gameExitButton = GameObject.Find("InGameYes").GetComponent<ButtonPress>();
        gameExitButton.SetReceiver(this.gameObject);

        controlTypeButton = GameObject.Find("ControlsButton").GetComponent("ButtonPress") as ButtonPress;
        controlTypeButton.SetReceiver(this.gameObject);

        inverseButton = GameObject.Find("InvertYButton").GetComponent<ButtonPress>();
        inverseButton.SetReceiver(this.gameObject);

        useMenuButtonPress = GameObject.Find("UseMenuButton").GetComponent("ButtonPress") as ButtonPress;
        useMenuButtonPress.SetReceiver(this.gameObject);

        mutedButton = GameObject.Find("SoundButton").GetComponent<ButtonPress>();
        mutedButton.SetReceiver(this.gameObject);

        menuBG = GameObject.Find("Lighter-bg");

        continueWaveButton = GameObject.Find("ContWaveButton");
        continueWavePress = continueWaveButton.GetComponent<ButtonPress>();
        continueWavePress.SetReceiver(this.gameObject);

        nextWaveButton = GameObject.Find("NextWaveButton");
        nextWavePress = nextWaveButton.GetComponent<ButtonPress>();
        nextWavePress.SetReceiver(this.gameObject);

        // These two buttons are set up field by field. _function is given the names of this
        // class's RestartLevel and ExitLevel methods, both of which take one string, and message
        // is that argument. RestartLevel receives the loaded scene name and does not use it.
        restartLevelButton = GameObject.Find("RestartLevelButton").GetComponent<ButtonPress>();
        restartLevelButton.receiver = this.gameObject;
        restartLevelButton._function = "RestartLevel";
        restartLevelButton.message = Application.loadedLevelName;

        exitLevelButton = GameObject.Find("ExitLevelButton").GetComponent<ButtonPress>();
        exitLevelButton.receiver = this.gameObject;
        exitLevelButton._function = "ExitLevel";
        exitLevelButton.message = "";

        gameHUD = GameObject.Find("GameHUD");

        // The consumable counters start from the Global values as they stand before Global.OnAwake
        // runs further down. ContinueWave and NextWave refresh these labels later.
        mortarAmountLabel = GameObject.Find("mortamountLabel").GetComponent<UILabel>();
        healthAmountLabel = GameObject.Find("healthamountLabel").GetComponent<UILabel>();
        mortarAmountLabel.text = Global.player_mortar_amount.ToString();
        healthAmountLabel.text = Global.player_health_pack_amount.ToString();


        Debug.Log("DO WE GET THIS FAR");

        // The control widgets must be found before ChangeControls, which switches them on and off.
        leftJoyCircle = GameObject.Find("JoystickCircle");
        leftJoyCircleComp = leftJoyCircle.GetComponent<JoystickCircle>();

        dpad = GameObject.Find("d-pad");
        leftJoy = GameObject.Find("LeftJoystick");

        // While "defaultcontrol" is not yet 2, the control type is forced to "circle" and the flag
        // is stored. Once the flag is stored, later choices made through controlswap are kept.
        if (PlayerPrefs.GetInt("defaultcontrol") != 2)
        {
            PlayerPrefs.SetInt("defaultcontrol",2);
            PlayerPrefs.SetString("controltype", "circle"); 
        }

        ChangeControls();

	
        // Global.OnAwake runs before startingMoney takes its snapshot of the coins, so the
        // snapshot sees whatever OnAwake sets.
        Global.OnAwake();
        startingMoney = Global.player_cannon_coins;
        totalDoubleKills = 0;
        totalTripleKills = 0;
        totalQuadKills = 0;
        totalEpicKills = 0;
        totalLegendKills = 0;

        Global.ballsFired = 0;

        // clean up the remaining gamemusic:
        if (GameObject.Find("MenuMusic(Clone)") != null)
            Destroy(GameObject.Find("MenuMusic(Clone)") );

        // Cursor hidden and locked for play. PressedButton unlocks it for the menus and locks it
        // again on ContinueWave and NextWave.
        Cursor.visible = false;
        Screen.lockCursor = true;
        // Arrays sized from the inspector counts; the Grab methods fill them in place before each
        // spawn.
        squadWaypoints = new GameObject[noOfSquadWayPoints];
        cannonWayPoints = new GameObject[noOfCannonWayPoints];
        boatWayPoints = new GameObject[noOfBoatWayPoints];
        boatguyWayPoints = new GameObject[noOfBoatGuyWayPoints];
        cavalryWayPoints = new GameObject[noOfCavWaypoints];

        // aditional values for the skirmish mode:
        skirmishWaveCount = 1;

        // Initial wave state. RestartLevel repeats this block field for field, so a field that
        // needs resetting has to be reset in both places.
        spawnTime = 1.0f;
        currentWave = 0;
        waveCount = 0;
        killAmount = 0;
        killTarget = 0;
        isPlayer = true;
        isCannon = false;
        isShip = false;
        isBoat = false;
        isBoatGuy = false;
        startWaveTimeout = true;
        isGameOver = false;
        comboKillCount = 0;
        previousComboKillCount = 0;
        // guiTime starts full and both timeouts are set, so STARTINGWAVES announces the first wave
        // after guiTimeOut seconds.
        guiTime = guiTimeOut;
        endWaveTimeout = true;

        // The player's side from the "team" preference decides the player texture, enemyTeam and
        // enemyTeamName. For example, "british" gives the enemy name "french", so the loads below
        // ask for "french_infantry_officer", "french_cavalry", "flags/french_flag" and so on. Any
        // other value, including a missing key, falls to the last branch, which plays as union.
        if(PlayerPrefs.GetString("team") == "confederate"){
            playerGO = Instantiate(player,playerPos.position,playerRot);
            playerMat.mainTexture = Resources.Load("confederate_infantry") as Texture;
            enemyTeam = "union";
            enemyTeamName = "union";
        }else if(PlayerPrefs.GetString("team") == "union"){
            playerGO = Instantiate(player,playerPos.position,playerRot);
            playerMat.mainTexture = Resources.Load("union_infantry") as Texture;
            enemyTeam = "confed";
            enemyTeamName = "confederate";
        }else if(PlayerPrefs.GetString("team") == "british"){
            playerGO = Instantiate(player,playerPos.position,playerRot);
            playerMat.mainTexture = Resources.Load("british_infantry") as Texture;
            enemyTeam = "confed";
            enemyTeamName = "french";
        }else if(PlayerPrefs.GetString("team") == "french"){

            playerGO = Instantiate(player,playerPos.position,playerRot);
            playerMat.mainTexture = Resources.Load("french_infantry") as Texture;
            enemyTeam = "union";
            enemyTeamName = "british";
        }else if(PlayerPrefs.GetString("team") == "russian"){
            playerGO = Instantiate(player,playerPos.position,playerRot);
            playerMat.mainTexture = Resources.Load("russian_infantry") as Texture;
            enemyTeam = "confed";
            enemyTeamName = "french";
        }else{
            playerGO = Instantiate(player,playerPos.position,playerRot);
            playerMat.mainTexture = Resources.Load("union_infantry") as Texture;
            enemyTeam = "confed";
            enemyTeamName = "confederate";
            // Written back so that later reads of "team", such as the one in
            // SpawnFriendlyInfantaryHat, also see union.
            PlayerPrefs.SetString("team","union");
        }
		
        Debug.Log("ENEMY TEAM: " + enemyTeamName + "  " + enemyTeam);
        // Instantiated objects get a "(Clone)" suffix; this gives the player a fixed name instead.
        playerGO.name = "mainPlayer";

        // These are material assets shared by every renderer that uses them, so swapping
        // mainTexture retextures all enemies, including those spawned later. Resources.Load
        // returns null for a missing path, which leaves the material without a texture.
        officerMat.mainTexture = Resources.Load(enemyTeamName + "_infantry_officer") as Texture;
		cavLeadMaterial.mainTexture = Resources.Load(enemyTeamName + "_cavalry_officer") as Texture;
		cavMaterial.mainTexture = Resources.Load(enemyTeamName + "_cavalry") as Texture;
        flagMaterial.mainTexture = Resources.Load("flags/" + enemyTeamName + "_flag") as Texture;

        // Picks the hat officers wear and gives it the officer material. With the enemy names
        // Awake produces, union and confederate use the stetson, and french and british use their
        // own chapeau. A name with no matching case leaves officerHat null.
        switch(enemyTeamName){
            case "union":
                hatStetson.GetComponent<Renderer>().material = officerMat;
                officerHat = hatStetson;
                break;
            case "confederate":
                hatStetson.GetComponent<Renderer>().material = officerMat;
                officerHat = hatStetson;
                break;
            case "french":
                hatChapFrench.GetComponent<Renderer>().material = officerMat;
                officerHat = hatChapFrench;
                break;
            case "british":
                hatChapBritish.GetComponent<Renderer>().material = officerMat;
                officerHat = hatChapBritish;
                break;
            case "russian":
                hatChapRussian.GetComponent<Renderer>().material = officerMat;
                officerHat = hatChapRussian;
                break;
        }

        // The kepi gets the enemy infantry material and becomes infantaryHat, the default soldier
        // hat that SpawnInfantaryHat and SpawnCannonHats clone.
        squadMemberMat.mainTexture = Resources.Load(enemyTeamName + "_infantry") as Texture;
        hatKepi.GetComponent<Renderer>().material = squadMemberMat;
        infantaryHat = hatKepi;

        // The win and loss cameras stay off until LEVELWON or SURRENDER switches one of them on.
        playerCamera = GameObject.Find("Camera");
        cameraWin.enabled = false;
        cameraLoose.enabled = false;
        isDisabled = false;
    }

    /// <summary>
    /// With lives left, this clears the dead cannon and repeats Awake's reset and team setup with a
    /// new player instance. It then resumes at the last saved wave through STARTNEXTWAVE and
    /// notifies the camera scripts and the button control. With no lives left it runs the exit flow
    /// instead. The string argument is not read.
    /// </summary>
    public void RestartLevel( string msg )
    {
        // Lives are read from the "lifeamount" preference, the same check that STARTNEXTWAVE,
        // LEVELLOST and NextWave use.
        if( PlayerPrefs.GetInt( "lifeamount" ) > 0 ){
            // remove the dead cannon, in case we're in game and plan to restart
            // cause we need to find it on when we need to restart a wave in skirmish
            GameObject destroyCann = GameObject.Find( "new_dead_cannon(Clone)" );
            Destroy( destroyCann );

            // Stops any win or loss tune still playing on this object's AudioSource.
            GetComponent<AudioSource>().Stop();
            //reset values
            startingMoney = Global.player_cannon_coins;
            totalDoubleKills = 0;
            totalTripleKills = 0;
            totalQuadKills = 0;
            totalEpicKills = 0;
            totalLegendKills = 0;

            Global.ballsFired = 0;

            // aditional values for the skirmish mode:
            skirmishWaveCount = 1;

            spawnTime = 1.0f;
            currentWave = 0;
            waveCount = 0;
            killAmount = 0;
            killTarget = 0;
            isPlayer = true;
            isCannon = false;
            isShip = false;
            isBoat = false;
            isBoatGuy = false;
            startWaveTimeout = true;
            isGameOver = false;
            comboKillCount = 0;
            previousComboKillCount = 0;
            guiTime = guiTimeOut;
            endWaveTimeout = true;

            // Same side table as Awake, creating a fresh player instance from the prefab.
            if(PlayerPrefs.GetString("team") == "confederate"){
                playerGO = Instantiate(player,playerPos.position,playerRot);
                playerMat.mainTexture = Resources.Load("confederate_infantry") as Texture;
                enemyTeam = "union";
                enemyTeamName = "union";
            }else if(PlayerPrefs.GetString("team") == "union"){
                playerGO = Instantiate(player,playerPos.position,playerRot);
                playerMat.mainTexture = Resources.Load("union_infantry") as Texture;
                enemyTeam = "confed";
                enemyTeamName = "confederate";
            }else if(PlayerPrefs.GetString("team") == "british"){
                playerGO = Instantiate(player,playerPos.position,playerRot);
                playerMat.mainTexture = Resources.Load("british_infantry") as Texture;
                enemyTeam = "confed";
                enemyTeamName = "french";
            }else if(PlayerPrefs.GetString("team") == "french"){
                playerGO = Instantiate(player,playerPos.position,playerRot);
                playerMat.mainTexture = Resources.Load("french_infantry") as Texture;
                enemyTeam = "union";
                enemyTeamName = "british";
            }else if(PlayerPrefs.GetString("team") == "russian"){
                playerGO = Instantiate(player,playerPos.position,playerRot);
                playerMat.mainTexture = Resources.Load("russian_infantry") as Texture;
                enemyTeam = "confed";
                enemyTeamName = "french";
            }else{
                playerGO = Instantiate(player,playerPos.position,playerRot);
                playerMat.mainTexture = Resources.Load("union_infantry") as Texture;
                enemyTeam = "confed";
                enemyTeamName = "confederate";
                PlayerPrefs.SetString("team","union");
            }

            playerGO.name = "mainPlayer";

            officerMat.mainTexture = Resources.Load(enemyTeamName + "_infantry_officer") as Texture;
            cavLeadMaterial.mainTexture = Resources.Load(enemyTeamName + "_cavalry_officer") as Texture;
            cavMaterial.mainTexture = Resources.Load(enemyTeamName + "_cavalry") as Texture;
            flagMaterial.mainTexture = Resources.Load("flags/" + enemyTeamName + "_flag") as Texture;

            switch(enemyTeamName){
                case "union":
                    hatStetson.GetComponent<Renderer>().material = officerMat;
                    officerHat = hatStetson;
                    break;
                case "confederate":
                    hatStetson.GetComponent<Renderer>().material = officerMat;
                    officerHat = hatStetson;
                    break;
                case "french":
                    hatChapFrench.GetComponent<Renderer>().material = officerMat;
                    officerHat = hatChapFrench;
                    break;
                case "british":
                    hatChapBritish.GetComponent<Renderer>().material = officerMat;
                    officerHat = hatChapBritish;
                    break;
                case "russian":
                    hatChapRussian.GetComponent<Renderer>().material = officerMat;
                    officerHat = hatChapRussian;
                    break;
            }
			
			
            squadMemberMat.mainTexture = Resources.Load(enemyTeamName + "_infantry") as Texture;
            hatKepi.GetComponent<Renderer>().material = squadMemberMat;
            infantaryHat = hatKepi;

            playerCamera = GameObject.Find("Camera");
            cameraWin.enabled = false;
            cameraLoose.enabled = false;
            isDisabled = false;

            // The bar is set straight to full here rather than easing up through Update's Lerp.
            healthSlider.value = 1.0f;

            Global.StartGame();

            // On the next Update, STARTNEXTWAVE spends a life, announces the wave and spawns the
            // opening squads. currentWave and score come from the values saved after the last
            // completed wave, so a restart replays the wave that was lost.
            gameState = "STARTNEXTWAVE";
            currentWave = PlayerPrefs.GetInt( "cont" + logLevel );
            score = PlayerPrefs.GetInt( logLevel + "currentscore" );

            // The cannon pivot, orbit camera and button control are told about the restart and the
            // new player; how each reacts is defined in those classes.
            CannonPivot cp = mainCamera.GetComponent<CannonPivot>();
            cp.Restarted();

            MouseOrbit mo = mainCamera.GetComponent<MouseOrbit>();
            mo.Restarted();

            GameButtonControl gbc = GameObject.Find("GameButtonControl").GetComponent<GameButtonControl>();
            gbc.ReGetPlayer();
            restartScreenTween.Play(false);
            gameHUD.SetActive(true);
        } else {
            // if we don't have enough lifes, just show the exit level screen
            ingameMessageTween.Play(false);
            persistPanelTween.Play();
            // MenuPause pauses and shows the menu, then exitPressed saves the wave and coins and
            // switches to level select.
            PressedButton("MenuPause");
            PressedButton("exitPressed");
            if( !isTesting ){
                manager.ButtonPressed("unhidebackbutton");
            }
        }
    }

    /// <summary>
    /// Hides the HUD and shows the menu background and persistent panel. It then runs exitPressed,
    /// which saves progress and returns to level select. The string argument is not read.
    /// </summary>
    public void ExitLevel( string msg )
    {
        gameHUD.SetActive(false);
        menuBG.SetActive(true);

        ingameMessageTween.Play(false);
        persistPanelTween.Play();

        PressedButton("exitPressed");
        if( !isTesting ){
            manager.ButtonPressed("unhidebackbutton");
        }
    }

    /// <summary>
    /// Unity calls Start after the Awake of every object loaded with the scene, so playerGO and the
    /// UI references found in Awake are ready here.
    /// </summary>
    public void Start()
    {
        friendlyPosCount = 0;
        // lifeTimer is looked up only outside test mode, and each UseLife call checks isTesting
        // the same way.
        if( !isTesting )
            lifeTimer = GameObject.Find("LifeTimer").GetComponent<LifeTimerNew>();

        healthSlider.value = 1.0f;

        // Triple gains multiplies coin rewards by three: combos give 3, 6, 12, 15 or 30 instead of
        // 1, 2, 4, 5 or 10, and ships and boats give 30 and 12 instead of 10 and 4.
        if(PlayerPrefs.GetInt("triplegains") == 1 )
        {
            Global.triplegains = true;
        }
        else
        {
            Global.triplegains = false;
        }

        Global.StartGame();
        if(PlayerPrefs.GetInt("gamemode") == 1)
        {
            gameMode = 1;
        }
        else
        {
            gameMode = 0;
        }

        // The player's gun receives the game mode and the current explosion damage before the
        // first wave starts.
        playerGO.GetComponent<PlayerGun>().SetMode(gameMode);
        playerGO.GetComponent<PlayerGun>().SetDamage(Global.player_explosion_damage_current);
        // logLevel has to be set here, before any key built from it is read below.
        logLevel = level;
        gameState = "STARTINGWAVES";

        // Ship and boat stats start from the shark values on that level and from the harbour
        // values on every other level. They are set this way even when a saved game is resumed.
        if(logLevel == "shark"){
            Global.ship_current_health = Global.shark_ship_starting_health;
            Global.ship_current_damage = Global.shark_ship_starting_damage;
            Global.ship_current_walkspeed = Global.shark_ship_starting_walkspeed;
            Global.ship_current_ROF = Global.shark_ship_starting_ROF;
            Global.ship_current_droprate = Global.shark_ship_starting_droprate;
            Global.boat_current_health = Global.shark_boat_starting_health;
            Global.boat_current_walkspeed = Global.shark_boat_starting_walkspeed;
        }else{
            Global.ship_current_health = Global.harb_ship_starting_health;
            Global.ship_current_damage = Global.harb_ship_starting_damage;
            Global.ship_current_walkspeed = Global.harb_ship_starting_walkspeed;
            Global.ship_current_ROF = Global.harb_ship_starting_ROF;
            Global.ship_current_droprate = Global.harb_ship_starting_droprate;
            Global.boat_current_health = Global.harb_boat_starting_health;
            Global.boat_current_walkspeed = Global.harb_boat_starting_walkspeed;
        }

        // A positive "cont" value means completed waves were saved. The game then resumes at that
        // wave with the saved score and enemy stats through STARTNEXTWAVE, which spends a life
        // itself. Otherwise it starts fresh: one life is used here, the score is zeroed, infantry,
        // cannon and cavalry take the mine starting values on every level, and two opening squads
        // are placed.
        if (PlayerPrefs.GetInt( "cont" + logLevel ) > 0) {
            score = PlayerPrefs.GetInt( logLevel + "currentscore" );
            Global.officer_current_health = PlayerPrefs.GetFloat("officer_current_health" + logLevel);
            Global.officer_current_damage = PlayerPrefs.GetFloat("officer_current_damage" + logLevel);
            Global.officer_current_walkspeed = PlayerPrefs.GetFloat("officer_current_walkspeed" + logLevel);
            Global.officer_current_ROF = PlayerPrefs.GetFloat("officer_current_ROF" + logLevel);
            Global.soldier_current_health = PlayerPrefs.GetFloat("soldier_current_health" + logLevel);
            Global.soldier_current_damage = PlayerPrefs.GetFloat("soldier_current_damage" + logLevel);
            Global.soldier_current_walkspeed = PlayerPrefs.GetFloat("soldier_current_walkspeed" + logLevel);
            Global.soldier_current_runspeed = PlayerPrefs.GetFloat("soldier_current_runspeed" + logLevel);
            Global.soldier_current_ROF = PlayerPrefs.GetFloat("soldier_current_ROF" + logLevel);
            Global.cannon_current_health = PlayerPrefs.GetFloat("cannon_current_health" + logLevel);
            Global.cannon_current_damage = PlayerPrefs.GetFloat("cannon_current_damage" + logLevel);
            Global.cannon_current_walkspeed = PlayerPrefs.GetFloat("cannon_current_walkspeed" + logLevel);
            Global.cannon_current_ROF = PlayerPrefs.GetFloat("cannon_current_ROF" + logLevel);
            Global.cavalry_current_health = PlayerPrefs.GetFloat("cavalry_current_health" + logLevel);
            Global.cavalry_current_damage = PlayerPrefs.GetFloat("cavalry_current_damage" + logLevel);
            Global.cavalry_current_walkspeed = PlayerPrefs.GetFloat("cavalry_current_walkspeed" + logLevel);

            gameState = "STARTNEXTWAVE";
            currentWave = PlayerPrefs.GetInt( "cont" + logLevel );
            
        }
        else
        {
            gameState = "STARTINGWAVES";
            if( !isTesting)
                lifeTimer.UseLife();
            score = 0;

            Global.officer_current_health = Global.mine_officer_starting_health;
            Global.officer_current_damage = Global.mine_officer_starting_damage;
            Global.officer_current_walkspeed = Global.mine_officer_starting_walkspeed;
            Global.officer_current_ROF = Global.mine_officer_starting_ROF;
            Global.soldier_current_health = Global.mine_soldier_starting_health;
            Global.soldier_current_damage = Global.mine_soldier_starting_damage;
            Global.soldier_current_walkspeed = Global.mine_soldier_starting_walkspeed;
            Global.soldier_current_ROF = Global.mine_soldier_starting_ROF;
            Global.soldier_current_runspeed = Global.mine_soldier_starting_runspeed;
            Global.cannon_current_health = Global.mine_cannon_starting_health;
            Global.cannon_current_damage = Global.mine_cannon_starting_damage;
            Global.cannon_current_walkspeed = Global.mine_cannon_starting_walkspeed;
            Global.cannon_current_ROF = Global.mine_cannon_starting_ROF;
            Global.cavalry_current_health = Global.mine_cavalry_starting_health;
            Global.cavalry_current_damage = Global.mine_cavalry_starting_damage;
            Global.cavalry_current_walkspeed = Global.mine_cavalry_starting_walkspeed;
            Global.cavalry_current_ROF = Global.mine_cavalry_starting_ROF;

            // Opening squads are spawned only when the scene assigns initSquad1. initSquad2 must
            // then be set as well, because SpawnSquad reads pos.position.
            if(initSquad1 != null){
                SpawnSquad(true,initSquad1);
                SpawnSquad(true,initSquad2);
            }
        }

        // The coin, score and diamond labels refresh once a second, the first time after 0.1
        // seconds.
        InvokeRepeating("UpdateText", 0.1f, 1.0f);

        //first time user
        if(PlayerPrefs.GetString("newuser") != "no")
        {
            Global.showTouchArea = true;
        }

        // The consumable buttons show a greyed sprite when their count is zero or below.
        // ContinueWave repeats this check.
        GameObject mortaButtonParent = GameObject.Find("UseMortarButton");
        mortaButton = mortaButtonParent.GetComponentInChildren<UISprite>();
        GameObject healthButtonParent = GameObject.Find("UseHealthButton");
        healthButton = healthButtonParent.GetComponentInChildren<UISprite>();
        if( Global.player_mortar_amount <= 0 )
        {
            mortaButton.spriteName = "new-mortar-icon-greyed";
        }
        else
        {
            mortaButton.spriteName = "new-mortar-icon";
        }
        if( Global.player_health_pack_amount <= 0 )
        {
            healthButton.spriteName = "new-Health-icon-greyed";
        }
        else
        {
            healthButton.spriteName = "new-Health-icon";
        }

        //Setting up the buttons for the upgrade menu
        continueWaveButtonTwo = GameObject.Find("continueUpBack");
        continueWavePressTwo = continueWaveButtonTwo.GetComponent<ButtonPress>();
        continueWavePressTwo.SetReceiver(this.gameObject);
        nextWaveButtonTwo = GameObject.Find("nextWaveUpBack");
        nextWavePressTwo = nextWaveButtonTwo.GetComponent<ButtonPress>();
        nextWavePressTwo.SetReceiver(this.gameObject);
    }

    /// <summary>
    /// Called once a second by the InvokeRepeating set up in Start.
    /// </summary>
    public void UpdateText()
    {
        coinsLabel.text = Global.player_cannon_coins.ToString();
        scoreLabel.text = Language.Get("SCORE") + ": " + score;
        diamondsLabel.text = Global.player_diamonds.ToString();
    }


    /// <summary>
    /// Eases the health bar, runs the message timers and then advances gameState. The kill label is
    /// rewritten on every frame.
    /// </summary>
    public void Update()
    {
        tmphp = Global.player_total_health_current / Global.player_total_health_default;
        // Lerp with Time.deltaTime as its factor moves the bar by that fraction of the remaining
        // gap, so at 60 frames per second it closes about a sixtieth of the gap each frame.
        healthSlider.value = Mathf.Lerp(healthSlider.value, tmphp,Time.deltaTime );

        if(startWaveTimeout || endWaveTimeout)
        {
            guiTime -= Time.deltaTime;
        }

        // The wave message is hidden guiTimeOut seconds after it appears in every state except
        // STARTINGWAVES, which handles its own timeout. guiTime is then refilled for the next
        // countdown.
        if(startWaveTimeout && guiTime < 0.0f && gameState != "STARTINGWAVES")
        {
            ingameMessageTween.Play(false);
            startWaveTimeout = false;
            guiTime = guiTimeOut;
        }

        switch(gameState)
        {
            case "STARTINGWAVES":
            {
                // Coins held when waves begin, recorded on every frame of this state.
                // MenuPauseAferWave later subtracts this to report what the wave earned.
                coinsGain = Global.player_cannon_coins;

                // After guiTimeOut seconds this announces wave one with its group count: the
                // clamped noInWaves entry in mode 0, or skirmishGroupNumber in mode 1. It then
                // moves to WAVES with the hide timer armed.
                if(endWaveTimeout && guiTime < 0.0f)
                {
                    switch(gameMode)
                    {
                        case 0:
                        if(currentWave > noInWaves.Length - 1)
                        {
                            ShowMessage(Language.Get("WAVE_ONE_INC") + " " + Language.Get("DEFEAT") + " " + noInWaves[noInWaves.Length-1] + " " + Language.Get("GROUPS"));
                        }
                        else
                        {
                            ShowMessage(Language.Get("WAVE_ONE_INC") + " " + Language.Get("DEFEAT") + " " + noInWaves[currentWave] + " " + Language.Get("GROUPS"));
                        }
                        break;
                        
                        case 1:
                        ShowMessage(Language.Get("WAVE_ONE_INC") + " " + Language.Get("DEFEAT") + " " + skirmishGroupNumber + " " + Language.Get("GROUPS"));

                        break;
                    }
                    
                    endWaveTimeout = false;
                    gameState = "WAVES";
                    guiTime = guiTimeOut;
                    startWaveTimeout = true;
                }
            }
            break;

            // The countdown runs only while Global.gamePause is false. Each time it expires it is
            // refilled from waveTimes in mode 0 or skirmishFreqNumber in mode 1 before SpawnWave
            // runs, which may switch the state to FINISHINGWAVE. Example: waveTimes[0] = 5 spawns
            // one group at 1 second and then one every 5 seconds.
            case "WAVES":
            {
                if( !Global.gamePause )
                {
                    spawnTime -= Time.deltaTime;

                    if(spawnTime < 0.0f)
                    {
                        switch(gameMode)
                        {
                            case 0:
                            if(currentWave > noInWaves.Length - 1)
                            {
                                spawnTime = waveTimes[waveTimes.Length-1];
                            }
                            else
                            {
                                spawnTime = waveTimes[currentWave];
                            }
                            break;
                            
                            case 1:
                            
                            spawnTime = skirmishFreqNumber;
                            break;
                        }
                        SpawnWave();
                    }
                }
            }
            break;

            // Entered from SpawnWave after the wave's last group, and waits until every counted
            // enemy is reported dead. Enemies created through the public Spawn methods during this
            // wait also raise killTarget and must die first.
            case "FINISHINGWAVE":
            {
                if(killAmount >= killTarget)
                {
                    switch(gameMode)
                    {
                        case 0:
                        ShowMessage(Language.Get("WAVE") + " " + (currentWave+1) + "\n" + Language.Get("COMPLETE"));
                        break;
                        
                        case 1:
                        ShowMessage(Language.Get("WAVE") + " " + skirmishWaveCount + "\n" + Language.Get("COMPLETE"));
                        break;
                    }
                    
                    // currentWave now counts completed waves. It is saved at once with the current
                    // enemy stats, before the difficulty step below, so a resumed game uses the
                    // stats the finished wave had.
                    currentWave += 1;
                    SaveCurrentWave();
                    
                    // One diamond after every third completed wave, that is when currentWave
                    // becomes 3, 6 or 9. Skirmish mode uses currentWave for this as well.
                    if(currentWave%3 == 0){
                        Global.player_diamonds +=1;
                        fbListener.UpdateDiamonds( Global.player_diamonds );
                    }

                    //increase difficulty

                    endWaveTimeout = true;
                    // Reset for the next wave: it spawns one second after starting, and guiTime is
                    // refilled so that WAITFORNEXTWAVE waits guiTimeOut seconds before the upgrade
                    // screen.
                    spawnTime = 1.0f;
                    guiTime = guiTimeOut;
                    waveCount = 0;
                    killTarget = 0;
                    killAmount = 0;
                    
                    switch(gameMode)
                    {
                        case 0:
                            // For example, with Global.totalWaves at 20, the 20th completed wave
                            // makes currentWave 20, which is past 19, so the level is won.
                            // Otherwise difficulty rises according to logLevel, and a name not
                            // listed leaves the stats unchanged.
                            if(currentWave > Global.totalWaves - 1)
                            {
                                gameState = "LEVELWON";

                            }
                            else
                            {
                                gameState = "WAITFORNEXTWAVE";

                                // Most steps multiply a stat by one plus the level's increase;
                                // health 100 with an increase of 0.1 becomes 110. The china, hill
                                // and charge levels all use the cross_ values. Harbour and shark
                                // change ship and boat stats instead of cannon and cavalry, and
                                // shark leaves officers unchanged.
                                if(logLevel == "mine"){

                                    Global.officer_current_health = Global.officer_current_health + Global.officer_current_health * Global.mine_officer_health_increase;
                                    Global.officer_current_damage = Global.officer_current_damage + Global.officer_current_damage * Global.mine_officer_damage_increase;
                                    Global.officer_current_walkspeed = Global.officer_current_walkspeed + Global.officer_current_walkspeed * Global.mine_officer_walkspeed_increase;
                                    // Officer and soldier ROF are multiplied by the increase
                                    // itself, so 2.0 with an increase of 0.9 becomes 1.8, and an
                                    // increase of 1 leaves the value unchanged.
                                    Global.officer_current_ROF = Global.officer_current_ROF * Global.mine_officer_ROF_increase;

                                    Global.soldier_current_health = Global.soldier_current_health + Global.soldier_current_health * Global.mine_soldier_health_increase;
                                    Global.soldier_current_damage = Global.soldier_current_damage + Global.soldier_current_damage * Global.mine_soldier_damage_increase;
                                    Global.soldier_current_walkspeed = Global.soldier_current_walkspeed + Global.soldier_current_walkspeed * Global.mine_soldier_walkspeed_increase;
                                    Global.soldier_current_runspeed = Global.soldier_current_runspeed + Global.soldier_current_runspeed * Global.mine_soldier_runspeed_increase;
                                    Global.soldier_current_ROF = Global.soldier_current_ROF * Global.mine_soldier_ROF_increase;

                                    Global.cannon_current_health = Global.cannon_current_health + Global.cannon_current_health * Global.mine_cannon_health_increase;
                                    Global.cannon_current_damage = Global.cannon_current_damage + Global.cannon_current_damage * Global.mine_cannon_damage_increase;
                                    Global.cannon_current_walkspeed = Global.cannon_current_walkspeed + Global.cannon_current_walkspeed * Global.mine_cannon_walkspeed_increase;
                                    // Cannon ROF drops by the increase fraction, so 2.0 with 0.05
                                    // becomes 1.9.
                                    Global.cannon_current_ROF = Global.cannon_current_ROF - (Global.cannon_current_ROF * Global.mine_cannon_ROF_increase);

                                    
                                    Global.cavalry_current_health = Global.cavalry_current_health + Global.cavalry_current_health * Global.mine_cavalry_health_increase;
                                    Global.cavalry_current_damage = Global.cavalry_current_damage + Global.cavalry_current_damage * Global.mine_cavalry_damage_increase;
                                    Global.cavalry_current_walkspeed = Global.cavalry_current_walkspeed + Global.cavalry_current_walkspeed * Global.mine_cavalry_walkspeed_increase;


                                }else if(logLevel == "valley"){

                                    Global.officer_current_health = Global.officer_current_health + Global.officer_current_health * Global.valley_officer_health_increase;
                                    Global.officer_current_damage = Global.officer_current_damage + Global.officer_current_damage * Global.valley_officer_damage_increase;
                                    Global.officer_current_walkspeed = Global.officer_current_walkspeed + Global.officer_current_walkspeed * Global.valley_officer_walkspeed_increase;
                                    Global.officer_current_ROF = Global.officer_current_ROF * Global.valley_officer_ROF_increase;

                                    Global.soldier_current_health = Global.soldier_current_health + Global.soldier_current_health * Global.valley_soldier_health_increase;
                                    Global.soldier_current_damage = Global.soldier_current_damage + Global.soldier_current_damage * Global.valley_soldier_damage_increase;
                                    Global.soldier_current_walkspeed = Global.soldier_current_walkspeed + Global.soldier_current_walkspeed * Global.valley_soldier_walkspeed_increase;
                                    Global.soldier_current_runspeed = Global.soldier_current_runspeed + Global.soldier_current_runspeed * Global.valley_soldier_runspeed_increase;
                                    Global.soldier_current_ROF = Global.soldier_current_ROF * Global.valley_soldier_ROF_increase;

                                    Global.cannon_current_health = Global.cannon_current_health + Global.cannon_current_health * Global.valley_cannon_health_increase;
                                    Global.cannon_current_damage = Global.cannon_current_damage + Global.cannon_current_damage * Global.valley_cannon_damage_increase;
                                    Global.cannon_current_walkspeed = Global.cannon_current_walkspeed + Global.cannon_current_walkspeed * Global.valley_cannon_walkspeed_increase;
                                    Global.cannon_current_ROF = Global.cannon_current_ROF - (Global.cannon_current_ROF * Global.valley_cannon_ROF_increase);

                                    
                                    Global.cavalry_current_health = Global.cavalry_current_health + Global.cavalry_current_health * Global.valley_cavalry_health_increase;
                                    Global.cavalry_current_damage = Global.cavalry_current_damage + Global.cavalry_current_damage * Global.valley_cavalry_damage_increase;
                                    Global.cavalry_current_walkspeed = Global.cavalry_current_walkspeed + Global.cavalry_current_walkspeed * Global.valley_cavalry_walkspeed_increase;

                                }else if(logLevel == "china"){

                                    Global.officer_current_health = Global.officer_current_health + Global.officer_current_health * Global.cross_officer_health_increase;
                                    Global.officer_current_damage = Global.officer_current_damage + Global.officer_current_damage * Global.cross_officer_damage_increase;
                                    Global.officer_current_walkspeed = Global.officer_current_walkspeed + Global.officer_current_walkspeed * Global.cross_officer_walkspeed_increase;
                                    Global.officer_current_ROF = Global.officer_current_ROF * Global.cross_officer_ROF_increase;

                                    Global.soldier_current_health = Global.soldier_current_health + Global.soldier_current_health * Global.cross_soldier_health_increase;
                                    Global.soldier_current_damage = Global.soldier_current_damage + Global.soldier_current_damage * Global.cross_soldier_damage_increase;
                                    Global.soldier_current_walkspeed = Global.soldier_current_walkspeed + Global.soldier_current_walkspeed * Global.cross_soldier_walkspeed_increase;
                                    Global.soldier_current_runspeed = Global.soldier_current_runspeed + Global.soldier_current_runspeed * Global.cross_soldier_runspeed_increase;
                                    Global.soldier_current_ROF = Global.soldier_current_ROF * Global.cross_soldier_ROF_increase;

                                    Global.cannon_current_health = Global.cannon_current_health + Global.cannon_current_health * Global.cross_cannon_health_increase;
                                    Global.cannon_current_damage = Global.cannon_current_damage + Global.cannon_current_damage * Global.cross_cannon_damage_increase;
                                    Global.cannon_current_walkspeed = Global.cannon_current_walkspeed + Global.cannon_current_walkspeed * Global.cross_cannon_walkspeed_increase;
                                    Global.cannon_current_ROF = Global.cannon_current_ROF - (Global.cannon_current_ROF * Global.cross_cannon_ROF_increase);

                                    
                                    Global.cavalry_current_health = Global.cavalry_current_health + Global.cavalry_current_health * Global.cross_cavalry_health_increase;
                                    Global.cavalry_current_damage = Global.cavalry_current_damage + Global.cavalry_current_damage * Global.cross_cavalry_damage_increase;
                                    Global.cavalry_current_walkspeed = Global.cavalry_current_walkspeed + Global.cavalry_current_walkspeed * Global.cross_cavalry_walkspeed_increase;

                                }else if(logLevel == "harbour"){

                                    Global.officer_current_health = Global.officer_current_health + Global.officer_current_health * Global.harb_officer_health_increase;
                                    Global.officer_current_damage = Global.officer_current_damage + Global.officer_current_damage * Global.harb_officer_damage_increase;
                                    Global.officer_current_walkspeed = Global.officer_current_walkspeed + Global.officer_current_walkspeed * Global.harb_officer_walkspeed_increase;
                                    Global.officer_current_ROF = Global.officer_current_ROF * Global.harb_officer_ROF_increase;

                                    Global.soldier_current_health = Global.soldier_current_health + Global.soldier_current_health * Global.harb_soldier_health_increase;
                                    Global.soldier_current_damage = Global.soldier_current_damage + Global.soldier_current_damage * Global.harb_soldier_damage_increase;
                                    Global.soldier_current_walkspeed = Global.soldier_current_walkspeed + Global.soldier_current_walkspeed * Global.harb_soldier_walkspeed_increase;
                                    Global.soldier_current_runspeed = Global.soldier_current_runspeed + Global.soldier_current_runspeed * Global.harb_soldier_runspeed_increase;
                                    Global.soldier_current_ROF = Global.soldier_current_ROF * Global.harb_soldier_ROF_increase;

                                    Global.ship_current_health = Global.ship_current_health + Global.ship_current_health * Global.harb_ship_health_increase;
                                    Global.ship_current_damage = Global.ship_current_damage + Global.ship_current_damage * Global.harb_ship_damage_increase;
                                    Global.ship_current_walkspeed = Global.ship_current_walkspeed + Global.ship_current_walkspeed * Global.harb_ship_walkspeed_increase;
                                    // Ship ROF grows by the fraction while droprate shrinks by it:
                                    // with 0.1, ROF 2 becomes 2.2 and droprate 4 becomes 3.6.
                                    Global.ship_current_ROF = Global.ship_current_ROF + (Global.ship_current_ROF * Global.harb_ship_ROF_increase);
                                    Global.ship_current_droprate = Global.ship_current_droprate - (Global.ship_current_droprate * Global.harb_ship_droprate_increase);

                                    Global.boat_current_health = Global.boat_current_health + Global.boat_current_health * Global.harb_boat_health_increase;
                                    Global.boat_current_walkspeed = Global.boat_current_walkspeed + Global.boat_current_walkspeed * Global.harb_boat_walkspeed_increase;

                                }else if(logLevel == "shark"){

                                    Global.soldier_current_health = Global.soldier_current_health + Global.soldier_current_health * Global.shark_soldier_health_increase;
                                    Global.soldier_current_damage = Global.soldier_current_damage + Global.soldier_current_damage * Global.shark_soldier_damage_increase;
                                    Global.soldier_current_walkspeed = Global.soldier_current_walkspeed + Global.soldier_current_walkspeed * Global.shark_soldier_walkspeed_increase;
                                    Global.soldier_current_runspeed = Global.soldier_current_runspeed + Global.soldier_current_runspeed * Global.shark_soldier_runspeed_increase;
                                    Global.soldier_current_ROF = Global.soldier_current_ROF * Global.shark_soldier_ROF_increase;

                                    Global.ship_current_health = Global.ship_current_health + Global.ship_current_health * Global.shark_ship_health_increase;
                                    Global.ship_current_damage = Global.ship_current_damage + Global.ship_current_damage * Global.shark_ship_damage_increase;
                                    Global.ship_current_walkspeed = Global.ship_current_walkspeed + Global.ship_current_walkspeed * Global.shark_ship_walkspeed_increase;
                                    Global.ship_current_ROF = Global.ship_current_ROF + (Global.ship_current_ROF * Global.shark_ship_ROF_increase);
                                    Global.ship_current_droprate = Global.ship_current_droprate - (Global.ship_current_droprate * Global.shark_ship_droprate_increase);

                                    Global.boat_current_health = Global.boat_current_health + Global.boat_current_health * Global.shark_boat_health_increase;
                                    Global.boat_current_walkspeed = Global.boat_current_walkspeed + Global.boat_current_walkspeed * Global.shark_boat_walkspeed_increase;

                                }else if(logLevel == "hill"){

                                    Global.officer_current_health = Global.officer_current_health + Global.officer_current_health * Global.cross_officer_health_increase;
                                    Global.officer_current_damage = Global.officer_current_damage + Global.officer_current_damage * Global.cross_officer_damage_increase;
                                    Global.officer_current_walkspeed = Global.officer_current_walkspeed + Global.officer_current_walkspeed * Global.cross_officer_walkspeed_increase;
                                    Global.officer_current_ROF = Global.officer_current_ROF * Global.cross_officer_ROF_increase;

                                    Global.soldier_current_health = Global.soldier_current_health + Global.soldier_current_health * Global.cross_soldier_health_increase;
                                    Global.soldier_current_damage = Global.soldier_current_damage + Global.soldier_current_damage * Global.cross_soldier_damage_increase;
                                    Global.soldier_current_walkspeed = Global.soldier_current_walkspeed + Global.soldier_current_walkspeed * Global.cross_soldier_walkspeed_increase;
                                    Global.soldier_current_runspeed = Global.soldier_current_runspeed + Global.soldier_current_runspeed * Global.cross_soldier_runspeed_increase;
                                    Global.soldier_current_ROF = Global.soldier_current_ROF * Global.cross_soldier_ROF_increase;

                                    Global.cannon_current_health = Global.cannon_current_health + Global.cannon_current_health * Global.cross_cannon_health_increase;
                                    Global.cannon_current_damage = Global.cannon_current_damage + Global.cannon_current_damage * Global.cross_cannon_damage_increase;
                                    Global.cannon_current_walkspeed = Global.cannon_current_walkspeed + Global.cannon_current_walkspeed * Global.cross_cannon_walkspeed_increase;
                                    Global.cannon_current_ROF = Global.cannon_current_ROF - (Global.cannon_current_ROF * Global.cross_cannon_ROF_increase);

                                    
                                    Global.cavalry_current_health = Global.cavalry_current_health + Global.cavalry_current_health * Global.cross_cavalry_health_increase;
                                    Global.cavalry_current_damage = Global.cavalry_current_damage + Global.cavalry_current_damage * Global.cross_cavalry_damage_increase;
                                    Global.cavalry_current_walkspeed = Global.cavalry_current_walkspeed + Global.cavalry_current_walkspeed * Global.cross_cavalry_walkspeed_increase;

                                }else if(logLevel == "charge"){

                                    Global.officer_current_health = Global.officer_current_health + Global.officer_current_health * Global.cross_officer_health_increase;
                                    Global.officer_current_damage = Global.officer_current_damage + Global.officer_current_damage * Global.cross_officer_damage_increase;
                                    Global.officer_current_walkspeed = Global.officer_current_walkspeed + Global.officer_current_walkspeed * Global.cross_officer_walkspeed_increase;
                                    Global.officer_current_ROF = Global.officer_current_ROF * Global.cross_officer_ROF_increase;

                                    Global.soldier_current_health = Global.soldier_current_health + Global.soldier_current_health * Global.cross_soldier_health_increase;
                                    Global.soldier_current_damage = Global.soldier_current_damage + Global.soldier_current_damage * Global.cross_soldier_damage_increase;
                                    Global.soldier_current_walkspeed = Global.soldier_current_walkspeed + Global.soldier_current_walkspeed * Global.cross_soldier_walkspeed_increase;
                                    Global.soldier_current_runspeed = Global.soldier_current_runspeed + Global.soldier_current_runspeed * Global.cross_soldier_runspeed_increase;
                                    Global.soldier_current_ROF = Global.soldier_current_ROF * Global.cross_soldier_ROF_increase;

                                    Global.cannon_current_health = Global.cannon_current_health + Global.cannon_current_health * Global.cross_cannon_health_increase;
                                    Global.cannon_current_damage = Global.cannon_current_damage + Global.cannon_current_damage * Global.cross_cannon_damage_increase;
                                    Global.cannon_current_walkspeed = Global.cannon_current_walkspeed + Global.cannon_current_walkspeed * Global.cross_cannon_walkspeed_increase;
                                    Global.cannon_current_ROF = Global.cannon_current_ROF - (Global.cannon_current_ROF * Global.cross_cannon_ROF_increase);

                                    
                                    Global.cavalry_current_health = Global.cavalry_current_health + Global.cavalry_current_health * Global.cross_cavalry_health_increase;
                                    Global.cavalry_current_damage = Global.cavalry_current_damage + Global.cavalry_current_damage * Global.cross_cavalry_damage_increase;
                                    Global.cavalry_current_walkspeed = Global.cavalry_current_walkspeed + Global.cavalry_current_walkspeed * Global.cross_cavalry_walkspeed_increase;

                                }

                            }

                            break;
                        
                        case 1:
                            // just endless gameplay, crank up the number of enemies, and only show upgrade pannel
                            // if player didn't upgrade one of the upgrades at his disposal
                            gameState = "WAITFORNEXTWAVE";
                            // Escalation from the default of 10 groups: 12, 14, 16, then 20 with
                            // spawns every 5 seconds, then 22, then 25 every 3 seconds from there
                            // on. A count of exactly 20 falls to the +2 branch, and 25 stays at
                            // 25. Enemy stats are not raised in this mode.
                            skirmishWaveCount += 1;

                            // test up to somewhere between 20 and 25 enemies in infinite mode
                            if( skirmishGroupNumber >= 6 && skirmishGroupNumber < 10 )
                            {
                                skirmishFreqNumber = 7;
                                skirmishGroupNumber += 3;
                            }
                            else if( skirmishGroupNumber >= 15 && skirmishGroupNumber < 20 )
                            {
                                skirmishFreqNumber = 5;
                                skirmishGroupNumber = 20;
                            }
                            else if( skirmishGroupNumber > 20 )
                            {
                                skirmishFreqNumber = 3;
                                skirmishGroupNumber = 25;
                            }
                            else
                            {
                                skirmishGroupNumber += 2;

                            }
                            
                            break;
                    }
                    
                }
            }
            break;

            // Idle state: nothing happens until NextWave or RestartLevel sets STARTNEXTWAVE.
            case "SHOWINGUPGRADESCREEN":
            {

            }
            break;

            // Reached from NextWave, RestartLevel or a resumed Start. With a life left it spends
            // one (outside test mode), plays the next-wave tune, announces the wave, spawns two
            // opening squads and enters WAVES. With no lives left it drops to SHOWINGUPGRADESCREEN
            // and waits there.
            case "STARTNEXTWAVE":
            {
                // xpWaveGain and coinsGain start the per-wave tallies that MenuPauseAferWave
                // reports.
                xpWaveGain = 0;
                coinsGain = Global.player_cannon_coins;
                if( PlayerPrefs.GetInt( "lifeamount" ) > 0 ){
                    if( !isTesting)
                        lifeTimer.UseLife();

                    GetComponent<AudioSource>().PlayOneShot(nextWaveTune);

                    switch(gameMode)
                    {
                        case 0:
                        if(currentWave > noInWaves.Length - 1)
                        {
                            ShowMessage(Language.Get("WAVE") + " " + (currentWave + 1) + " " + Language.Get("INCOMING") + "\n " + Language.Get("DEFEAT") + " "  + noInWaves[noInWaves.Length-1] + " " + Language.Get("GROUPS"));
                        }
                        else
                        {
                            ShowMessage(Language.Get("WAVE") + " " + (currentWave + 1) + " " + Language.Get("INCOMING") + "\n " + Language.Get("DEFEAT") + " "  + noInWaves[currentWave] + " " + Language.Get("GROUPS"));
                        }
                        break; 
                        case 1:
                    // we enter here in skirmish mode, when the player presses continue to progress to next round
                        ShowMessage(Language.Get("WAVE") + " " + skirmishWaveCount + " " + Language.Get("INCOMING") + "\n " + Language.Get("DEFEAT") + " "  + skirmishGroupNumber + " " + Language.Get("GROUPS"));
                        break;
                    }
                    
                    // Here the opening squads use initSquad1 and initSquad4, while a fresh Start
                    // uses initSquad1 and initSquad2. Their kill values count toward this wave's
                    // target.
                    if(initSquad1 != null){
                        SpawnSquad(true,initSquad1);
                        SpawnSquad(true,initSquad4);
                    }

                    endWaveTimeout = false;
                    startWaveTimeout = true;
                    gameState = "WAVES";
                    guiTime = guiTimeOut;
                } else {
                    gameState = "SHOWINGUPGRADESCREEN";
                    Debug.Log("show gunp pop up");
                }
            }
            break;

            case "WAITFORNEXTWAVE":
            {
                // guiTimeOut seconds after the wave ends, this shows an interstitial unless
                // "removeads" is 1 and pays currentWave * 25 coins (100 after the fourth wave). It
                // then stores coins and score, records the best wave reached on this level and its
                // 10-wave flag, and opens the upgrade screen.
                if(endWaveTimeout && guiTime < 0.0f)
                {
                    gameState = "SHOWINGUPGRADESCREEN";
                    if(PlayerPrefs.GetInt("removeads") != 1)
                    {
                        heyzap.ShowInterstitial();
                    }

                    Global.player_cannon_coins += (currentWave*25);
                    PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
                    Debug.Log("saving score: " + score);
                    PlayerPrefs.SetInt( logLevel + "currentscore", score );

                    if (PlayerPrefs.GetInt("firstwave") != 1){
                        PlayerPrefs.SetInt("firstwave",1);
                    }

                    // reward wave completions at the starting point in the level enabled the next level
                    if( currentWave > PlayerPrefs.GetInt( logLevel + "wavecount" ) )
                    {
                        PlayerPrefs.SetInt( logLevel + "wavecount", currentWave );

                        // The 10-wave flag keys are fixed per level; the shark level writes a
                        // "fort" key.
                        if( currentWave >= 10)
                        {
                            switch( logLevel )
                            {
                                case "mine":
                                    if( PlayerPrefs.GetInt("10minewavescomplete") != 1 )
                                        PlayerPrefs.SetInt("10minewavescomplete",1);
                                    break;
                                case "china":
                                    if( PlayerPrefs.GetInt("10chinawavescomplete") != 1 )
                                        PlayerPrefs.SetInt("10chinawavescomplete",1);
                                    break;
                                case "harbour":
                                    if( PlayerPrefs.GetInt("10harbourwavescomplete") != 1 )
                                        PlayerPrefs.SetInt("10harbourwavescomplete",1);
                                    break;
                                case "valley":
                                    if( PlayerPrefs.GetInt("10valleywavescomplete") != 1 )
                                        PlayerPrefs.SetInt("10valleywavescomplete",1);
                                    break;
                                case "shark":
                                    if( PlayerPrefs.GetInt("10fortwavescomplete") != 1 )
                                        PlayerPrefs.SetInt("10fortwavescomplete",1);
                                    break;
                                case "hill":
                                    if( PlayerPrefs.GetInt("10hillwavescomplete") != 1 )
                                        PlayerPrefs.SetInt("10hillwavescomplete",1);
                                    break;
                                case "charge":
                                    if( PlayerPrefs.GetInt("10chargewavescomplete") != 1 )
                                        PlayerPrefs.SetInt("10chargewavescomplete",1);
                                    break;
                                default: 
                                    break;
                            }
                        }
                    }

                    // Runs in the same frame as the state change above. The state is now
                    // SHOWINGUPGRADESCREEN, so this case does not repeat.
                    PressedButton("MenuPauseAferWave");
                }
            }
            break;

            // Runs once and then moves to END. It sets the level's 20-wave flag, plays the win
            // tune, switches to the win camera and pays 1000 coins. It also clears "cont" so the
            // next visit starts at wave 0, sets isDisabled, and unlocks levels.
            case "LEVELWON":
            {

                switch( logLevel )
                {
                    case "mine":
                        if( PlayerPrefs.GetInt("grp.20minewavescomplete") != 1 )
                            PlayerPrefs.SetInt("grp.20minewavescomplete",1);
                        break;
                    case "china":
                        if( PlayerPrefs.GetInt("20crosswavescomplete") != 1 )
                            PlayerPrefs.SetInt("20crosswavescomplete",1);
                        break;
                    case "harbour":
                        if( PlayerPrefs.GetInt("20harbourwavescomplete") != 1 )
                            PlayerPrefs.SetInt("20harbourwavescomplete",1);
                        break;
                    case "valley":
                        if( PlayerPrefs.GetInt("20valleywavescomplete") != 1 )
                            PlayerPrefs.SetInt("20valleywavescomplete",1);
                        break;
                    case "shark":
                        if( PlayerPrefs.GetInt("20fortwavescomplete") != 1 )
                            PlayerPrefs.SetInt("20fortwavescomplete",1);
                        break;
                    default:
                        break;   
                }

                isGameOver = true;

                // enemyTeam is "union" when the player is confederate or french; every other side
                // gets the union tune.
                if(enemyTeam == "union"){
                    GetComponent<AudioSource>().PlayOneShot(confederateWinTune);
                }else{
                    GetComponent<AudioSource>().PlayOneShot(unionWinTune);
                }
                mainCamera.enabled = false;
                cameraWin.enabled = true;
                cameraLoose.enabled = false;
                ShowMessage("victory!\nYou beat all waves");
                Global.player_cannon_coins += 1000;
                PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);

                PlayerPrefs.SetInt("cont" + logLevel,0);

                isDisabled = true;
                // Unlocks: mine opens china and valley opens harbour. The shark lock needs both
                // harbour and china finished, so whichever of the two is won second sets it.
                switch(level){
                    case "mine":
                        PlayerPrefs.SetInt("dipdone",1);
                        PlayerPrefs.SetInt("chinalock",1);
                        break;
                    case "valley":
                        PlayerPrefs.SetInt("valdone",1);
                        PlayerPrefs.SetInt("harblock",1);
                        break;
                    case "harbour":
                        PlayerPrefs.SetInt("harbdone",1);
                        if(PlayerPrefs.GetInt("chinadone") == 1){
                            PlayerPrefs.SetInt("sharklock",1);
                        }
                        break;
                    case "china":
                        PlayerPrefs.SetInt("chinadone",1);
                        if(PlayerPrefs.GetInt("harbdone") == 1){
                            PlayerPrefs.SetInt("sharklock",1);
                        }
                        break;
                }
                gameState = "END";


            }
            break;

            // Set by PlayerDead; runs once and then moves to END. The message reports currentWave,
            // the number of completed waves.
            case "LEVELLOST":
            {
                Debug.Log("Player Died");

                gameHUD.SetActive(false);

                isGameOver = true;
                if(enemyTeam == "union"){
                    GetComponent<AudioSource>().PlayOneShot(confederateLooseTune);
                }else{
                    GetComponent<AudioSource>().PlayOneShot(unionLooseTune);
                }
                switch(gameMode)
                {
                    case 0:
                    ShowMessage(Language.Get("DEFEAT") + ". " + Language.Get("YOU_REACHED") + " " + currentWave + " " + Language.Get("WAVES"));
                    break;
                    case 1:
                    ShowMessage("you survived " + skirmishWaveCount + " waves");
                    break;
                }

                isDisabled = false;

                // only show the restart pannel, when the mission is actually restartable (meaning lifes are left)
                if( PlayerPrefs.GetInt( "lifeamount" ) > 0 ){
                    // The restart panel is shown only when a life remains, since RestartLevel
                    // needs one.
                    restartScreenTween.Play(true);
                }
                else
                {
                    // fail safe, in case the player has displayed this menu
                    ingameMessageTween.Play(false);
                    persistPanelTween.Play();
                    
                    PressedButton("MenuPause");
                    PressedButton("exitPressed");
                    if( !isTesting ){
                        manager.ButtonPressed("unhidebackbutton");
                    }
                }
                gameState = "END";
            }
            break;

            // Set by Surrender. It plays the loss tune, switches to the loss camera and shows "0
            // Ammo" in mode 0 only. It then calls Detonate on the player's PlayerDamageReceiver.
            case "SURRENDER":
            {
                isGameOver = true;
                if(enemyTeam == "union"){
                    GetComponent<AudioSource>().PlayOneShot(confederateLooseTune);
                }else{
                    GetComponent<AudioSource>().PlayOneShot(unionLooseTune);
                }
                mainCamera.enabled = false;
                cameraWin.enabled = false;
                cameraLoose.enabled = true;

                switch(gameMode)
                {
                    case 0:
                    ShowMessage("0 Ammo");
                    break;
                    case 1:
                    break;
                }
                isDisabled = false;

                playerGO.GetComponent<PlayerDamageReceiver>().Detonate();
                gameState = "END";
            }
            break;

            default:
            {

            }
            break;
        }

        // Rewritten on every frame, including after END.
        wavesLeftLabel.text = " Enemies Killed: " + killAmount + "/" + killTarget;
    }

    /// <summary>
    /// Does nothing while paused. Otherwise it opens the pause menu the same way M or Escape do in
    /// LateUpdate.
    /// </summary>
    public void HandleBackButton()
    {
        Debug.Log("in game back button");
        if( isPaused )
        {
            // important for skirmish mode - don't do anything
        }
        else
        {
            PressedButton("MenuPause");
            persistPanelTween.Play();
            nextWavePanelTween.Play();        
        }
    }

    /// <summary>
    /// Coroutine that clears isPressDelay after 0.1 seconds of game time.
    /// </summary>
    public IEnumerator escapeDelay()
    {

        yield return new WaitForSeconds(0.1f);
        isPressDelay = false;

    }

    /// <summary>
    /// Unity runs LateUpdate after every Update in the frame, so kills reported earlier in the
    /// frame are already in comboKillCount.
    /// </summary>
    public void LateUpdate()
    {
        // Outside test mode Escape also opens the menu; in test mode only M does.
        if (!isTesting){
            if ( Input.GetKeyDown(KeyCode.M) || Input.GetKeyDown(KeyCode.Escape) )
            {
                PressedButton("MenuPause");
                persistPanelTween.Play();
                nextWavePanelTween.Play();
            }
        }
        else
        {
            if ( Input.GetKeyDown(KeyCode.M) )
            {
                PressedButton("MenuPause");
                persistPanelTween.Play();
                nextWavePanelTween.Play();
            }
        }
        

        // Kills since the previous LateUpdate. One kill gives no combo. Two, three and four kills
        // give double, triple and quad rewards, five to eight an epic reward and nine or more a
        // legendary one. Each reward shows a popup at lastImpactPoint that is destroyed after 3
        // seconds.
        int difference = comboKillCount - previousComboKillCount;

        switch(difference)
        {
            case 0:
            break;

            case 1:
            break;

            // Double: +200 score and 1 coin, or 3 with triple gains. The "fiftydoublescount"
            // counter rises by one per double until it reaches 50; "fiftydoubles" is then set and
            // counting stops.
            case 2:
            {
                GameObject dk = Instantiate(doubleKillCombo, lastImpactPoint, Quaternion.identity);
                Destroy(dk,3.0f);
                score += 200;

                if(Global.triplegains)
                {
                    Global.player_cannon_coins += 3;
                    GameObject threedollar = Instantiate(threeDollar, lastImpactPoint, Quaternion.identity);
                    Destroy(threedollar,3.0f);

                }else
                {
                    Global.player_cannon_coins += 1;
                    GameObject onedollar = Instantiate(oneDollar, lastImpactPoint, Quaternion.identity);
                    Destroy(onedollar,3.0f);
                }


                totalDoubleKills++;
                if(PlayerPrefs.GetInt("firstdouble") != 1){
                    PlayerPrefs.SetInt("firstdouble",1);
                }
                if(PlayerPrefs.GetInt("fiftydoubles") != 1){
                    int tmpint = PlayerPrefs.GetInt("fiftydoublescount");
                    tmpint++;

                    if(tmpint < 50){

                    }else if(tmpint == 50){
                        PlayerPrefs.SetInt("fiftydoubles",1);
                    }
                    PlayerPrefs.SetInt("fiftydoublescount", tmpint);
                }
            }
            break;

            // Triple: +300 score and 2 coins, or 6 with triple gains. Its counter sets
            // "fortytriples" at 40.
            case 3:
            {
                GameObject tdk = Instantiate(tripleKillCombo, lastImpactPoint, Quaternion.identity);
                Destroy(tdk,3.0f);
                score += 300;

                if(Global.triplegains)
                {
                    Global.player_cannon_coins += 6;
                    GameObject sixdollar = Instantiate(sixDollar, lastImpactPoint, Quaternion.identity);
                    Destroy(sixdollar,3.0f);
                }else
                {
                    Global.player_cannon_coins += 2;
                    GameObject twodollar = Instantiate(twoDollar, lastImpactPoint, Quaternion.identity);
                    Destroy(twodollar,3.0f);
                }


                totalTripleKills++;
                if(PlayerPrefs.GetInt("firsttriple") != 1){
                    PlayerPrefs.SetInt("firsttriple",1);
                }
                if(PlayerPrefs.GetInt("fortytriples") != 1){
                    int tmpint = PlayerPrefs.GetInt("fortytriplesscount");
                    tmpint++;

                    if(tmpint < 40){

                    }else if(tmpint == 40){
                        PlayerPrefs.SetInt("fortytriples",1);
                    }
                    PlayerPrefs.SetInt("fortytriplesscount", tmpint);
                }
            }
            break;

            // Quad: +400 score and 4 coins, or 12 with triple gains. Its counter sets "25quads" at
            // 25.
            case 4:
            {
                GameObject qdk = Instantiate(quadKillCombo, lastImpactPoint, Quaternion.identity);
                Destroy(qdk,3.0f);
                score += 400;

                if(Global.triplegains)
                {
                    Global.player_cannon_coins += 12;
                    GameObject twelvedollar = Instantiate(twelveDollar, lastImpactPoint, Quaternion.identity);
                    Destroy(twelvedollar,3.0f);

                }else
                {
                    Global.player_cannon_coins += 4;
                    GameObject threedollar = Instantiate(threeDollar, lastImpactPoint, Quaternion.identity);
                    Destroy(threedollar,3.0f);
                }

                totalQuadKills++;
                if(PlayerPrefs.GetInt("firstquad") != 1){
                    PlayerPrefs.SetInt("firstquad",1);
                }
                if(PlayerPrefs.GetInt("25quads") != 1){
                    int tmpint = PlayerPrefs.GetInt("25quadscount");
                    tmpint++;

                    if(tmpint < 25){

                    }else if(tmpint == 25){
                        PlayerPrefs.SetInt("25quads",1);
                    }
                    PlayerPrefs.SetInt("25quadscount", tmpint);
                }

            }
            break;

            // Counts of five to eight share the epic reward: +500 score and 5 coins, or 15. Its
            // counter sets "10epics" at 10.
            case 5: case 6: case 7: case 8:
            {
                GameObject edk = Instantiate(epicKillCombo, lastImpactPoint, Quaternion.identity);
                Destroy(edk,3.0f);
                score += 500;

                if(Global.triplegains)
                {
                    Global.player_cannon_coins += 15;
                    GameObject fifteendollar = Instantiate(fifteenDollar, lastImpactPoint, Quaternion.identity);
                    Destroy(fifteendollar,3.0f);

                }else
                {
                    Global.player_cannon_coins += 5;
                    GameObject fivedollar = Instantiate(fiveDollar, lastImpactPoint, Quaternion.identity);
                    Destroy(fivedollar,3.0f);
                }

                totalEpicKills++;
                if(PlayerPrefs.GetInt("firstepic") != 1){
                    PlayerPrefs.SetInt("firstepic",1);
                }
                if(PlayerPrefs.GetInt("10epics") != 1){
                    int tmpint = PlayerPrefs.GetInt("10epicscount");
                    tmpint++;

                    if(tmpint < 10){

                    }else if(tmpint == 10){
                        PlayerPrefs.SetInt("10epics",1);
                    }
                    PlayerPrefs.SetInt("10epicscount", tmpint);
                }
            }
            break;
        }

        // Nine or more kills in one frame fall outside the switch and get the legendary reward
        // here: +1000 score and 10 coins, or 30. Its counter sets "5legends" at 5.
        if(difference >= 9)
        {
            GameObject ldk = Instantiate(legKillCombo, lastImpactPoint, Quaternion.identity);
            Destroy(ldk,3.0f);
            score += 1000;

            if(Global.triplegains)
            {
                Global.player_cannon_coins += 30;
                GameObject thirtydollar = Instantiate(thirtyDollar, lastImpactPoint, Quaternion.identity);
                Destroy(thirtydollar,3.0f);
            } else
            {
                Global.player_cannon_coins += 10;
                GameObject tendollar = Instantiate(tenDollar, lastImpactPoint, Quaternion.identity);
                Destroy(tendollar,3.0f);
            }

            totalLegendKills++;
            if(PlayerPrefs.GetInt("firstlegend") != 1){
                PlayerPrefs.SetInt("firstlegend",1);
            }
            if(PlayerPrefs.GetInt("5legends") != 1){
                int tmpint = PlayerPrefs.GetInt("5legendscount");
                tmpint++;

                if(tmpint < 5){

                }else if(tmpint == 5){
                    PlayerPrefs.SetInt("5legends",1);
                }
                PlayerPrefs.SetInt("5legendscount", tmpint);
            }
        }

        // Updating the baseline here means each kill counts toward at most one combo.
        previousComboKillCount = comboKillCount;

    }

    /// <summary>
    /// Spawns one group: a cannon if none exists this wave, a ship or shark ship where the level
    /// has them, and one squad. A friendly troop is added on every 4th group and cavalry on every
    /// 3rd, so group 12 gets both. When the wave's group count is reached, the state moves to
    /// FINISHINGWAVE.
    /// </summary>
    public void SpawnWave()
    {
        waveCount++;

        Debug.Log("waves: " + waveCount + "    " + skirmishGroupNumber);

        SpawnCannon();
        // Optional prefabs; levels without a ship or shark ship leave these fields null.
        if(ship != null)
            SpawnShip();
        if(sharkShip != null)
            SpawnSharkShip();
        SpawnSquad(false,null);
        if(waveCount%4 == 0){
            SpawnFriendly();
        }
        if((waveCount%3 == 0)){
            SpawnCavalry();
        }

        switch(gameMode)
        {
            case 0:
            // Past the end of noInWaves the last entry sets the group count, so noInWaves {5, 8}
            // makes the third and every later wave 8 groups long.
            if(currentWave > noInWaves.Length - 1)
            {
                if(waveCount >= noInWaves[noInWaves.Length-1])
                {
                    gameState = "FINISHINGWAVE";
                    isCannon = false;
                }
            }
            else
            {
                if(waveCount >= noInWaves[currentWave])
                {
                    gameState = "FINISHINGWAVE";
                    isCannon = false;
                }
            }
            break;
            
            case 1:
            if(waveCount >= skirmishGroupNumber)
            {
                gameState = "FINISHINGWAVE";
                isCannon = false;
            }
            break;
        }
    }

    /// <summary>
    /// Refreshes the cavalry route and creates the leader at its start. Three riders are placed at
    /// the leader's mid, left and right child slots, each linked to the leader and given the
    /// current cavalry speed and health. killTarget grows by 4.
    /// </summary>
    public void SpawnCavalry()
    {
        GrabCavalryWayPoints();

        GameObject cavlead = null;
        GameObject cavclone = null;

        Debug.Log("SpawnCavalry");


        cavlead = Instantiate(cavalryLead,cavalryWayPointPos.transform.position, Quaternion.identity);
        cavlead.GetComponent<SeekerLoopingCavLead>().SetWaypoint(cavalryWayPoints);
        cavlead.GetComponent<SeekerLoopingCavLead>().SetSpeed(Global.cavalry_current_walkspeed);
        cavlead.GetComponent<CavDamageReceiver>().SetHitPoints(Global.cavalry_current_health);
        cavclone = Instantiate(cavalary, cavlead.transform.Find("cloneSpaceMid").position, Quaternion.identity);
        cavclone.GetComponent<SeekerLoopingCav>().SetWaypointClone(cavlead.transform.Find("cloneSpaceMid"));
        cavclone.GetComponent<SeekerLoopingCav>().SetOfficer(cavlead,0.0f);
        cavclone.GetComponent<SeekerLoopingCav>().SetSpeed(Global.cavalry_current_walkspeed);
        cavclone.GetComponent<CavDamageReceiver>().SetHitPoints(Global.cavalry_current_health);

        cavclone = Instantiate(cavalary, cavlead.transform.Find("cloneSpaceLeft_03").position, Quaternion.identity);
        cavclone.GetComponent<SeekerLoopingCav>().SetWaypointClone(cavlead.transform.Find("cloneSpaceLeft_03"));
        cavclone.GetComponent<SeekerLoopingCav>().SetOfficer(cavlead,0.0f);
        cavclone.GetComponent<SeekerLoopingCav>().SetSpeed(Global.cavalry_current_walkspeed);
        cavclone.GetComponent<CavDamageReceiver>().SetHitPoints(Global.cavalry_current_health);

        cavclone = Instantiate(cavalary, cavlead.transform.Find("cloneSpaceRight_02").position, Quaternion.identity);
        cavclone.GetComponent<SeekerLoopingCav>().SetWaypointClone(cavlead.transform.Find("cloneSpaceRight_02"));
        cavclone.GetComponent<SeekerLoopingCav>().SetOfficer(cavlead,0.0f);
        cavclone.GetComponent<SeekerLoopingCav>().SetSpeed(Global.cavalry_current_walkspeed);
        cavclone.GetComponent<CavDamageReceiver>().SetHitPoints(Global.cavalry_current_health);
    

        killTarget += 4;
    }

    /// <summary>
    /// Clones a hat onto the soldier's hat bone and zeroes its local position and rotation so it
    /// sits on the bone. French enemies get the kepi, russian enemies the fur hat, and all others
    /// infantaryHat, which Awake also sets to the kepi. Transform.Find returns null when the bone
    /// path is missing, and the transform access then throws.
    /// </summary>
    public void SpawnInfantaryHat(GameObject obj){
        GameObject hat;
        if(enemyTeamName == "french"){
            hat = Instantiate(hatKepi);
            hat.transform.parent = obj.transform.Find("root/waist/chest/neck/head/hat").transform;
            hat.transform.localPosition = Vector3.zero;
            hat.transform.localRotation = new Quaternion(0f,0f,0f,1f);
        }else if(enemyTeamName == "russian"){
            hat = Instantiate(hatRussFur);
            hat.transform.parent = obj.transform.Find("root/waist/chest/neck/head/hat").transform;
            hat.transform.localPosition = Vector3.zero;
            hat.transform.localRotation = new Quaternion(0f,0f,0f,1f);
        }else{
            hat = Instantiate(infantaryHat);
            hat.transform.parent = obj.transform.Find("root/waist/chest/neck/head/hat").transform;
            hat.transform.localPosition = Vector3.zero;
            hat.transform.localRotation = new Quaternion(0f,0f,0f,1f);
        }
    }

    /// <summary>
    /// Same as SpawnInfantaryHat, but chosen by the player's own side from the "team" preference,
    /// for friendly troops.
    /// </summary>
    public void SpawnFriendlyInfantaryHat(GameObject obj){
        GameObject hat;
        if(PlayerPrefs.GetString("team") == "french"){
            hat = Instantiate(hatKepi);
            hat.transform.parent = obj.transform.Find("root/waist/chest/neck/head/hat").transform;
            hat.transform.localPosition = Vector3.zero;
            hat.transform.localRotation = new Quaternion(0f,0f,0f,1f);
        }else if(PlayerPrefs.GetString("team") == "russian"){
            hat = Instantiate(hatRussFur);
            hat.transform.parent = obj.transform.Find("root/waist/chest/neck/head/hat").transform;
            hat.transform.localPosition = Vector3.zero;
            hat.transform.localRotation = new Quaternion(0f,0f,0f,1f);
        }else{
            hat = Instantiate(infantaryHat);
            hat.transform.parent = obj.transform.Find("root/waist/chest/neck/head/hat").transform;
            hat.transform.localPosition = Vector3.zero;
            hat.transform.localRotation = new Quaternion(0f,0f,0f,1f);
        }
    }

    /// <summary>
    /// Builds one enemy squad: an officer plus two soldiers on screens 480 pixels wide or less, or
    /// plus four otherwise, adding 3 or 5 to killTarget. With init set, the squad starts at pos and
    /// its route is the player five times followed by waypoint14. Otherwise it takes a random route
    /// from GrabSquadWaypoints and starts at that route's first point.
    /// </summary>
    public void SpawnSquad(bool init, Transform pos)
    {
        if(init){
            squadWaypoints[0] = playerGO;
            squadWaypoints[1] = playerGO;
            squadWaypoints[2] = playerGO;
            squadWaypoints[3] = playerGO;
            squadWaypoints[4] = playerGO;
            squadWaypoints[5] = GameObject.Find("waypoint14");

        }else{
            GrabSquadWaypoints();
        }

        GameObject squadOfficer = null;
        GameObject newsquadmember = null;

        // Mathf.Round of a value between 0 and 2 gives 0 below 0.5, 1 up to 1.5 and 2 above that.
        // About a quarter of squads get the flag officer, and three quarters get the armed officer
        // with a hat.
        float randomOfficerType = Mathf.Round(Random.Range(0.0f,2.0f));

        switch((int)randomOfficerType)
        {
            case 0:
            // The flag officer receives no MachineGun settings and no hat.
            if(init){
                squadOfficer = Instantiate(flagOfficer,pos.position, Quaternion.identity);
            }else{
                squadOfficer = Instantiate(flagOfficer,squadWaypointPos.transform.position, Quaternion.identity);
            }
            break;
            
            case 1: case 2:
            {
                
                if(init){
                    squadOfficer = Instantiate(officer,pos.position, Quaternion.identity);
                    squadOfficer.GetComponent<MachineGun>().IncreaseDamage( Global.officer_current_damage );
                    squadOfficer.GetComponent<MachineGun>().SetROF( Global.officer_current_ROF );
                }else{
                    squadOfficer = Instantiate(officer,squadWaypointPos.transform.position, Quaternion.identity);
                    squadOfficer.GetComponent<MachineGun>().IncreaseDamage( Global.officer_current_damage );
                    squadOfficer.GetComponent<MachineGun>().SetROF( Global.officer_current_ROF );
                }
            
                GameObject tmpofficerHat = Instantiate(officerHat);
                tmpofficerHat.transform.parent = squadOfficer.transform.Find("root/waist/chest/neck/head/hat").transform;
                tmpofficerHat.transform.localPosition = Vector3.zero;
            }
            break;
        }

        // Setup shared by both officer types, so both prefabs need SeekerLoopingOfficer and
        // OfficerDamageReceiver components.
        squadOfficer.GetComponent<SeekerLoopingOfficer>().SetWaypoint(squadWaypoints);
        
        squadOfficer.GetComponent<SeekerLoopingOfficer>().SetSpeed( Global.officer_current_walkspeed );
        
        squadOfficer.transform.Rotate(0f, 180f, 0f);
        squadOfficer.GetComponent<OfficerDamageReceiver>().SetHitPoints( Global.officer_current_health );
        // One distance is drawn for the whole squad and passed to each member.
        float tmpfloat = Random.Range(minRange,maxRange);

        // Small screens get two members at the left and right slots; larger screens get four at
        // the mid, right, left and second-left slots.
        if ( Screen.width <= 480 ){
            newsquadmember = Instantiate(squadMember,squadOfficer.transform.Find("cloneSpaceLeft_01").position, Quaternion.identity);
            newsquadmember.GetComponent<SeekerLoopingClone>().SetWaypointClone(squadOfficer.transform.Find("cloneSpaceLeft_01"));
            newsquadmember.GetComponent<SeekerLoopingClone>().SetOfficer(squadOfficer,tmpfloat,false);
            newsquadmember.GetComponent<SeekerLoopingClone>().SetSpeed( Global.soldier_current_walkspeed );
            newsquadmember.GetComponent<SeekerLoopingClone>().SetRunSpeed( Global.soldier_current_runspeed );
            newsquadmember.GetComponent<DamageReceiver>().SetHitPoints( Global.soldier_current_health );
            newsquadmember.GetComponent<MachineGun>().IncreaseDamage( Global.soldier_current_damage );
            newsquadmember.GetComponent<MachineGun>().SetROF( Global.soldier_current_ROF );
            SpawnInfantaryHat(newsquadmember);

            newsquadmember = Instantiate(squadMember,squadOfficer.transform.Find("cloneSpaceRight_01").position, Quaternion.identity);
            newsquadmember.GetComponent<SeekerLoopingClone>().SetWaypointClone(squadOfficer.transform.Find("cloneSpaceRight_01"));
            newsquadmember.GetComponent<SeekerLoopingClone>().SetOfficer(squadOfficer,tmpfloat,false);
            newsquadmember.GetComponent<SeekerLoopingClone>().SetSpeed( Global.soldier_current_walkspeed );
            newsquadmember.GetComponent<SeekerLoopingClone>().SetRunSpeed( Global.soldier_current_runspeed );
            newsquadmember.GetComponent<DamageReceiver>().SetHitPoints( Global.soldier_current_health );
            newsquadmember.GetComponent<MachineGun>().IncreaseDamage( Global.soldier_current_damage );
            newsquadmember.GetComponent<MachineGun>().SetROF( Global.soldier_current_ROF );
            SpawnInfantaryHat(newsquadmember);

            killTarget += 3;
        }
        else{
            newsquadmember = Instantiate(squadMember,squadOfficer.transform.Find("cloneSpaceMid").position, Quaternion.identity);
            newsquadmember.GetComponent<SeekerLoopingClone>().SetWaypointClone(squadOfficer.transform.Find("cloneSpaceMid"));
            newsquadmember.GetComponent<SeekerLoopingClone>().SetOfficer(squadOfficer,tmpfloat,false);
            newsquadmember.GetComponent<SeekerLoopingClone>().SetSpeed( Global.soldier_current_walkspeed );
            newsquadmember.GetComponent<SeekerLoopingClone>().SetRunSpeed( Global.soldier_current_runspeed );
            newsquadmember.GetComponent<DamageReceiver>().SetHitPoints( Global.soldier_current_health );
            newsquadmember.GetComponent<MachineGun>().IncreaseDamage( Global.soldier_current_damage );
            newsquadmember.GetComponent<MachineGun>().SetROF( Global.soldier_current_ROF );
            SpawnInfantaryHat(newsquadmember);

            newsquadmember = Instantiate(squadMember,squadOfficer.transform.Find("cloneSpaceRight_01").position, Quaternion.identity);
            newsquadmember.GetComponent<SeekerLoopingClone>().SetWaypointClone(squadOfficer.transform.Find("cloneSpaceRight_01"));
            newsquadmember.GetComponent<SeekerLoopingClone>().SetOfficer(squadOfficer,tmpfloat,false);
            newsquadmember.GetComponent<SeekerLoopingClone>().SetSpeed( Global.soldier_current_walkspeed );
            newsquadmember.GetComponent<SeekerLoopingClone>().SetRunSpeed( Global.soldier_current_runspeed );
            newsquadmember.GetComponent<DamageReceiver>().SetHitPoints( Global.soldier_current_health );
            newsquadmember.GetComponent<MachineGun>().IncreaseDamage( Global.soldier_current_damage );
            newsquadmember.GetComponent<MachineGun>().SetROF( Global.soldier_current_ROF );
            SpawnInfantaryHat(newsquadmember);

            newsquadmember = Instantiate(squadMember,squadOfficer.transform.Find("cloneSpaceLeft_01").position, Quaternion.identity);
            newsquadmember.GetComponent<SeekerLoopingClone>().SetWaypointClone(squadOfficer.transform.Find("cloneSpaceLeft_01"));
            newsquadmember.GetComponent<SeekerLoopingClone>().SetOfficer(squadOfficer,tmpfloat,false);
            newsquadmember.GetComponent<SeekerLoopingClone>().SetSpeed( Global.soldier_current_walkspeed );
            newsquadmember.GetComponent<SeekerLoopingClone>().SetRunSpeed( Global.soldier_current_runspeed );
            newsquadmember.GetComponent<DamageReceiver>().SetHitPoints( Global.soldier_current_health );
            newsquadmember.GetComponent<MachineGun>().IncreaseDamage( Global.soldier_current_damage );
            newsquadmember.GetComponent<MachineGun>().SetROF( Global.soldier_current_ROF );
            SpawnInfantaryHat(newsquadmember);

            newsquadmember = Instantiate(squadMember,squadOfficer.transform.Find("cloneSpaceLeft_02").position, Quaternion.identity);
            newsquadmember.GetComponent<SeekerLoopingClone>().SetWaypointClone(squadOfficer.transform.Find("cloneSpaceLeft_02"));
            newsquadmember.GetComponent<SeekerLoopingClone>().SetOfficer(squadOfficer,tmpfloat,false);
            newsquadmember.GetComponent<SeekerLoopingClone>().SetSpeed( Global.soldier_current_walkspeed );
            newsquadmember.GetComponent<SeekerLoopingClone>().SetRunSpeed( Global.soldier_current_runspeed );
            newsquadmember.GetComponent<DamageReceiver>().SetHitPoints( Global.soldier_current_health );
            newsquadmember.GetComponent<MachineGun>().IncreaseDamage( Global.soldier_current_damage );
            newsquadmember.GetComponent<MachineGun>().SetROF( Global.soldier_current_ROF );
            SpawnInfantaryHat(newsquadmember);

            killTarget += 5;
        }
    }

    /// <summary>
    /// Places the next friendly troop at the next friendlyPositions slot and hats its four infantry
    /// children. After the last slot it does nothing, and since only Start resets the index, at
    /// most friendlyPositions.Length troops appear per scene load. Friendly troops add nothing to
    /// killTarget.
    /// </summary>
    public void SpawnFriendly(){

        if(friendlyPosCount < friendlyPositions.Length){
            GameObject troops = Instantiate(friendlyTroopPrefab, friendlyPositions[friendlyPosCount].position, friendlyPositions[friendlyPosCount].rotation);
            SpawnFriendlyInfantaryHat(troops.transform.Find("new_mobile_infantary1").gameObject);
            SpawnFriendlyInfantaryHat(troops.transform.Find("new_mobile_infantary2").gameObject);
            SpawnFriendlyInfantaryHat(troops.transform.Find("new_mobile_infantary3").gameObject);
            SpawnFriendlyInfantaryHat(troops.transform.Find("new_mobile_infantary4").gameObject);
            friendlyPosCount += 1;
        }
    }

    /// <summary>
    /// At most one cannon per wave: isCannon blocks another until SpawnWave clears it at the wave's
    /// end, and levels without an enemyCannon prefab skip this entirely. Each cannon adds 1 to
    /// killTarget and gets two crew hats.
    /// </summary>
    public void SpawnCannon()
    {
        if(!isCannon && enemyCannon != null)
        {
            GrabCannonWayPoints();
            GameObject cannon = Instantiate(enemyCannon,cannonWayPointPos.transform.position, Quaternion.identity);
            cannon.GetComponent<SeekerLoopingCannon>().SetWaypoint(cannonWayPoints);
            cannon.GetComponent<SeekerLoopingCannon>().SetSpeed( Global.cannon_current_walkspeed );
            cannon.GetComponent<SeekerLoopingCannon>().SetROF(Global.cannon_current_ROF);
            cannon.GetComponent<CannonDamageReceiver>().SetHitPoints( Global.cannon_current_health );
            cannon.GetComponent<EnemyCannonLauncher>().SetDamage( Global.cannon_current_damage );
            SpawnCannonHats(cannon);
            isCannon = true;
            killTarget += 1;
        }
    }

    /// <summary>
    /// Builds a five-point route from shipwaypoint1 and shipwaypoint11 to shipwaypoint14, and
    /// spawns the ship at its start. isShip is cleared only by Awake and RestartLevel, so one ship
    /// appears per play of the level.
    /// </summary>
    public void SpawnShip()
    {
        if(!isShip)
        {
            GameObject[] shipWayPoints = new GameObject[5];
            GameObject shipSpawnPos = GameObject.Find("shipwaypoint1");
            shipWayPoints[0] = shipSpawnPos;
            shipWayPoints[1] = GameObject.Find("shipwaypoint11");
            shipWayPoints[2] = GameObject.Find("shipwaypoint12");
            shipWayPoints[3] = GameObject.Find("shipwaypoint13");
            shipWayPoints[4] = GameObject.Find("shipwaypoint14");
            
            GameObject enemyShip = Instantiate(ship,shipSpawnPos.transform.position, Quaternion.identity);
            enemyShip.GetComponent<SeekerLoopingShip>().SetWaypoint(shipWayPoints);
            enemyShip.GetComponent<EnemyShipLauncher>().SetDamage( Global.ship_current_damage );
            enemyShip.GetComponent<SeekerLoopingShip>().SetSpeed( Global.ship_current_walkspeed );
            enemyShip.GetComponent<ShipDamageReceiver>().SetHitPoints( Global.ship_current_health );
            killTarget+=1;
            isShip = true;
        }
    }

    /// <summary>
    /// Rounding a value between 0 and 1 picks either spawn point about evenly. There is no flag
    /// here, so every group on a level with a shark ship adds one more shark ship and one more to
    /// killTarget.
    /// </summary>
    public void SpawnSharkShip()
    {
        float randomSharkDirection = Mathf.Round(Random.Range(0.0f,1.0f));

        switch ((int)randomSharkDirection)
        {
            case 0:
                GameObject enemyShip = Instantiate(sharkShip,sharkShipSpawnPos.position, Quaternion.identity);
                enemyShip.GetComponent<EnemyShipLauncher>().SetDamage( Global.ship_current_damage );
                enemyShip.GetComponent<SharkShip>().SetSpeed( Global.ship_current_walkspeed );
                enemyShip.GetComponent<SharkShip>().SetInterval( Global.ship_current_droprate );
                enemyShip.GetComponent<ShipDamageReceiver>().SetHitPoints( Global.ship_current_health );
                break;
            
            case 1:
                GameObject enemyShip2 = Instantiate(sharkShip2,sharkShipSpawnPos2.position, Quaternion.identity);
                enemyShip2.GetComponent<EnemyShipLauncher>().SetDamage( Global.ship_current_damage );
                enemyShip2.GetComponent<SharkShip>().SetSpeed( Global.ship_current_walkspeed );
                enemyShip2.GetComponent<SharkShip>().SetInterval( Global.ship_current_droprate );
                enemyShip2.GetComponent<ShipDamageReceiver>().SetHitPoints( Global.ship_current_health );
                break;
        }

        killTarget+=1;
    }

    /// <summary>
    /// Picks a random boat route, which also fills the boat-guy route, and spawns the boat at the
    /// route start with both arrays. killTarget grows by 1.
    /// </summary>
    public void SpawnBoat()
    {
        GrabBoatWaypoints();
        GameObject enemyBoat = Instantiate(boat,boatWayPointPos.transform.position, Quaternion.identity);
        enemyBoat.GetComponent<SeekerLoopingBoat>().SetWaypoint(boatWayPoints, boatguyWayPoints);
        enemyBoat.GetComponent<SeekerLoopingBoat>().SetSpeed( Global.boat_current_walkspeed );
        enemyBoat.GetComponent<BoatDamageReceiver>().SetHitPoints( Global.boat_current_health );
        killTarget+=1;
    }

    /// <summary>
    /// Spawns at the given point with the current boat speed and health; killTarget grows by 1.
    /// </summary>
    public void SpawnSharkBoat(Transform sharkPoint)
    {
        GameObject enemyBoat = Instantiate(sharkBoat,sharkPoint.position,Quaternion.identity);
        killTarget+=1;
        enemyBoat.GetComponent<SharkBoat>().SetSpeed( Global.boat_current_walkspeed );
        enemyBoat.GetComponent<SharkBoatDamageReceiver>().SetHitPoints( Global.boat_current_health );
    }

    /// <summary>
    /// points[0] is both the spawn position and the first waypoint, so the array must not be empty.
    /// Stats come from the soldier values, and killTarget grows by 1.
    /// </summary>
    public void SpawnBoatGuy(Transform[] points)
    {
        GameObject enemyBoatGuy = Instantiate(boatGuy,points[0].transform.position,Quaternion.identity);
        enemyBoatGuy.GetComponent<SeekerLoopingBoatGuy>().SetWaypoint(points);
        enemyBoatGuy.GetComponent<SeekerLoopingBoatGuy>().SetSpeed( Global.soldier_current_walkspeed );
        enemyBoatGuy.GetComponent<DamageReceiverBoatGuy>().SetHitPoints( Global.soldier_current_health );
        enemyBoatGuy.GetComponent<MachineGun>().IncreaseDamage( Global.soldier_current_damage );
        enemyBoatGuy.GetComponent<MachineGun>().SetROF( Global.soldier_current_ROF );
        killTarget+=1;
    }

    /// <summary>
    /// Spawns at the given position with soldier stats; killTarget grows by 1.
    /// </summary>
    public void SpawnSharkBoatGuy(Vector3 pos)
    {
        GameObject enemyBoatGuy = Instantiate(sharkBoatGuy,pos,Quaternion.identity);
        enemyBoatGuy.GetComponent<SharkBoatGuy>().SetSpeed( Global.soldier_current_walkspeed );
        enemyBoatGuy.GetComponent<DamageReceiverBoatGuy>().SetHitPoints( Global.soldier_current_health );
        enemyBoatGuy.GetComponent<MachineGun>().IncreaseDamage( Global.soldier_current_damage );
        enemyBoatGuy.GetComponent<MachineGun>().SetROF( Global.soldier_current_ROF );
        killTarget+=1;
    }

    /// <summary>
    /// A single fixed route. Indexes 0 and 1 both hold the start point, the layout every Grab
    /// method uses.
    /// </summary>
    public void GrabCavalryWayPoints()
    {
        cavalryWayPointPos = GameObject.Find("horseWaypoint1");
        cavalryWayPoints[0] = cavalryWayPointPos;
        cavalryWayPoints[1] = cavalryWayPointPos;
        cavalryWayPoints[2] = GameObject.Find("horseWaypoint11");
        cavalryWayPoints[3] = GameObject.Find("horseWaypoint12");
        cavalryWayPoints[4] = GameObject.Find("horseWaypoint13");
        cavalryWayPoints[5] = GameObject.Find("horseWaypoint14");
    }

    /// <summary>
    /// Rounding a value between 0 and 2 picks route 1 about a quarter of the time, route 2 about
    /// half and route 3 about a quarter.
    /// </summary>
    public void GrabCannonWayPoints()
    {
        float randomWayPoint = 0.0f;

        randomWayPoint = Mathf.Round(Random.Range(0.0f,2.0f));

        switch ((int)randomWayPoint)
        {
            case 0:
            cannonWayPointPos = GameObject.Find("cannonWaypoint1");
            cannonWayPoints[0] = cannonWayPointPos;
            cannonWayPoints[1] = cannonWayPointPos;
            cannonWayPoints[2] = GameObject.Find("cannonWaypoint11");
            cannonWayPoints[3] = GameObject.Find("cannonWaypoint12");
            cannonWayPoints[4] = GameObject.Find("cannonWaypoint13");
            cannonWayPoints[5] = GameObject.Find("cannonWaypoint14");
                break;
            case 1:
            cannonWayPointPos = GameObject.Find("cannonWaypoint2");
            cannonWayPoints[0] = cannonWayPointPos;
            cannonWayPoints[1] = cannonWayPointPos;
            cannonWayPoints[2] = GameObject.Find("cannonWaypoint21");
            cannonWayPoints[3] = GameObject.Find("cannonWaypoint22");
            cannonWayPoints[4] = GameObject.Find("cannonWaypoint23");
            cannonWayPoints[5] = GameObject.Find("cannonWaypoint24");
            break;
                
            case 2:
            cannonWayPointPos = GameObject.Find("cannonWaypoint3");
            cannonWayPoints[0] = cannonWayPointPos;
            cannonWayPoints[1] = cannonWayPointPos;
            cannonWayPoints[2] = GameObject.Find("cannonWaypoint31");
            cannonWayPoints[3] = GameObject.Find("cannonWaypoint32");
            cannonWayPoints[4] = GameObject.Find("cannonWaypoint33");
            cannonWayPoints[5] = GameObject.Find("cannonWaypoint34");
            break;
        }
    }

    /// <summary>
    /// Same rounding as GrabCannonWayPoints. The boat-guy route always uses the same number as the
    /// boat route.
    /// </summary>
    public void GrabBoatWaypoints()
    {
        float randomWayPoint = 0.0f;

        randomWayPoint = Mathf.Round(Random.Range(0.0f,2.0f));

        switch ((int)randomWayPoint)
        {
            case 0:
            boatWayPointPos = GameObject.Find("boatwaypoint1");
            boatWayPoints[0] = boatWayPointPos;
            boatWayPoints[1] = boatWayPointPos;
            boatWayPoints[2] = GameObject.Find("boatwaypoint11");
            boatWayPoints[3] = GameObject.Find("boatwaypoint12");
            boatWayPoints[4] = GameObject.Find("boatwaypoint13");
            boatWayPoints[5] = GameObject.Find("boatwaypoint14");

            boatguyWayPointPos = GameObject.Find("boatguywaypoint1");
            boatguyWayPoints[0] = boatguyWayPointPos;
            boatguyWayPoints[1] = boatguyWayPointPos;
            boatguyWayPoints[2] = GameObject.Find("boatguywaypoint11");
            boatguyWayPoints[3] = GameObject.Find("boatguywaypoint12");
            boatguyWayPoints[4] = GameObject.Find("boatguywaypoint13");
            boatguyWayPoints[5] = GameObject.Find("boatguywaypoint14");
            break;
            case 1:
            boatWayPointPos = GameObject.Find("boatwaypoint2");
            boatWayPoints[0] = boatWayPointPos;
            boatWayPoints[1] = boatWayPointPos;
            boatWayPoints[2] = GameObject.Find("boatwaypoint21");
            boatWayPoints[3] = GameObject.Find("boatwaypoint22");
            boatWayPoints[4] = GameObject.Find("boatwaypoint23");
            boatWayPoints[5] = GameObject.Find("boatwaypoint24");

            boatguyWayPointPos = GameObject.Find("boatguywaypoint2");
            boatguyWayPoints[0] = boatguyWayPointPos;
            boatguyWayPoints[1] = boatguyWayPointPos;
            boatguyWayPoints[2] = GameObject.Find("boatguywaypoint21");
            boatguyWayPoints[3] = GameObject.Find("boatguywaypoint22");
            boatguyWayPoints[4] = GameObject.Find("boatguywaypoint23");
            boatguyWayPoints[5] = GameObject.Find("boatguywaypoint24");
            break;
                
            case 2:
            boatWayPointPos = GameObject.Find("boatwaypoint3");
            boatWayPoints[0] = boatWayPointPos;
            boatWayPoints[1] = boatWayPointPos;
            boatWayPoints[2] = GameObject.Find("boatwaypoint31");
            boatWayPoints[3] = GameObject.Find("boatwaypoint32");
            boatWayPoints[4] = GameObject.Find("boatwaypoint33");
            boatWayPoints[5] = GameObject.Find("boatwaypoint34");

            boatguyWayPointPos = GameObject.Find("boatguywaypoint3");
            boatguyWayPoints[0] = boatguyWayPointPos;
            boatguyWayPoints[1] = boatguyWayPointPos;
            boatguyWayPoints[2] = GameObject.Find("boatguywaypoint31");
            boatguyWayPoints[3] = GameObject.Find("boatguywaypoint32");
            boatguyWayPoints[4] = GameObject.Find("boatguywaypoint33");
            boatguyWayPoints[5] = GameObject.Find("boatguywaypoint34");
            break;
        }
    }

    /// <summary>
    /// Rounding a value between 0 and 3 gives routes 1 and 4 about a sixth of the time each, and
    /// routes 2 and 3 about a third each.
    /// </summary>
    public void GrabSquadWaypoints()
    {
        float randomWayPoint = Mathf.Round(Random.Range(0.0f,3.0f));

        switch ((int)randomWayPoint)
        {
            case 0:
            squadWaypointPos = GameObject.Find("waypoint1");
            squadWaypoints[0] = squadWaypointPos;
            squadWaypoints[1] = squadWaypointPos;
            squadWaypoints[2] = GameObject.Find("waypoint11");
            squadWaypoints[3] = GameObject.Find("waypoint12");
            squadWaypoints[4] = GameObject.Find("waypoint13");
            squadWaypoints[5] = GameObject.Find("waypoint14");
            break;
            case 1:
            squadWaypointPos = GameObject.Find("waypoint2");
            squadWaypoints[0] = squadWaypointPos;
            squadWaypoints[1] = squadWaypointPos;
            squadWaypoints[2] = GameObject.Find("waypoint21");
            squadWaypoints[3] = GameObject.Find("waypoint22");
            squadWaypoints[4] = GameObject.Find("waypoint23");
            squadWaypoints[5] = GameObject.Find("waypoint24");
            break;
            case 2:
            squadWaypointPos = GameObject.Find("waypoint3");
            squadWaypoints[0] = squadWaypointPos;
            squadWaypoints[1] = squadWaypointPos;
            squadWaypoints[2] = GameObject.Find("waypoint31");
            squadWaypoints[3] = GameObject.Find("waypoint32");
            squadWaypoints[4] = GameObject.Find("waypoint33");
            squadWaypoints[5] = GameObject.Find("waypoint34"); 
            break;
            case 3:
            squadWaypointPos = GameObject.Find("waypoint4");
            squadWaypoints[0] = squadWaypointPos;
            squadWaypoints[1] = squadWaypointPos;
            squadWaypoints[2] = GameObject.Find("waypoint41");
            squadWaypoints[3] = GameObject.Find("waypoint42");
            squadWaypoints[4] = GameObject.Find("waypoint43");
            squadWaypoints[5] = GameObject.Find("waypoint44"); 
            break;
            default:
            squadWaypointPos = GameObject.Find("waypoint1");
            squadWaypoints[0] = squadWaypointPos;
            squadWaypoints[1] = squadWaypointPos;
            squadWaypoints[2] = GameObject.Find("waypoint11");
            squadWaypoints[3] = GameObject.Find("waypoint12");
            squadWaypoints[4] = GameObject.Find("waypoint13");
            squadWaypoints[5] = GameObject.Find("waypoint14");
            break;
        }
    }

    /// <summary>
    /// Leaves END alone, so a death after a win or a surrender does not reopen the loss screen.
    /// </summary>
    public void PlayerDead()
    {
        isPlayer = false;
        if(gameState != "END")
        {
            gameState = "LEVELLOST";
        }
    }

    public bool CheckPlayer()
    {
        return isPlayer;
    }

    /// <summary>
    /// Standard kill report. It adds the score, counts toward this wave's killTarget and the
    /// current frame's combo, and grants one XP both globally and in the wave summary.
    /// </summary>
    public void IncreaseScore(int amount)
    {
        score += amount;
        killAmount += 1;
        comboKillCount += 1;

        // reward counts for all - both modes
        Global.currentXP++;
        xpWaveGain += 1;

        if(PlayerPrefs.GetInt("firstkill") != 1){
            PlayerPrefs.SetInt("firstkill",1);
        }
    }

    /// <summary>
    /// Adds score and feeds combos without counting toward killTarget; UpKillAmount counts a kill
    /// without score or combo.
    /// </summary>
    public void JustScore(int amount)
    {
        score += amount;
        comboKillCount += 1;
    }

    public void UpKillAmount()
    {
        killAmount += 1;
    }

    public int GetScore()
    {
        return score;
    }

    public void SetLastImpactPoint(Vector3 point)
    {
        lastImpactPoint = point;
    }

    public bool CheckState()
    {
        return isDisabled;
    }

    public int GetMode()
    {
        return gameMode;
    }

    /// <summary>
    /// Pause and UnPause only set the flag read by HandleBackButton and GetPause. PressedButton
    /// sets Global.gamePause separately, and that is the flag that stops spawning.
    /// </summary>
    public void Pause()
    {
        isPaused = true;
    }

    public void UnPause()
    {
        isPaused = false;
    }

    public bool GetPause()
    {
        return isPaused;
    }

    /// <summary>
    /// Update handles SURRENDER on its next run, unless the state is changed again before then.
    /// </summary>
    public void Surrender()
    {
        gameState = "SURRENDER";
    }

    public bool GetState()
    {
        return isGameOver;
    }

    /// <summary>
    /// Update runs the STARTNEXTWAVE case on its next run.
    /// </summary>
    public void StartNextWave()
    {
        gameState = "STARTNEXTWAVE";
    }

    /// <summary>
    /// Same coin payout as a legendary combo but without score: 10 coins, or 30 with triple gains.
    /// </summary>
    public void ShipMoney()
    {
        if(Global.triplegains)
        {
            Global.player_cannon_coins += 30;
            GameObject thirtydollar = Instantiate(thirtyDollar, lastImpactPoint, Quaternion.identity);
            Destroy(thirtydollar,3.0f);
        } else
        {
            Global.player_cannon_coins += 10;
            GameObject tendollar = Instantiate(tenDollar, lastImpactPoint, Quaternion.identity);
            Destroy(tendollar,3.0f);
        }
    }

    /// <summary>
    /// Same coin payout as a quad combo but without score: 4 coins, or 12 with triple gains.
    /// </summary>
    public void BoatMoney()
    {
        if(Global.triplegains)
        {
            Global.player_cannon_coins += 12;
            GameObject twelvedollar = Instantiate(twelveDollar, lastImpactPoint, Quaternion.identity);
            Destroy(twelvedollar,3.0f);
        } else
        {
            Global.player_cannon_coins += 4;
            GameObject threedollar = Instantiate(threeDollar, lastImpactPoint, Quaternion.identity);
            Destroy(threedollar,3.0f);
        }
    }

    /// <summary>
    /// Stores currentWave and the infantry, cannon and cavalry stats under level-suffixed keys,
    /// which Start reads back when "cont" is positive. Ship and boat stats are not stored; Start
    /// sets them from their starting values.
    /// </summary>
    public void SaveCurrentWave()
    {
        PlayerPrefs.SetInt( "cont" + logLevel, currentWave );
        PlayerPrefs.SetFloat("officer_current_health" + logLevel, Global.officer_current_health);
        PlayerPrefs.SetFloat("officer_current_damage" + logLevel, Global.officer_current_damage);
        PlayerPrefs.SetFloat("officer_current_walkspeed" + logLevel, Global.officer_current_walkspeed);
        PlayerPrefs.SetFloat("officer_current_ROF" + logLevel, Global.officer_current_ROF);
        PlayerPrefs.SetFloat("soldier_current_health" + logLevel, Global.soldier_current_health);
        PlayerPrefs.SetFloat("soldier_current_damage" + logLevel, Global.soldier_current_damage);
        PlayerPrefs.SetFloat("soldier_current_walkspeed" + logLevel, Global.soldier_current_walkspeed);
        PlayerPrefs.SetFloat("soldier_current_runspeed" + logLevel, Global.soldier_current_runspeed);
        PlayerPrefs.SetFloat("soldier_current_ROF" + logLevel, Global.soldier_current_ROF);
        PlayerPrefs.SetFloat("cannon_current_health" + logLevel, Global.cannon_current_health);
        PlayerPrefs.SetFloat("cannon_current_damage" + logLevel, Global.cannon_current_damage);
        PlayerPrefs.SetFloat("cannon_current_walkspeed" + logLevel, Global.cannon_current_walkspeed);
        PlayerPrefs.SetFloat("cannon_current_ROF" + logLevel, Global.cannon_current_ROF);
        PlayerPrefs.SetFloat("cavalry_current_health" + logLevel, Global.cavalry_current_health);
        PlayerPrefs.SetFloat("cavalry_current_damage" + logLevel, Global.cavalry_current_damage);
        PlayerPrefs.SetFloat("cavalry_current_walkspeed" + logLevel, Global.cavalry_current_walkspeed);
    }

    /// <summary>
    /// Puts two crew hats on the cannon prefab's left and right crew bones; the right-hand path
    /// uses the numbered bone names.
    /// </summary>
    public void SpawnCannonHats(GameObject obj){
        GameObject tmphat = Instantiate(infantaryHat);
        tmphat.transform.parent = obj.transform.Find("artillery_left_root/waist/chest/neck/head/hat").transform;
        tmphat.transform.localPosition = Vector3.zero;

        tmphat = Instantiate(infantaryHat);
        tmphat.transform.parent = obj.transform.Find("artillery_right__root/waist 1/chest 1/neck 1/head 1/hat 1").transform;
        tmphat.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Sets the text and plays the message tween forward; Play(false) elsewhere hides it again.
    /// </summary>
    public void ShowMessage( string msg )
    {
        ingameMessageLabel.text = msg;
        ingameMessageTween.Play();
    }

    /// <summary>
    /// Runs named actions from buttons, the back key and this class itself. Names with no matching
    /// case do nothing.
    /// </summary>
    public void PressedButton( string str )
    {
        switch( str )
        {
            // Pauses play, frees the cursor and shows the in-game menu with its continue buttons.
            // It then syncs consumables, coins and XP through fbListener and hides the banner.
            case "MenuPause":

                Cursor.visible = true;
                Screen.lockCursor = false;   

                if( !isTesting ) {
                    manager.SetCurrentScreen("gamemenu");
                }

                Pause();
                Global.gamePause = true;
                menuBG.SetActive( true );
                continueWaveButton.SetActive( true );
                nextWaveButton.SetActive( false );

                continueWaveButtonTwo.SetActive( true );
                nextWaveButtonTwo.SetActive( false );
                gameHUD.SetActive( false );

                Global.showTouchArea = false;

                fbListener.ReduceCannonAmmo();
                fbListener.ReduceGatlingAmmo();
                fbListener.ReduceHealthPacks();
                fbListener.ReduceMortar();

                if( !isTesting ){
                    manager.UpdateXPLevel();
                }

                fbListener.UpdateCoins( Global.player_cannon_coins, Global.currentXP, Global.currentLevel );

                if( !isTesting ){
                    heyzap.HideBanner();
                }

                break;
            // Upgrade screen between waves. It shows the next-wave buttons instead of continue,
            // slides in the panels and reports the wave's results.
            case "MenuPauseAferWave":
                
                Cursor.visible = true;
                Screen.lockCursor = false;   

                if( !isTesting ) {
                    manager.SetCurrentScreen("upgradescreen");
                }

                Pause();
                Global.showTouchArea = false;
                Global.gamePause = true;
                menuBG.SetActive( true );
                continueWaveButton.SetActive( false );
                nextWaveButton.SetActive( true );
                continueWaveButtonTwo.SetActive( false );
                nextWaveButtonTwo.SetActive( true );
                gameHUD.SetActive( false );
    
                ingameMessageTween.Play(false);
                persistPanelTween.Play();
                upgradeScreenTween.Play();

                // coinsGain held the total at the start of the wave and from here holds the wave's
                // earnings. For example, 500 at the start and 640 now gives 140, including the
                // currentWave * 25 bonus paid just before.
                coinsGain = Global.player_cannon_coins - coinsGain;
                if( !isTesting ) {
                    manager.ResultsScreen(coinsGain,xpWaveGain);
                }

                fbListener.ReduceCannonAmmo();
                fbListener.ReduceGatlingAmmo();
                fbListener.ReduceHealthPacks();
                fbListener.ReduceMortar();

                if( !isTesting ){
                    manager.UpdateXPLevel();
                }

                fbListener.UpdateCoins( Global.player_cannon_coins, Global.currentXP, Global.currentLevel );

                if( !isTesting ){
                    heyzap.HideBanner();
                }

                break;
            // Resumes the current wave without touching gameState, and refreshes the consumable
            // labels and both button sprites.
            case "ContinueWave":
                
                Cursor.visible = false;
                Screen.lockCursor = true;   

                Global.showTouchArea = false;

                if( !isTesting ) {
                    manager.SetCurrentScreen("ingame");
                }

                UnPause();
                Global.gamePause = false;
                menuBG.SetActive( false );
                gameHUD.SetActive( true );

                mortarAmountLabel.text = Global.player_mortar_amount.ToString();
                healthAmountLabel.text = Global.player_health_pack_amount.ToString();
                if( Global.player_mortar_amount <= 0 )
                {
                    mortaButton.spriteName = "new-mortar-icon-greyed";
                }
                else
                {
                    mortaButton.spriteName = "new-mortar-icon";
                }
                if( Global.player_health_pack_amount <= 0 )
                {
                    healthButton.spriteName = "new-Health-icon-greyed";
                }
                else
                {
                    healthButton.spriteName = "new-Health-icon";
                }
                break;
            // With a life left it sets STARTNEXTWAVE and resumes; the state itself spends the life
            // in Update.
            case "NextWave":
                if( PlayerPrefs.GetInt( "lifeamount" ) > 0 ){

                    Cursor.visible = false;
                    Screen.lockCursor = true;   

                    StartNextWave();
                    UnPause();
                    Global.gamePause = false;
                    menuBG.SetActive( false );
                    gameHUD.SetActive( true );

                    if( !isTesting ) {
                        manager.SetCurrentScreen("gamemenu");
                    }
                    Global.showTouchArea = false;

                    // Only the mortar sprite is refreshed here; the health sprite keeps its last
                    // state until ContinueWave runs.
                    mortarAmountLabel.text = Global.player_mortar_amount.ToString();
                    healthAmountLabel.text = Global.player_health_pack_amount.ToString();
                    if( Global.player_mortar_amount <= 0 )
                    {
                        mortaButton.spriteName = "new-mortar-icon-greyed";
                    }
                    else
                    {
                        mortaButton.spriteName = "new-mortar-icon";
                    }
                } else {
                    // in case we enter here after player run out of lifes and we use the ExitLevel dialog of the restart dialog to quit
                    // SO: 1. trigger function to hide Pause Menu
                    PressedButton("exitPressed");
                    // SO: 2. trigger function to hide back button dialog array in Manager.cs
                    if( !isTesting ){
                        manager.ButtonPressed("unhidebackbutton");
                    }
                }
                break;
            // Saves the wave, ammo and coins, marks the game as no longer in progress and switches
            // to level select. All four wave buttons are switched back on.
            case "exitPressed":

                Cursor.visible = true;
                Screen.lockCursor = false;

                ingameMessageTween.Play(false);

                Global.isInGame = false;
                Global.showTouchArea = false;

                SaveCurrentWave();
                PlayerPrefs.SetInt("ammoamount",Global.player_ammo_amount);
                
                PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
                if( !isTesting ) {
                	manager.SetCurrentScreen("levelselect");
                }

                Global.gamePause = false;
                continueWaveButton.SetActive(true);
                nextWaveButton.SetActive(true);

                continueWaveButtonTwo.SetActive(true);
                nextWaveButtonTwo.SetActive(true);

                break;
            // Toggles all audio through AudioListener.pause and shows the new state on the label.
            // isSoundMuted starts false on each load, so the first press mutes.
            case "mutesound":
                if(isSoundMuted){
                    isSoundMuted = false;
                    soundMuteLabel.text = Language.Get("ON");
                    AudioListener.pause = false;

                }else{
                    soundMuteLabel.text = Language.Get("OFF");
                    isSoundMuted = true;
                    AudioListener.pause = true;

                }
                break;
            // Toggles Y inversion on the Camera object's MouseOrbit. invToggle starts false on
            // each load, so the first press inverts.
            case "invertyaxis":
                if(invToggle){
                    invertYLabel.text = Language.Get("OFF");
                    invToggle = false;
                    GameObject.Find("Camera").GetComponent<MouseOrbit>().SetInverse(false);
                    
                }else{
                    invertYLabel.text = Language.Get("ON");
                    invToggle = true;
                    GameObject.Find("Camera").GetComponent<MouseOrbit>().SetInverse(true);
                }
                break;
            // Cycles circle, dpad, thumb and back to circle by writing the preference, and
            // ChangeControls then applies it. Any other current type writes nothing.
            case "controlswap":
                if(Global.controltype == "circle"){
                    PlayerPrefs.SetString("controltype","dpad");
                }else if(Global.controltype == "dpad"){
                    PlayerPrefs.SetString("controltype","thumb");
                }else if(Global.controltype == "thumb"){
                    PlayerPrefs.SetString("controltype","circle");
                }
                ChangeControls();
                break;
        }
    }

    /// <summary>
    /// Shows one of the three control widgets for the stored type and sets the label. Any other
    /// stored value leaves the widgets and label as they were.
    /// </summary>
    public void ChangeControls(){
        
        Global.controltype = PlayerPrefs.GetString("controltype");

        if(Global.controltype == "circle"){
            leftJoyCircle.SetActive(true);
            leftJoyCircleComp.isActive = true;
            dpad.SetActive(false);
            leftJoy.SetActive(false);
            controlTypeLabel.text = Language.Get("DYNAMIC_STICK");
        }else if(Global.controltype == "dpad"){
            leftJoyCircle.SetActive(false);
            leftJoyCircleComp.isActive = false;
            dpad.SetActive(true);
            leftJoy.SetActive(false);
            controlTypeLabel.text = Language.Get("D_PAD");
        }else if(Global.controltype == "thumb"){
            leftJoyCircle.SetActive(false);
            leftJoyCircleComp.isActive = false;
            dpad.SetActive(false);
            leftJoy.SetActive(true);
            controlTypeLabel.text = Language.Get("JOYSTICK");
        }
    }
}
