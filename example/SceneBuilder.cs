// The host's part: builds a level's scene in code, as Unity would load it from the level's scene file
// (named objects, Inspector values, prefabs under an inactive root "Prefabs"). Engine scenes are not shipped.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

// A built level: its SpawnPoint and every object the builder named (found here even while inactive).
public class GameScene
{
    /// <summary>
    /// Build assigns this before the load ends; Player reads the player through it, so Player and
    /// Hud need a built scene.
    /// </summary>
    public SpawnPoint spawnPoint;
    /// <summary>
    /// Filled by SceneBuilder.Obj, where the first object made under a name keeps it. Repeated
    /// names such as root, hat, Sprite or gun map only to their first copy, and the others are
    /// reached through the hierarchy.
    /// </summary>
    public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    /// <summary>
    /// Returns null for a name that was never built, instead of throwing.
    /// </summary>
    public GameObject Get(string name) { GameObject g; return objects.TryGetValue(name, out g) ? g : null; }
    public GameObject Player { get { return spawnPoint.GetPlayerObject(); } }
    /// <summary>
    /// Throws if the object is missing or has no UILabel, so every label Hud reads must be built
    /// under exactly that name.
    /// </summary>
    public string Label(string name) { return Get(name).GetComponent<UILabel>().text; }
    /// <summary>
    /// Reads the GameMessage panel's tween flag; Hud marks the message hidden when it is false.
    /// </summary>
    public bool MessageShown { get { return Get("GameMessage").GetComponent<TweenPosition>().playedForward; } }

    // What the player sees on the HUD.
    public string Hud()
    {
        // The invariant culture keeps the decimal point a dot whatever the machine's locale.
        var c = CultureInfo.InvariantCulture;
        GameObject player = Player;
        // These are the Euler angles of the PivotPoint that MouseOrbit turns; with no player
        // object the aim prints as 0/0.
        Vector3 aim = player != null ? player.transform.Find("PivotPoint").eulerAngles : Vector3.zero;
        // Line breaks in the message become " / " so the HUD stays on one line. Health shows
        // current and default with no decimals and the bar's value with two. " | paused" is added
        // only while Global.gamePause is set.
        return string.Format(c, "[t={0:0.00}] message{1}: \"{2}\" | {3} | coins {4} | diamonds {5} |{6} | health {7:0}/{8:0} (bar {9:0.00}) | ammo {10} | aim {11:0}/{12:0}{13}",
            Time.time, MessageShown ? "" : " (hidden)", Label("ingamemessageLabel").Replace("\n", " / "), Label("GameScoreLabel"),
            Label("GameCoinsLabel"), Label("GameDiamondsLabel"), Label("WavesLeftLabel"), Global.player_total_health_current,
            Global.player_total_health_default, Get("HealthProgressBar").GetComponent<UISlider>().value, Global.player_ammo_amount,
            aim.x, aim.y, Global.gamePause ? " | paused" : "");
    }

    // Live spawned objects (clones at the top of the hierarchy) counted by name.
    public string Census()
    {
        // Sorted by name so the census lists objects in the same order every time.
        var found = new SortedDictionary<string, List<Vector3>>();
        // Only active top-level objects whose names end in (Clone), the suffix Instantiate gives
        // copies, are counted. Prefabs under the inactive Prefabs root and children under their
        // parents never show up.
        foreach (GameObject g in Host.Objects)
            if (g.transform.parent == null && g.name.EndsWith("(Clone)") && g.activeInHierarchy)
            {
                if (!found.ContainsKey(g.name)) found[g.name] = new List<Vector3>();
                found[g.name].Add(g.transform.position);
            }
        var sb = new StringBuilder("scene:");
        foreach (var kv in found)
        {
            sb.Append(' ').Append(kv.Key).Append(" x").Append(kv.Value.Count);
            // Groups of up to two copies also list x and z rounded to whole units, as in
            // "cannonball(Clone) x1 @(3,40)"; larger groups give only the count.
            if (kv.Value.Count <= 2)
                foreach (Vector3 p in kv.Value) sb.Append(string.Format(CultureInfo.InvariantCulture, " @({0:0},{1:0})", p.x, p.z));
        }
        return sb.ToString();
    }
}

/// <summary>
/// Builds each level in code and wires the components' fields as a scene's Inspector values would.
/// Every object is made through Obj so that it lands in the current GameScene.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// The scene being built. Obj registers names into it, Build replaces it, and ScoreBoard adds
    /// to the last one built.
    /// </summary>
    static GameScene scene;

    // Empties the engine, builds the level (mine, harbour or shark) between Host.BeginLoad and Host.EndLoad
    // (so Awake runs as on a scene load) and returns it. Run frames with Host.Step/Host.Run.
    public static GameScene Build(string level)
    {
        Host.Reset();
        // Set before BeginLoad so the level name is already in place when components wake during
        // the load.
        Application.loadedLevelName = level;
        scene = new GameScene();
        // harbour and shark are the water levels, and only they get the Water object and the boat
        // crew prefabs.
        bool naval = level == "harbour" || level == "shark";
        Host.BeginLoad();

        // Prefabs hang under this root, which is made inactive at once so their components do not
        // run; Instantiate copies them out as active top-level objects.
        GameObject prefabRoot = Obj("Prefabs", null, Vector3.zero);
        prefabRoot.SetActive(false);
        // A short alias for the parent of every prefab below.
        Transform P = prefabRoot.transform;

        // ---- world ----
        Obj("Terrain", null, Vector3.zero).AddComponent<Terrain>();
        if (naval) Obj("Water", null, Vector3.zero);
        Obj("Directional light", null, new Vector3(0, 20, 0)).AddComponent<Light>();

        // The main camera carries MouseOrbit, which turns the player's PivotPoint, and
        // CannonPivot, which places the camera behind it. Both fetch the player from SpawnPoint
        // when they start, which works because SpawnPoint is created before the load ends.
        GameObject cam = Obj("Camera", null, new Vector3(0, 3, -6));
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        cam.AddComponent<MouseOrbit>();
        cam.AddComponent<CannonPivot>();
        // Separate cameras for winning and losing, both 10 up and 10 back; SpawnPoint receives
        // them below.
        Camera camWin = Obj("CameraWin", null, new Vector3(0, 10, -10)).AddComponent<Camera>();
        Camera camLoose = Obj("CameraLoose", null, new Vector3(0, 10, -10)).AddComponent<Camera>();

        // Its Manager is added further down, once the upgrade-screen labels it points to exist.
        GameObject manager = Obj("LevelManager", null, Vector3.zero);
        Obj("Heyzap", null, Vector3.zero).AddComponent<HeyzapManager>();
        GQFbListener fb = Obj("FENDATRAFbListener", null, Vector3.zero).AddComponent<GQFbListener>();
        Obj("LifeTimer", null, Vector3.zero).AddComponent<LifeTimerNew>();
        Obj("GameButtonControl", null, Vector3.zero).AddComponent<GameButtonControl>();

        // ---- NGUI: HUD, pause menu, upgrade screen, restart screen ----
        Transform ui = Obj("UI Root", null, Vector3.zero).transform;
        Transform hud = Obj("GameHUD", ui, Vector3.zero).transform;
        // Hud reads GameScoreLabel, GameCoinsLabel, GameDiamondsLabel and WavesLeftLabel by these
        // names, so renaming one breaks Hud.
        foreach (string l in new[] { "WavesLeftLabel", "GameScoreLabel", "GameCoinsLabel", "GameDiamondsLabel", "mortamountLabel", "healthamountLabel" })
            Obj(l, hud, Vector3.zero).AddComponent<UILabel>();
        Obj("HealthProgressBar", hud, Vector3.zero).AddComponent<UISlider>();
        // Each use button gets a child named Sprite; because the name repeats, only the mortar
        // button's sprite is in scene.objects.
        Obj("Sprite", Obj("UseMortarButton", hud, Vector3.zero).transform, Vector3.zero).AddComponent<UISprite>();
        Obj("Sprite", Obj("UseHealthButton", hud, Vector3.zero).transform, Vector3.zero).AddComponent<UISprite>();
        // Button leaves ButtonPress's receiver unset, so a click reaches nothing until SetReceiver
        // has been called.
        Button("UseMenuButton", hud, "MenuPause");
        Obj("JoystickCircle", hud, Vector3.zero).AddComponent<JoystickCircle>();
        Transform dpad = Obj("d-pad", hud, Vector3.zero).transform;
        string[] arrows = { "left", "right", "up", "down" };
        // Screen-pixel rects in the same order as arrows. Left and right sit side by side at y 80,
        // up is higher at y 140 and down is lower at y 20, each 60 by 60.
        Rect[] arrowRects = { new Rect(20, 80, 60, 60), new Rect(140, 80, 60, 60), new Rect(80, 140, 60, 60), new Rect(80, 20, 60, 60) };
        for (int i = 0; i < 4; i++)
        {
            GameObject a = Obj("PadArrow_" + arrows[i], dpad, Vector3.zero);
            a.AddComponent<GUITexture>().pixelInset = arrowRects[i];
            // Each arrow's PadArrow gets its direction name as type.
            a.AddComponent<PadArrow>().type = arrows[i];
        }
        Obj("LeftJoystick", hud, Vector3.zero);

        // Each panel starts parked at its hidden offset and tweens to the origin when shown; this
        // message panel hides 600 up.
        GameObject message = Obj("GameMessage", ui, Vector3.zero);
        Tween(message, new Vector3(0, 600, 0));
        Obj("ingamemessageLabel", message.transform, Vector3.zero).AddComponent<UILabel>();

        // Holds the wave, sound, invert-Y, controls and exit buttons, and hides 800 up.
        Transform persist = Tween(Obj("PersistanPanel", ui, Vector3.zero), new Vector3(0, 800, 0)).transform;
        Button("ContWaveButton", persist, "ContinueWave");
        Button("NextWaveButton", persist, "NextWave");
        Button("SoundButton", persist, "mutesound");
        Button("InvertYButton", persist, "invertyaxis");
        Button("ControlsButton", persist, "controlswap");
        Button("InGameYes", persist, "exitPressed");
        // The sound and invert-Y labels start out reading ON and OFF.
        Obj("SoundMuteLabel", persist, Vector3.zero).AddComponent<UILabel>().text = "ON";
        Obj("invertYLabel", persist, Vector3.zero).AddComponent<UILabel>().text = "OFF";
        Obj("controlTypeLabel", persist, Vector3.zero).AddComponent<UILabel>();
        Obj("Lighter-bg", persist, Vector3.zero);   // active at load: SpawnPoint.Awake finds it
        // NextWavePanel hides 800 down, on the opposite side from the panel above.
        Tween(Obj("NextWavePanel", ui, Vector3.zero), new Vector3(0, -800, 0));

        // The upgrade screen hides 1600 to the right, and its two buttons reuse the ContinueWave
        // and NextWave messages.
        Transform upgrade = Tween(Obj("CannonUpgradeScreen", ui, Vector3.zero), new Vector3(1600, 0, 0)).transform;
        Button("continueUpBack", upgrade, "ContinueWave");
        Button("nextWaveUpBack", upgrade, "NextWave");
        // Manager is attached here so its labels can be made and assigned together. BackButton
        // sits on the UI root and starts inactive, so GameObject.Find skips it until Manager's
        // unhidebackbutton case shows it.
        Manager m = manager.AddComponent<Manager>();
        m.coinsGainLabel = Obj("CoinsGainLabel", upgrade, Vector3.zero).AddComponent<UILabel>();
        m.xpGainLabel = Obj("XpGainLabel", upgrade, Vector3.zero).AddComponent<UILabel>();
        m.backButton = Obj("BackButton", ui, Vector3.zero);
        m.backButton.SetActive(false);

        // The restart screen hides 1600 down, and its buttons carry empty messages.
        Transform restart = Tween(Obj("RestartScreen", ui, Vector3.zero), new Vector3(0, -1600, 0)).transform;
        Button("RestartLevelButton", restart, "");
        Button("ExitLevelButton", restart, "");

        // GUITexture buttons (screen pixels; GUITexture's transform is its viewport position)
        GameObject fire = Obj("FireButton", null, new Vector3(0.9f, 0.15f, 0));
        fire.AddComponent<GUITexture>().pixelInset = new Rect(-50, -50, 100, 100);
        fire.AddComponent<FireButton>();

        // ---- waypoints, in front of the player (who stands at the origin looking along +z) ----
        Transform wp = Obj("Waypoints", null, Vector3.zero).transform;
        float[] squadX = { -30, -10, 10, 30 };
        // Squad routes close in on the player: waypoint1 starts at (-30,0,60), waypoint11 is at
        // (-24,0,52) and waypoint14 is at (-9,0,26).
        for (int n = 1; n <= 4; n++)
            Route(wp, "waypoint" + n, squadX[n - 1], 60, 0.8f, 52, 0.6f, 44, 0.4f, 35, 0.3f, 26);
        float[] cannonX = { -25, 0, 25 };
        // Cannon routes stop farther out, at z 50; cannonWaypoint3 runs from (25,0,80) to
        // (15,0,50).
        for (int n = 1; n <= 3; n++)
            Route(wp, "cannonWaypoint" + n, cannonX[n - 1], 80, 0.9f, 72, 0.8f, 64, 0.7f, 57, 0.6f, 50);
        // The horse route comes in from the front left, passes just in front of the player at
        // (-2,0,4) and ends behind on the right at (40,0,-25).
        Obj("horseWaypoint1", wp, new Vector3(-50, 0, 60));
        Obj("horseWaypoint11", wp, new Vector3(-35, 0, 45));
        Obj("horseWaypoint12", wp, new Vector3(-15, 0, 25));
        Obj("horseWaypoint13", wp, new Vector3(-2, 0, 4));
        Obj("horseWaypoint14", wp, new Vector3(40, 0, -25));
        Transform[] init = new Transform[4];
        // Starting spots for the four opening squads, 45 to 50 units ahead.
        Vector3[] initPos = { new Vector3(-15, 0, 45), new Vector3(15, 0, 45), new Vector3(-5, 0, 50), new Vector3(5, 0, 50) };
        for (int i = 0; i < 4; i++) init[i] = Obj("initSquad" + (i + 1), wp, initPos[i]).transform;
        // Friendly spots flank the player: two slightly ahead at x ±8 and two slightly behind at x
        // ±14.
        Vector3[] friendPos = { new Vector3(-8, 0, 3), new Vector3(8, 0, 3), new Vector3(-14, 0, -2), new Vector3(14, 0, -2) };
        Transform[] friendly = new Transform[4];
        for (int i = 0; i < 4; i++) friendly[i] = Obj("friendlyPos" + (i + 1), wp, friendPos[i]).transform;
        Transform playerPos = Obj("PlayerPos", wp, Vector3.zero).transform;
        // The flag stands 5 behind the player, who is at the origin.
        Transform flagPos = Obj("flagPos", wp, new Vector3(0, 0, -5)).transform;

        // These stay null on levels that do not use them and are passed on as null.
        Transform[] sharkRoute1 = null, sharkRoute2 = null, landing = null;
        Transform sharkSpawn1 = null, sharkSpawn2 = null;
        if (level == "harbour")
        {
            // The harbour ship comes in from the far left to (10,0,80) and leaves along
            // shipleavewaypoint1..14 to the far right at (150,0,150).
            Obj("shipwaypoint1", wp, new Vector3(-90, 0, 110));
            Obj("shipwaypoint11", wp, new Vector3(-60, 0, 100));
            Obj("shipwaypoint12", wp, new Vector3(-30, 0, 90));
            Obj("shipwaypoint13", wp, new Vector3(-5, 0, 85));
            Obj("shipwaypoint14", wp, new Vector3(10, 0, 80));
            Obj("shipleavewaypoint1", wp, new Vector3(30, 0, 85));
            Obj("shipleavewaypoint11", wp, new Vector3(60, 0, 95));
            Obj("shipleavewaypoint12", wp, new Vector3(90, 0, 110));
            Obj("shipleavewaypoint13", wp, new Vector3(120, 0, 130));
            Obj("shipleavewaypoint14", wp, new Vector3(150, 0, 150));
            float[] boatX = { -20, 0, 20 };
            for (int n = 1; n <= 3; n++)
            {
                float x = boatX[n - 1];
                // Each boat route ends where its crew's route begins. With x 20 the boat stops at
                // (16,0,22), which is where boatguywaypoint3 starts, and the crew walk in to
                // (6.4,0,13).
                Route(wp, "boatwaypoint" + n, x, 75, 1, 62, 1, 48, 1, 34, 0.8f, 22);
                Route(wp, "boatguywaypoint" + n, 0.8f * x, 22, 0.7f, 20, 0.6f, 18, 0.5f, 16, 0.4f, 13);
            }
        }
        if (level == "shark")
        {
            // The two shark ships start mirrored at (-90,0,90) and (90,0,90).
            sharkSpawn1 = Obj("sharkShipSpawnPos", wp, new Vector3(-90, 0, 90)).transform;
            sharkSpawn2 = Obj("sharkShipSpawnPos2", wp, new Vector3(90, 0, 90)).transform;
            // the shark ships circle in front of the harbour, dropping boats as they go
            sharkRoute1 = new[] { Obj("sharkwaypoint1", wp, new Vector3(-60, 0, 85)).transform, Obj("sharkwaypoint11", wp, new Vector3(-25, 0, 70)).transform,
                Obj("sharkwaypoint12", wp, new Vector3(15, 0, 72)).transform, Obj("sharkwaypoint13", wp, new Vector3(-10, 0, 100)).transform };
            // The second route mirrors the first in x, so the two ships circle on opposite sides.
            sharkRoute2 = new[] { Obj("sharkwaypoint2", wp, new Vector3(60, 0, 85)).transform, Obj("sharkwaypoint21", wp, new Vector3(25, 0, 70)).transform,
                Obj("sharkwaypoint22", wp, new Vector3(-15, 0, 72)).transform, Obj("sharkwaypoint23", wp, new Vector3(10, 0, 100)).transform };
            // Three landing points in a row 12 ahead of the player, shared by the shark boats and
            // their crew.
            landing = new[] { Obj("sharklanding1", wp, new Vector3(-10, 0, 12)).transform, Obj("sharklanding2", wp, new Vector3(0, 0, 12)).transform,
                Obj("sharklanding3", wp, new Vector3(10, 0, 12)).transform };
        }

        // ---- prefabs ----
        GameObject points = Effect("points_combo", P, "+100");
        GameObject smoke = Effect("cannon_smoke", P, "");
        // dead_infantry gets a 0.3 collider and a DeadShip time of 5.
        GameObject deadBody = Dead("dead_infantry", P, 0.3f, 5);
        // The player's blast keeps Explosion's default radius, which CannonBall overwrites with
        // the current radius. Enemy blasts use 4, and both go after 2 seconds.
        GameObject explosion = Obj("cannon_explosion", P, Vector3.zero);
        explosion.AddComponent<Explosion>().timeOut = 2;
        GameObject enemyExplosion = Obj("enemy_explosion", P, Vector3.zero);
        Explosion ee = enemyExplosion.AddComponent<Explosion>();
        ee.radius = 4;
        ee.timeOut = 2;

        // The player's ball falls under gravity with a 0.3 collider and also carries a DeadShip
        // time of 10.
        GameObject ball = Obj("cannonball", P, Vector3.zero);
        Body(ball, true);
        Col(ball, 0.3f, 0);
        ball.AddComponent<CannonBall>().explosion = explosion;
        ball.AddComponent<DeadShip>().destroyTime = 10;
        GameObject enemyBall = Obj("enemy_cannonball", P, Vector3.zero);
        Body(enemyBall, true);
        Col(enemyBall, 0.3f, 0);
        enemyBall.AddComponent<AudioSource>();
        // The enemy ball bursts into the enemy blast prefab.
        enemyBall.AddComponent<EnemyCannonBallShip>().explosion = enemyExplosion;

        // the player's cannon: turns after PivotPoint (PlayerPivot), the mounting tilts the barrel, "gun" is the muzzle
        GameObject deadCannon = Obj("new_dead_cannon", P, Vector3.zero);
        GameObject wheel = Dead("dead_wheel", P, 0.5f, 10);
        GameObject player = Obj("new_mobile_cannon", P, Vector3.zero);
        // Kinematic and without gravity, so physics forces do not move the player's cannon.
        Rigidbody prb = Body(player, false);
        prb.isKinematic = true;
        Col(player, 1.5f, 1.0f);
        player.AddComponent<Animation>();
        AudioSource pas = player.AddComponent<AudioSource>();
        PlayerDamageReceiver pdr = player.AddComponent<PlayerDamageReceiver>();
        // Both dead replacements point at the same wheel prefab.
        pdr.cannonReplacement = deadCannon;
        pdr.deadReplacement = wheel.GetComponent<Rigidbody>();
        pdr.deadReplacementTwo = wheel.GetComponent<Rigidbody>();
        PlayerPivot pivot = player.AddComponent<PlayerPivot>();
        pivot.player_temp = player;
        player.AddComponent<PlayerFire>();
        player.AddComponent<PlayerAnim>().audioSrc = pas;
        // MouseOrbit, CannonPivot and Hud all look up PivotPoint, 1.5 up, by exactly this name.
        Obj("PivotPoint", player.transform, new Vector3(0, 1.5f, 0));
        GameObject mounting = Obj("mounting", player.transform, new Vector3(0, 1.0f, 0.5f));
        // The chain is player/mounting/mobile_confed_barrel_pl/gun. The muzzle is 2 ahead of the
        // barrel, which sits 1 up and 0.5 forward on the player.
        GameObject barrel = Obj("mobile_confed_barrel_pl", mounting.transform, Vector3.zero);
        PlayerGun gun = player.AddComponent<PlayerGun>();
        gun.projectile = ball.GetComponent<Rigidbody>();
        gun.fireEffect = smoke;
        gun.audioSrc = pas;
        Obj("gun", barrel.transform, new Vector3(0, 0, 2));
        GameObject trample = Obj("CavalryTrigger", player.transform, Vector3.zero);
        // A trigger of radius 4 around the player, centred 1 up, carries DamagePlayer.
        Col(trample, 4, 1).isTrigger = true;
        trample.AddComponent<DamagePlayer>();

        // hats (the officer's and soldiers' are chosen and given the enemy team's material in SpawnPoint.Awake)
        GameObject[] hats = new GameObject[6];
        // In the same order as the hat fields set on SpawnPoint below: index 0 is hatStetson and
        // index 5 is hatChapRussian.
        string[] hatNames = { "hat_stetson", "hat_kepi", "hat_russ_fur", "hat_chap_french", "hat_chap_british", "hat_chap_russian" };
        for (int i = 0; i < 6; i++)
        {
            hats[i] = Obj(hatNames[i], P, Vector3.zero);
            hats[i].AddComponent<Renderer>();
        }

        // Foot soldiers get a 0.6 collider centred 0.9 up.
        GameObject officer = Walker("new_mobile_officer", P, 0.6f, 0.9f);
        officer.AddComponent<SeekerLoopingOfficer>().loop = false;
        officer.AddComponent<MachineGun>();
        Receiver(officer.AddComponent<OfficerDamageReceiver>(), points, deadBody);
        // Four names select CloneSpaces' four-slot layout behind and beside the officer.
        CloneSpaces(officer, "cloneSpaceMid", "cloneSpaceLeft_01", "cloneSpaceRight_01", "cloneSpaceLeft_02");
        GameObject flagOfficer = Walker("new_mobile_flag_officer", P, 0.6f, 0.9f);
        SeekerLoopingOfficer flagMan = flagOfficer.AddComponent<SeekerLoopingOfficer>();
        flagMan.isFlagMan = true;
        flagMan.loop = false;
        flagOfficer.AddComponent<MachineGun>();
        Receiver(flagOfficer.AddComponent<OfficerDamageReceiver>(), points, deadBody);
        CloneSpaces(flagOfficer, "cloneSpaceMid", "cloneSpaceLeft_01", "cloneSpaceRight_01", "cloneSpaceLeft_02");
        GameObject soldier = Walker("new_mobile_infantary", P, 0.6f, 0.9f);
        soldier.AddComponent<SeekerLoopingClone>();
        soldier.AddComponent<MachineGun>();
        // Receiver takes an OfficerDamageReceiver, so the soldier's DamageReceiver gets its points
        // effect and dead body set by hand.
        DamageReceiver sdr = soldier.AddComponent<DamageReceiver>();
        sdr.pointsCombo = points;
        sdr.deadReplacement = deadBody.GetComponent<Rigidbody>();

        // The enemy cannon is larger, with a 1.2 radius. Its launcher fires the enemy ball from a
        // muzzle 1.2 up and 1.5 forward, and it leaves no remains.
        GameObject enemyCannon = Walker("new_enemy_cannon", P, 1.2f, 1.2f);
        enemyCannon.AddComponent<SeekerLoopingCannon>().loop = false;
        EnemyCannonLauncher ecl = enemyCannon.AddComponent<EnemyCannonLauncher>();
        ecl.projectile = enemyBall.GetComponent<Rigidbody>();
        ecl.muzzle = Obj("muzzle", enemyCannon.transform, new Vector3(0, 1.2f, 1.5f)).transform;
        Receiver(enemyCannon.AddComponent<CannonDamageReceiver>(), points, null);
        // Two crew chains, one unit to each side and 1.5 back, each ending in its own hat.
        Path(enemyCannon, "artillery_left_root/waist/chest/neck/head/hat", new Vector3(-1, 0, -1.5f));
        Path(enemyCannon, "artillery_right__root/waist 1/chest 1/neck 1/head 1/hat 1", new Vector3(1, 0, -1.5f));

        GameObject cavLead = Walker("cavalry_lead_with_rider", P, 1.2f, 1.3f);
        cavLead.AddComponent<SeekerLoopingCavLead>();
        Receiver(cavLead.AddComponent<CavDamageReceiver>(), points, null);
        // Three names switch CloneSpaces to its wider three-slot layout, so cloneSpaceLeft_03 sits
        // at (-4,0,-3).
        CloneSpaces(cavLead, "cloneSpaceMid", "cloneSpaceLeft_03", "cloneSpaceRight_02");
        GameObject cav = Walker("cavalry_with_rider", P, 1.2f, 1.3f);
        cav.AddComponent<SeekerLoopingCav>();
        Receiver(cav.AddComponent<CavDamageReceiver>(), points, null);

        GameObject friendlyTroops = Obj("friendly_troops", P, Vector3.zero);
        // A trigger of radius 35, centred 1 up, surrounds the friendly troops.
        Col(friendlyTroops, 35, 1).isTrigger = true;
        FriendlyTroops ft = friendlyTroops.AddComponent<FriendlyTroops>();
        GameObject[] troopers = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Two rows of two at x -3, -1, 1 and 3, with the first two 1 ahead of the others.
            troopers[i] = Obj("new_mobile_infantary" + (i + 1), friendlyTroops.transform, new Vector3(-3 + 2 * i, 0, i < 2 ? 1 : 0));
            troopers[i].AddComponent<Animation>();
            Path(troopers[i], "root/waist/chest/neck/head/hat", Vector3.zero);
        }
        ft.trooperOne = troopers[0]; ft.trooperTwo = troopers[1]; ft.trooperThree = troopers[2]; ft.trooperFour = troopers[3];

        GameObject[] combos = new GameObject[5];
        string[] comboNames = { "double_kill", "triple_kill", "quad_kill", "epic_kill", "legendary_kill" };
        // The display text comes from the name: double_kill shows DOUBLE KILL.
        for (int i = 0; i < 5; i++) combos[i] = Effect(comboNames[i], P, comboNames[i].Replace('_', ' ').ToUpperInvariant());
        int[] dollars = { 1, 2, 3, 4, 5, 6, 10, 12, 15, 30 };
        var coin = new Dictionary<int, GameObject>();
        // Keyed by dollar amount, with texts such as +$5.
        foreach (int d in dollars) coin[d] = Effect("coins_" + d, P, "+$" + d);

        // ---- naval prefabs ----
        GameObject halfMan = Dead("half_man", P, 0.3f, 5);
        GameObject deadBoat = Dead("dead_boat", P, 1.5f, 8);
        GameObject deadShip = Dead("dead_ship", P, 5f, 15);
        // The dead ship floats at height 2 with light bounce damping.
        Floater fl = deadShip.AddComponent<Floater>();
        fl.floatHeight = 2;
        fl.bounceDamp = 0.05f;
        // Each of these stays null unless the level below creates it.
        GameObject ship = null, sharkShip = null, sharkShip2 = null, boat = null, boatGuy = null, sharkBoat = null, sharkBoatGuy = null;
        if (naval)
        {
            boatGuy = Walker("boat_guy", P, 0.6f, 0.9f);
            // The boat crew reload every 3 seconds and shoot with MachineGun.
            boatGuy.AddComponent<SeekerLoopingBoatGuy>().reloadTime = 3;
            boatGuy.AddComponent<MachineGun>();
            Receiver(boatGuy.AddComponent<DamageReceiverBoatGuy>(), points, deadBody);
            sharkBoatGuy = Walker("shark_boat_guy", P, 0.6f, 0.9f);
            // The shark crew share the landing points; on the harbour level landing is null.
            sharkBoatGuy.AddComponent<SharkBoatGuy>().landingPoints = landing;
            sharkBoatGuy.AddComponent<MachineGun>();
            Receiver(sharkBoatGuy.AddComponent<DamageReceiverBoatGuy>(), points, deadBody);
        }
        if (level == "harbour")
        {
            // The harbour ship uses Ship's launcher and receiver, does not loop its route and
            // reloads every 6 seconds.
            ship = Ship("enemy_ship", P, enemyBall, points, deadShip);
            SeekerLoopingShip sls = ship.AddComponent<SeekerLoopingShip>();
            sls.loop = false;
            sls.reloadTime = 6;
            sls.smooth = 1;
            boat = Walker("enemy_boat", P, 2f, 2f);
            SeekerLoopingBoat slb = boat.AddComponent<SeekerLoopingBoat>();
            slb.loop = false;
            // The boat's four crew fill its man fields in order.
            GameObject[] men = Men(boat);
            slb.manOne = men[0]; slb.manTwo = men[1]; slb.manThree = men[2]; slb.manFour = men[3];
            BoatDamageReceiver bdr = boat.AddComponent<BoatDamageReceiver>();
            bdr.pointsCombo = points;
            bdr.deadReplacement = deadBoat.GetComponent<Rigidbody>();
        }
        if (level == "shark")
        {
            sharkShip = SharkShipPrefab("shark_ship", P, enemyBall, points, deadShip, sharkRoute1);
            sharkShip2 = SharkShipPrefab("shark_ship2", P, enemyBall, points, deadShip, sharkRoute2);
            sharkBoat = Walker("shark_boat", P, 2f, 2f);
            // Layers are looked up by name: shark boats go on sharkBoatLayer and shark ships on
            // sharkShipLayer.
            sharkBoat.layer = LayerMask.NameToLayer("sharkBoatLayer");
            SharkBoat sb = sharkBoat.AddComponent<SharkBoat>();
            sb.landingPoints = landing;
            sb.deadReplacement = deadBoat.GetComponent<Rigidbody>();
            // The shark boat's crew spawn 2 ahead of it.
            sb.spawnPos = Obj("spawnPos", sharkBoat.transform, new Vector3(0, 0, 2)).transform;
            GameObject[] men = Men(sharkBoat);
            sb.manOne = men[0]; sb.manTwo = men[1]; sb.manThree = men[2]; sb.manFour = men[3];
            SharkBoatDamageReceiver sbd = sharkBoat.AddComponent<SharkBoatDamageReceiver>();
            sbd.pointsCombo = points;
            sbd.deadReplacement = deadBoat.GetComponent<Rigidbody>();
            // The shark boat's receiver also gets the half_man remains.
            sbd.halfMan = halfMan;
        }

        // ---- the SpawnPoint and its Inspector values ----
        GameObject spObj = Obj("SpawnPoint", null, Vector3.zero);
        spObj.AddComponent<AudioSource>();
        SpawnPoint sp = spObj.AddComponent<SpawnPoint>();
        scene.spawnPoint = sp;
        sp.level = level;
        // Both arrays have 20 entries: the counts rise from 4 to 12 while the times fall from 10
        // to 5.
        sp.noInWaves = new[] { 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 12, 12, 12, 12 };
        sp.waveTimes = new[] { 10, 10, 10, 9, 9, 9, 8, 8, 8, 7, 7, 7, 6, 6, 6, 6, 5, 5, 5, 5 };
        sp.guiTimeOut = 3;
        sp.ammoFillUP = 10;
        sp.playerHealth = 1000;
        sp.minRange = 25;
        sp.maxRange = 40;
        sp.playerPos = playerPos;
        // The identity rotation faces +z, toward the waypoints.
        sp.playerRot = Quaternion.identity;
        sp.initSquad1 = init[0]; sp.initSquad2 = init[1]; sp.initSquad3 = init[2]; sp.initSquad4 = init[3];
        sp.flagPos = flagPos;
        sp.confedFlag = Effect("confed_flag", P, "");
        sp.unionFlag = Effect("union_flag", P, "");
        sp.player = player;
        sp.playerMat = new Material { name = "player" };
        sp.officerMat = new Material { name = "officer" };
        sp.flagMaterial = new Material { name = "flag" };
        sp.squadMemberMat = new Material { name = "infantry" };
        sp.cavLeadMaterial = new Material { name = "cavalry_officer" };
        sp.cavMaterial = new Material { name = "cavalry" };
        sp.hatStetson = hats[0]; sp.hatKepi = hats[1]; sp.hatRussFur = hats[2];
        sp.hatChapFrench = hats[3]; sp.hatChapBritish = hats[4]; sp.hatChapRussian = hats[5];
        sp.officer = officer;
        sp.flagOfficer = flagOfficer;
        sp.squadMember = soldier;
        // Only the mine level gets an enemy cannon; elsewhere the field is null.
        sp.enemyCannon = level == "mine" ? enemyCannon : null;
        sp.cavalryLead = cavLead;
        sp.cavalary = cav;
        sp.friendlyTroopPrefab = friendlyTroops;
        sp.friendlyPositions = friendly;
        // Naval prefabs pass through as null on levels that did not create them.
        sp.ship = ship;
        sp.sharkShip = sharkShip;
        sp.sharkShip2 = sharkShip2;
        sp.sharkShipSpawnPos = sharkSpawn1;
        sp.sharkShipSpawnPos2 = sharkSpawn2;
        sp.boat = boat;
        sp.boatGuy = boatGuy;
        sp.sharkBoat = sharkBoat;
        sp.sharkBoatGuy = sharkBoatGuy;
        sp.doubleKillCombo = combos[0]; sp.tripleKillCombo = combos[1]; sp.quadKillCombo = combos[2];
        sp.epicKillCombo = combos[3]; sp.legKillCombo = combos[4];
        sp.plusAmmo = Effect("plus_ammo", P, "+AMMO");
        // Each amount looked up here must be in dollars above, or the dictionary lookup throws.
        sp.oneDollar = coin[1]; sp.twoDollar = coin[2]; sp.threeDollar = coin[3]; sp.fourDollar = coin[4]; sp.fiveDollar = coin[5];
        sp.sixDollar = coin[6]; sp.tenDollar = coin[10]; sp.twelveDollar = coin[12]; sp.fifteenDollar = coin[15]; sp.thirtyDollar = coin[30];
        sp.mainCamera = cam.GetComponent<Camera>();
        sp.cameraWin = camWin;
        sp.cameraLoose = camLoose;
        sp.audioList = cam.GetComponent<AudioListener>();
        sp.fbListener = fb;

        Host.EndLoad();
        return scene;
    }

    // The menu's scoreboard, shown at the level select: its seven TextMeshes, each named after the level whose saved
    // score it shows. Its Start fills them on the next frame.
    public static TextMesh[] ScoreBoard()
    {
        // Built after a level, outside Build's load; its level-named children enter the current
        // scene's objects like any others.
        ScoreBoardScript board = Obj("ScoreBoard", null, Vector3.zero).AddComponent<ScoreBoardScript>();
        string[] levels = { "mine", "valley", "china", "harbour", "shark", "hill", "charge" };
        TextMesh[] t = new TextMesh[levels.Length];
        // Each TextMesh sits one unit below the previous one, in the order of levels.
        for (int i = 0; i < t.Length; i++) t[i] = Obj(levels[i], board.transform, new Vector3(0, -i, 0)).AddComponent<TextMesh>();
        // The assignments follow that order, so china's TextMesh goes to crossScore and valley's
        // to valScore.
        board.mineScore = t[0]; board.valScore = t[1]; board.crossScore = t[2]; board.harbScore = t[3];
        board.sharkScore = t[4]; board.hillScore = t[5]; board.chargeScore = t[6];
        return t;
    }

    // ---- helpers ----
    static GameObject Obj(string name, Transform parent, Vector3 localPos)
    {
        var g = new GameObject(name);
        // The parent is set first so the position set next is relative to it; without a parent it
        // is a world position.
        if (parent != null) g.transform.parent = parent;
        g.transform.localPosition = localPos;
        // Does nothing while scene is null, and a name already taken keeps its first object.
        if (scene != null && !scene.objects.ContainsKey(name)) scene.objects[name] = g;
        return g;
    }

    static Rigidbody Body(GameObject g, bool gravity)
    {
        Rigidbody rb = g.AddComponent<Rigidbody>();
        rb.useGravity = gravity;
        return rb;
    }

    static Collider Col(GameObject g, float radius, float centerY)
    {
        // A radius and a vertical centre are all the colliders built here use.
        Collider c = g.AddComponent<Collider>();
        c.radius = radius;
        c.center = new Vector3(0, centerY, 0);
        return c;
    }

    // A child chain like "root/waist/chest/neck/head/hat"; returns the last.
    static GameObject Path(GameObject root, string path, Vector3 offset)
    {
        Transform t = root.transform;
        string[] parts = path.Split('/');
        for (int i = 0; i < parts.Length; i++)
            t = Obj(parts[i], t, i == 0 ? offset : (i == parts.Length - 1 ? new Vector3(0, 0.2f, 0) : new Vector3(0, 0.3f, 0))).transform;
        return t.gameObject;
    }

    // Something that walks, sails or rides: body, sphere collider, animations, sound, hat path.
    static GameObject Walker(string name, Transform parent, float radius, float centerY)
    {
        GameObject g = Obj(name, parent, Vector3.zero);
        // Gravity is off for every walker.
        Body(g, false);
        Col(g, radius, centerY);
        g.AddComponent<Animation>();
        g.AddComponent<AudioSource>();
        Path(g, "root/waist/chest/neck/head/hat", Vector3.zero);
        return g;
    }

    static void CloneSpaces(GameObject leader, params string[] names)
    {
        Vector3[] at = { new Vector3(0, 0, -3), new Vector3(-2.5f, 0, -2), new Vector3(2.5f, 0, -2), new Vector3(-5, 0, -4) };
        // Exactly three names switch to the wider layout. Other counts take the first slots of the
        // four-slot layout, and more than four would run past the array.
        if (names.Length == 3) at = new[] { new Vector3(0, 0, -4), new Vector3(-4, 0, -3), new Vector3(4, 0, -3) };
        for (int i = 0; i < names.Length; i++) Obj(names[i], leader.transform, at[i]);
    }

    static void Receiver(OfficerDamageReceiver r, GameObject points, GameObject dead)
    {
        r.pointsCombo = points;
        // A null dead gives no remains.
        r.deadReplacement = dead != null ? dead.GetComponent<Rigidbody>() : null;
    }

    static GameObject Effect(string name, Transform parent, string text)
    {
        GameObject g = Obj(name, parent, Vector3.zero);
        g.AddComponent<TextMesh>().text = text;
        return g;
    }

    // A falling remain that goes after a while.
    static GameObject Dead(string name, Transform parent, float radius, int seconds)
    {
        GameObject g = Obj(name, parent, Vector3.zero);
        Body(g, true);
        // Centring the collider at its radius puts its lowest point at the object's origin.
        Col(g, radius, radius);
        g.AddComponent<DeadShip>().destroyTime = seconds;
        return g;
    }

    static GameObject[] Men(GameObject boat)
    {
        var men = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // The men stand at the four corners: even indices at x -0.6 and odd at 0.6, the first
            // two 1 ahead and the others 1 behind, all 0.5 up.
            men[i] = Obj("boat_man" + (i + 1), boat.transform, new Vector3(i % 2 == 0 ? -0.6f : 0.6f, 0.5f, i < 2 ? 1 : -1));
            men[i].AddComponent<Animation>();
        }
        return men;
    }

    static GameObject Ship(string name, Transform parent, GameObject ball, GameObject points, GameObject dead)
    {
        GameObject s = Obj(name, parent, Vector3.zero);
        Body(s, false);
        // A large collider, radius 6 centred 6 up, so its bottom is at the origin. The muzzle is 4
        // up, and balls fly 3 seconds instead of the launcher's default 2.
        Col(s, 6, 6);
        s.AddComponent<AudioSource>();
        EnemyShipLauncher l = s.AddComponent<EnemyShipLauncher>();
        l.projectile = ball.GetComponent<Rigidbody>();
        l.muzzle = Obj("ship_muzzle", s.transform, new Vector3(0, 4, 0)).transform;
        l.flightTime = 3;
        ShipDamageReceiver r = s.AddComponent<ShipDamageReceiver>();
        r.pointsCombo = points;
        r.deadReplacement = dead.GetComponent<Rigidbody>();
        return s;
    }

    static GameObject SharkShipPrefab(string name, Transform parent, GameObject ball, GameObject points, GameObject dead, Transform[] route)
    {
        GameObject s = Ship(name, parent, ball, points, dead);
        // The same as Ship, plus the shark layer, a looping route and a boat spawn point 8 behind.
        s.layer = LayerMask.NameToLayer("sharkShipLayer");
        SharkShip ss = s.AddComponent<SharkShip>();
        ss.waypoint = route;
        ss.loop = true;
        ss.boatSpawnPoint = Obj("boatSpawnPoint", s.transform, new Vector3(0, 0, -8)).transform;
        return s;
    }

    // A start point NAME and its waypoints NAME1..NAME4 at x*f and the given z.
    static void Route(Transform parent, string name, float x, float z0, float f1, float z1, float f2, float z2, float f3, float z3, float f4, float z4)
    {
        Obj(name, parent, new Vector3(x, 0, z0));
        // For "waypoint1" this makes waypoint11 to waypoint14.
        Obj(name + "1", parent, new Vector3(x * f1, 0, z1));
        Obj(name + "2", parent, new Vector3(x * f2, 0, z2));
        Obj(name + "3", parent, new Vector3(x * f3, 0, z3));
        Obj(name + "4", parent, new Vector3(x * f4, 0, z4));
    }

    static GameObject Tween(GameObject panel, Vector3 hidden)
    {
        TweenPosition t = panel.AddComponent<TweenPosition>();
        t.from = hidden;
        t.to = Vector3.zero;
        // Parked at from, so the panel begins hidden until it tweens to the origin.
        panel.transform.localPosition = hidden;
        return panel;
    }

    static void Button(string name, Transform parent, string message)
    {
        // message is what ButtonPress sends as its argument on a click.
        Obj(name, parent, Vector3.zero).AddComponent<ButtonPress>().message = message;
    }
}
