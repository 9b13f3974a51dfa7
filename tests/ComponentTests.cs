/*
 * Checks single components on hand-built objects instead of a loaded level, plus the console entry
 * point driven by a scripted input stream. Each test creates GameObjects, adds one component, sets
 * its public fields, advances Host time and asserts on transforms, counts, labels or PlayerPrefs.
 * Prefab builds inactive templates for components to clone, and Count then sees only the active
 * clones; TouchTarget lets the touch test see which collider a touch reached.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Counts OnMouseDown calls so a test can tell whether a touch reached this object's collider.
/// </summary>
public class TouchTarget : MonoBehaviour
{
    public int downs;
    public void OnMouseDown() { downs++; }
}

public class ComponentTests : GameTest
{
    /// <summary>
    /// The root for templates, made on first use; xUnit builds a new test class instance per test,
    /// so each test gets its own.
    /// </summary>
    GameObject prefabs;

    // An object kept as a prefab: under an inactive root, so it never wakes or updates.
    GameObject Prefab(string name)
    {
        if (prefabs == null)
        {
            prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
        }
        GameObject g = new GameObject(name);
        g.transform.parent = prefabs.transform;
        return g;
    }

    static int Count(string name) { return Host.Objects.Count(g => g.name == name && g.activeInHierarchy); }

    [Fact]
    public void ScoreBoardShowsEachLevelsSavedScore()
    {
        // the example's menu scoreboard, after the level is left through the pause menu's exit
        PlayerPrefs.SetInt("minecurrentscore", 120);
        PlayerPrefs.SetInt("harbourcurrentscore", 45);
        PlayerPrefs.SetInt("chargecurrentscore", 7);
        // The console script pauses, confirms the exit and then asks to wait 5; "> wait 5" must
        // never appear in the log, so the program ends after leaving the level before reading that
        // command.
        Console.SetIn(new StringReader("wait 1\nclick UseMenuButton\nclick InGameYes\nwait 5\n"));

        Assert.Equal(0, Program.Main(new[] { "mine" }));
        // Levels without a saved score show 0, and the seven levels appear in this fixed order.
        Assert.EndsWith("\nlevel select, saved scores: mine 120 | valley 0 | china 0 | harbour 45 | shark 0 | hill 0 | charge 7", Log.TrimEnd());
        Assert.DoesNotContain("> wait 5", Log);
    }

    [Theory]
    [InlineData(option.PerSecond, 0.02f, "fps: 50")]
    [InlineData(option.PerFrame, 0.04f, "fps: 25")]
    public void PhoneFpsShowsTheFrameRate(option mode, float frameTime, string shown)
    {
        new GameObject("fps").AddComponent<PhoneFPS>().PerSecond = mode;
        // 1.5 s of frames: 75 steps at 0.02 or 38 at 0.04.
        for (int i = 0; i < 1.5f / frameTime; i++) Host.Step(frameTime);

        Assert.Equal(shown, GUI.lastLabel);
    }

    /// <summary>
    /// Builds a gun whose barrel child carries the Animation and serves as spawn point; the bullet
    /// template has gravity off and stays under the inactive prefab root.
    /// </summary>
    GattlingCannon Gatling()
    {
        GameObject bullet = Prefab("bullet");
        bullet.AddComponent<Rigidbody>().useGravity = false;
        GameObject gun = new GameObject("gatling");
        GameObject barrel = new GameObject("barrel");
        barrel.transform.parent = gun.transform;
        barrel.AddComponent<Animation>();
        GattlingCannon g = gun.AddComponent<GattlingCannon>();
        g.bullet = bullet;
        g.gatSound = Prefab("gat_sound");
        g.bulletSpawnPos = barrel.transform;
        g.gattlingBarrel = barrel;
        return g;
    }

    [Fact]
    public void GatlingFiresEachTenthSecondWhileFireIsHeldAndSpinsItsBarrel()
    {
        GattlingCannon g = Gatling();
        AnimationState spin = g.gattlingBarrel.GetComponent<Animation>()["GatFire"];
        Host.Run(0.5f);
        Assert.Equal(0, Count("bullet(Clone)"));

        Input.SetButton("Fire1", true);
        Host.Run(1);
        // One second of held fire at one shot per tenth of a second allows 9 or 10 bullets.
        Assert.InRange(Count("bullet(Clone)"), 9, 10);
        float held = spin.speed;
        Assert.True(held > 2);

        Input.SetButton("Fire1", false);
        Host.Run(1);
        // Letting go stops new bullets and the barrel spin falls below half its held speed.
        Assert.InRange(Count("bullet(Clone)"), 9, 10);
        Assert.True(spin.speed < held / 2);
    }

    [Theory]
    [InlineData("Mouse X", 1, -20, 25, 1)]
    [InlineData("Mouse X", -1, -20, -25, -1)]
    [InlineData("Mouse Y", -1, 20, 0, 0)]
    [InlineData("Mouse Y", 1, -20, 0, 0)]
    public void GatlingBarrelTurnsWithinItsLimitsThenTheGunTurns(string axis, float value, float pitch, float yaw, int gunTurn)
    {
        GattlingCannon g = Gatling();
        Input.SetAxis(axis, value);
        Host.Run(4);

        Vector3 barrel = g.gattlingBarrel.transform.localEulerAngles;
        // DeltaAngle maps Euler angles to -180..180, so 335 reads as -25.
        Assert.InRange(Mathf.DeltaAngle(0, barrel.x), pitch - 0.5f, pitch + 0.5f);
        Assert.InRange(Mathf.DeltaAngle(0, barrel.y), yaw - 0.5f, yaw + 0.5f);
        float turned = Mathf.DeltaAngle(0, g.transform.eulerAngles.y);
        // Rounding first makes a yaw drift under half a degree count as no turn.
        Assert.Equal(gunTurn, System.Math.Sign(System.Math.Round(turned)));
    }

    [Fact]
    public void PulseGrowsAndShrinksUntilStopped()
    {
        PulseAnim pulse = new GameObject("button").AddComponent<PulseAnim>();
        pulse.Pulse();
        Host.Run(0.45f);
        Vector3 growing = pulse.transform.localScale;
        // Growing scales x and y together and leaves z at 1.
        Assert.True(growing.x > 1 && growing.y == growing.x && growing.z == 1);
        Host.Run(0.45f);
        float full = pulse.transform.localScale.x;
        Assert.True(full > growing.x);
        Host.Run(0.6f);
        // By 1.5 s the pulse is shrinking again yet still above 1.
        Assert.InRange(pulse.transform.localScale.x, 1.001f, full - 0.05f);

        pulse.StopPulse();
        // After StopPulse the scale returns exactly to one within 0.6 s.
        Host.Run(0.6f);
        Assert.Equal(Vector3.one, pulse.transform.localScale);
    }

    [Fact]
    public void LightFlashTogglesTheLightAfterItsTimer()
    {
        GameObject flash = new GameObject("flash");
        Light light = flash.AddComponent<Light>();
        // With a 0.5 s timer the light is still on at 0.4 s and off by 0.6 s.
        flash.AddComponent<quickLightFlash>().timer = 0.5f;
        Host.Run(0.4f);
        Assert.True(light.enabled);
        Host.Run(0.2f);
        Assert.False(light.enabled);
    }

    [Fact]
    public void DeadShipGoesAfterItsDestroyTime()
    {
        Host.BeginLoad();
        GameObject wreck = new GameObject("wreck");
        // With destroyTime 2 the wreck is still there at 1.9 s and gone by 2.1 s.
        wreck.AddComponent<DeadShip>().destroyTime = 2;
        Host.EndLoad();
        Host.Run(1.9f);
        Assert.False(wreck == null);
        Host.Run(0.2f);
        Assert.True(wreck == null);
    }

    [Theory]
    [InlineData(-1, true)]
    [InlineData(3, false)]
    public void FloaterLiftsABodyUnderTheWater(float height, bool lifted)
    {
        GameObject hull = new GameObject("hull");
        hull.transform.position = new Vector3(0, height, 0);
        Rigidbody body = hull.AddComponent<Rigidbody>();
        Floater floater = hull.AddComponent<Floater>();
        floater.floatHeight = 2;
        floater.bounceDamp = 0.05f;
        Host.Run(0.2f);
        // Only upward velocity is checked: a hull below floatHeight rises, one above it must not.
        Assert.Equal(lifted, body.velocity.y > 0);
    }

    [Fact]
    public void PlayAttackAnimGallopsFast()
    {
        Animation anim = new GameObject("horse").AddComponent<Animation>();
        anim.gameObject.AddComponent<PlayAttackAnim>();
        Host.Step(0.02f);
        Assert.True(anim.IsPlaying("gallop_attack"));
        // A single step is enough for gallop_attack to play at speed 6.
        Assert.Equal(6, anim["gallop_attack"].speed);
    }

    [Theory]
    [InlineData(512, 384, TouchPhase.Began, 1)]
    [InlineData(10, 10, TouchPhase.Began, 0)]
    [InlineData(512, 384, TouchPhase.Moved, 0)]
    public void TouchSendsOnMouseDownToTheObjectItHits(float x, float y, TouchPhase phase, int downs)
    {
        GameObject cam = new GameObject("Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<OnTouchDown>();
        GameObject sign = new GameObject("sign");
        sign.transform.position = new Vector3(0, 0, 10);
        sign.AddComponent<Collider>().radius = 1;
        TouchTarget touched = sign.AddComponent<TouchTarget>();

        Input.SetTouches(new Touch { position = new Vector2(x, y), phase = phase });
        Host.Step(0.02f);
        // The touch is cleared and one more step runs, so the count shows a single OnMouseDown,
        // not one per frame.
        Input.SetTouches();
        Host.Step(0.02f);
        Assert.Equal(downs, touched.downs);
    }

    [Fact]
    public void MeshBreaksIntoItsReplacementWhenItsHitPointsRunOut()
    {
        GameObject crate = new GameObject("crate");
        crate.AddComponent<Rigidbody>().useGravity = false;
        crate.AddComponent<ObjectMeshDamageReceiver>().deadReplacement = Prefab("broken_crate");

        // 60 damage leaves the crate whole; a second 60 breaks it into one replacement clone.
        crate.SendMessage("ApplyDamage", 60f);
        Host.Step(0.02f);
        Assert.False(crate == null);
        Assert.Equal(0, Count("broken_crate(Clone)"));

        crate.SendMessage("ApplyDamage", 60f);
        Host.Step(0.02f);
        Assert.True(crate == null);
        Assert.Equal(1, Count("broken_crate(Clone)"));
    }
}
