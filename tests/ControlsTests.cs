/*
 * Checks the player's controls on the mine level: aiming by mouse axes, d-pad and dynamic-stick
 * touches, the aim limits and invert-Y, the cannon push animation with its wheel sound, pause and
 * the in-game buttons, the control type kept across starts, and the restart, exit and last-shot
 * flows. The helpers build the inputs: At makes a Began touch or, given a drag, a Moved one. Mouse
 * holds the axes for a time and then clears them, and KillPlayer kills the player and returns the
 * dead cannon. Aim reads the result as signed degrees.
 */
using UnityEngine;
using Xunit;

public class ControlsTests : GameTest
{
    // The player's aim (PivotPoint) as whole degrees: pitch (up is negative), yaw.
    static (int, int) Aim()
    {
        Vector3 a = GameObject.Find("mainPlayer").transform.Find("PivotPoint").eulerAngles;
        // DeltaAngle from 0 turns an Euler angle of 330 into -30 before rounding.
        return (Mathf.RoundToInt(Mathf.DeltaAngle(0, a.x)), Mathf.RoundToInt(Mathf.DeltaAngle(0, a.y)));
    }

    static Touch At(float x, float y, float dx = 0, float dy = 0)
    {
        // A touch with no drag is a new press (Began); any drag makes it a Moved touch.
        return new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = dx == 0 && dy == 0 ? TouchPhase.Began : TouchPhase.Moved };
    }

    // Holds Mouse X/Y for the given time, then lets go.
    static void Mouse(float x, float y, float seconds, float dt = 0.02f)
    {
        Input.SetAxis("Mouse X", x);
        Input.SetAxis("Mouse Y", y);
        Host.Run(seconds, dt);
        // Clearing the axes keeps later steps from turning the aim on.
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Mouse Y", 0);
    }

    static GameObject KillPlayer()
    {
        // 5000 is more than the 3000 health the combat tests start from, so one message kills.
        GameObject.Find("mainPlayer").SendMessage("ApplyDamage", 5000f);
        Host.Run(0.5f);
        return GameObject.Find("new_dead_cannon(Clone)");
    }

    [Theory]
    [InlineData("mouse", 1)]
    [InlineData("dpad", -1)]
    [InlineData("stick", 1)]
    public void AimInputTurnsPivotThenCannonAndMounting(string control, int dir)
    {
        GameScene s = StartLevel("mine");
        Host.Run(0.5f);
        // One click moves the control type from Dynamic Stick to D-Pad.
        if (control == "dpad") Click("ControlsButton");
        Input.SetAxis("Mouse X", control == "mouse" ? 0.24f * dir : 0);
        Input.SetAxis("Mouse Y", control == "mouse" ? 0.5f * dir : 0);
        for (int i = 0; i < 25; i++)
        {
            // The d-pad is pressed with two touches, one on each axis: (170, 110) and (110, 170)
            // for one direction, (50, 110) and (110, 50) for the other.
            if (control == "dpad") Input.SetTouches(dir > 0 ? At(170, 110) : At(50, 110), dir > 0 ? At(110, 170) : At(110, 50));
            // The stick is a 10-pixel drag each frame on the left side of the screen.
            if (control == "stick") Input.SetTouches(At(200, 300, 10 * dir, 10 * dir));
            Host.Step(0.02f);
        }
        Input.SetTouches();
        // 3 s without input lets the cannon body and its mounting follow the pivot.
        Mouse(0, 0, 3);
        // Aiming up stops at pitch -30 and down at 20; yaw reaches 30 either way.
        Assert.Equal((dir > 0 ? -30 : 20, 30 * dir), Aim());
        Assert.Equal(30 * dir, Mathf.DeltaAngle(0, s.Player.transform.eulerAngles.y), 0);
        // The mounting tilts to -50 only when the aim is raised; aiming down leaves it at 0.
        Assert.Equal(dir > 0 ? -50 : 0, Mathf.DeltaAngle(0, s.Player.transform.Find("mounting").localEulerAngles.x), 0);
    }

    [Fact]
    public void MouseAimStopsAtLimitsAndInvertYFlipsTheVerticalTurn()
    {
        GameScene s = StartLevel("mine");
        // 1.5 s of full input reaches both limits: pitch -30 and yaw 90.
        Mouse(1, 1, 1.5f);
        Assert.Equal((-30, 90), Aim());
        Click("InvertYButton");
        // With invert-Y on, positive Mouse Y turns down to the lower limit of 20 while Mouse X -1
        // swings yaw to -90.
        Mouse(-1, 1, 4);
        Assert.Equal("ON", s.Label("invertYLabel"));
        Assert.Equal((20, -90), Aim());
        Click("InvertYButton");
        // With invert-Y off again, Mouse Y 1 brings the pitch back to -30; yaw stays at -90.
        Mouse(0, 1, 1);
        Assert.Equal("OFF", s.Label("invertYLabel"));
        Assert.Equal((-30, -90), Aim());
    }

    [Fact]
    public void CircleStickIgnoresSmallDragsAndTheFireSideOfTheScreen()
    {
        StartLevel("mine");
        for (int i = 0; i < 25; i++)
        {
            // A drag of (1, -1) is too small for the stick, and the drag at x = 800 is on the fire
            // side, so the aim stays at (0, 0).
            Input.SetTouches(At(200, 300, 1, -1), At(800, 300, 10, 10));
            Host.Step(0.02f);
        }
        Assert.Equal((0, 0), Aim());
    }

    [Theory]
    [InlineData(1f, -6f)]
    [InlineData(-0.2f, 2f)]
    public void CannonPushPlaysWithWheelSoundWhileTurningAndStopsWhenStill(float mouseX, float pushSpeed)
    {
        GameScene s = StartLevel("mine");
        Animation anim = s.Player.GetComponent<Animation>();
        AudioSource sound = s.Player.GetComponent<AudioSource>();
        // Runs in 0.05 s steps; turning right gives push speed -6 and a slow left turn speed 2.
        Mouse(mouseX, 0, 0.75f, 0.05f);
        Assert.Equal("cannonpush", anim.playing);
        Assert.Equal(pushSpeed, anim["cannonpush"].speed);
        Assert.True(sound.isPlaying);
        // 5 s without input stops the animation's speed at 0 and silences the wheel sound.
        Host.Run(5, 0.05f);
        Assert.Equal(0, anim["cannonpush"].speed);
        Assert.False(sound.isPlaying);
    }

    [Theory]
    [InlineData("Escape")]
    [InlineData("M")]
    [InlineData("UseMenuButton")]
    public void PauseStopsEnemiesAndHidesHudUntilContinue(string how)
    {
        GameScene s = StartLevel("mine");
        Host.Run(3);
        Transform enemy = GameObject.Find("new_mobile_officer(Clone)").transform;
        // All three ways must open the same pause menu.
        if (how == "UseMenuButton") Click(how); else PressKey(how == "M" ? KeyCode.M : KeyCode.Escape);
        // One step lets the pause take effect before the enemy's position is recorded.
        Host.Step(0.02f);
        Vector3 at = enemy.position;
        Host.Run(1);
        Assert.True(Global.gamePause);
        Assert.Equal("gamemenu", Global.currentScreen);
        Assert.False(s.Get("GameHUD").activeSelf);
        Assert.Equal(at, enemy.position);
        Click("ContWaveButton");
        Host.Run(1);
        Assert.False(Global.gamePause);
        Assert.Equal("ingame", Global.currentScreen);
        Assert.True(s.Get("GameHUD").activeSelf);
        Assert.NotEqual(at, enemy.position);
    }

    [Fact]
    public void SoundButtonTogglesListenerPauseAndItsLabel()
    {
        GameScene s = StartLevel("mine");
        Click("SoundButton");
        Assert.True(AudioListener.pause);
        Assert.Equal("OFF", s.Label("SoundMuteLabel"));
        Click("SoundButton");
        Assert.False(AudioListener.pause);
        Assert.Equal("ON", s.Label("SoundMuteLabel"));
    }

    [Fact]
    public void ControlsButtonCyclesCircleDpadThumbAndTheChoiceIsKept()
    {
        GameScene s = StartLevel("mine");
        string[] labels = { "Dynamic Stick", "D-Pad", "Joystick", "Dynamic Stick" };
        string[] shown = { "JoystickCircle", "d-pad", "LeftJoystick", "JoystickCircle" };
        for (int i = 0; i < 4; i++)
        {
            // Each click moves to the next type, and the fourth state wraps back to Dynamic Stick.
            if (i > 0) Click("ControlsButton");
            Assert.Equal(labels[i], s.Label("controlTypeLabel"));
            foreach (string o in new[] { "JoystickCircle", "d-pad", "LeftJoystick" })
                Assert.Equal(o == shown[i], s.Get(o).activeSelf);
        }
        // One more click chooses D-Pad; the fresh StartLevel must show it again, so the choice is
        // kept.
        Click("ControlsButton");
        s = StartLevel("mine");
        Assert.Equal("D-Pad", s.Label("controlTypeLabel"));
        Assert.True(s.Get("d-pad").activeSelf);
    }

    [Theory]
    [InlineData(0, "union")]
    [InlineData(1, "russian")]
    public void RestartBringsAFullHealthCannonThatAimsAndFiresWithItsModeAndDamage(int mode, string team)
    {
        PlayerPrefs.SetString("team", team);
        GameScene s = StartLevel("mine", mode);
        Host.Run(0.5f);
        GameObject first = s.Player;
        Assert.NotNull(KillPlayer());
        Assert.True(s.Get("RestartScreen").GetComponent<TweenPosition>().playedForward);
        // Dying leaves lifeamount at 4, and the restart below takes it to 3.
        Assert.Equal(4, PlayerPrefs.GetInt("lifeamount"));

        Click("RestartLevelButton");
        Host.Step(0.02f);
        GameObject player = GameObject.Find("mainPlayer");
        Assert.True(player != null && player != first);
        Assert.Equal(Global.player_total_health_default, Global.player_total_health_current);
        Assert.Null(GameObject.Find("new_dead_cannon(Clone)"));
        Assert.False(s.Get("RestartScreen").GetComponent<TweenPosition>().playedForward);
        Assert.Equal(3, PlayerPrefs.GetInt("lifeamount"));
        Assert.Equal(team, PlayerPrefs.GetString("team"));

        // 3 s of Mouse Y -1 brings the aim to the lower limit of 20 with yaw 0, and the camera
        // takes the pivot's rotation.
        Mouse(0, -1, 3);
        Assert.Equal((20, 0), Aim());
        Assert.Equal(player.transform.Find("PivotPoint").rotation, s.Get("Camera").transform.rotation);
        GameObject enemy = Object.Instantiate(s.Get("new_mobile_officer"), new Vector3(0, 0, 12), Quaternion.identity);
        // The officer 12 ahead has its seeker disabled, so it stays in the line of fire.
        enemy.GetComponent<SeekerLoopingOfficer>().enabled = false;
        int ammo = Global.player_ammo_amount;
        PressButton("Fire1");
        Host.Run(1);
        // Mode 1 fires without using ammo and logs "using inf ammo"; mode 0 uses one ball.
        Assert.Equal(mode == 1 ? ammo : ammo - 1, Global.player_ammo_amount);
        Assert.True(enemy == null);
        Assert.Equal(mode == 1, Log.Contains("using inf ammo"));
        Touch(FireButtonCentre());
        // After the touch exactly one active cannonball must exist.
        Assert.Single(Host.Objects, g => g.name == "cannonball(Clone)" && g.activeInHierarchy);
    }

    [Fact]
    public void RestartWithNoLifeLeftGoesToLevelSelect()
    {
        GameScene s = StartLevel("mine");
        Host.Run(0.5f);
        KillPlayer();
        // KillPlayer and four more uses of a life leave none, so restart leads to level select
        // with no new player.
        for (int i = 0; i < 4; i++) s.Get("LifeTimer").GetComponent<LifeTimerNew>().UseLife();
        Click("RestartLevelButton");
        Host.Run(0.5f);
        Assert.Null(GameObject.Find("mainPlayer"));
        Assert.Equal("levelselect", Global.currentScreen);
        Assert.True(s.Get("BackButton").activeSelf);
    }

    [Theory]
    [InlineData("InGameYes")]
    [InlineData("ExitLevelButton")]
    public void ExitLevelSavesProgressAndGoesToLevelSelect(string button)
    {
        GameScene s = StartLevel("mine");
        Host.Run(0.5f);
        Global.isInGame = true;
        Global.player_cannon_coins = 123;
        Global.player_ammo_amount = 77;
        Click(button);
        Assert.False(Global.isInGame);
        Assert.Equal("levelselect", Global.currentScreen);
        Assert.True(PlayerPrefs.HasKey("contmine"));
        // Progress keys carry the level name as suffix, such as contmine, while ammo and coins are
        // saved under plain keys.
        Assert.Equal(Global.officer_current_health, PlayerPrefs.GetFloat("officer_current_healthmine"));
        Assert.Equal(77, PlayerPrefs.GetInt("ammoamount"));
        Assert.Equal(123, PlayerPrefs.GetInt("cannonCoins"));
        // Only ExitLevelButton shows the back button afterwards.
        Assert.Equal(button == "ExitLevelButton", s.Get("BackButton").activeSelf);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void LastShotInCampaignSurrendersAndBlowsUpTheCannon(int mode)
    {
        GameScene s = StartLevel("mine", mode);
        Host.Run(0.5f);
        // With one ball left, mode 0 fires its last shot and the cannon is surrendered and blown
        // up; mode 1 keeps its one ball and nothing happens.
        Global.player_ammo_amount = 1;
        PressButton("Fire1");
        Host.Run(0.5f);
        Assert.Equal(mode == 0 ? 0 : 1, Global.player_ammo_amount);
        // In mode 0 the loose camera takes over from the destroyed player, and the "0 Ammo"
        // message appears.
        Assert.Equal(mode == 0, s.Get("CameraLoose").GetComponent<Camera>().enabled);
        Assert.Equal(mode == 0, GameObject.Find("mainPlayer") == null);
        Assert.Equal(mode == 0, GameObject.Find("new_dead_cannon(Clone)") != null);
        Assert.Equal(mode == 0, s.MessageShown && s.Label("ingamemessageLabel") == "0 Ammo");
    }
}
