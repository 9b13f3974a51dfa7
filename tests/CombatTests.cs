/*
 * Drives the mine level through the headless host and checks combat: the player's firing and its
 * rate-of-fire and pause gates, the cannonball's arc and blast radius, multi-kill combo rewards
 * kept in PlayerPrefs, musket, cannon and cavalry damage to the player, defeat and restart
 * screens, enemy hit points and friendly troops. Each test starts a level through the GameTest
 * helpers and advances simulated time with Host.Run or Host.Step. It places or messages objects
 * directly to build an exact case, then reads Global fields, PlayerPrefs and HUD labels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
    /// <summary>
    /// Only objects active in the hierarchy count, so inactive templates are left out; clones are
    /// matched by the "(Clone)" suffix Instantiate gives them.
    /// </summary>
    static GameObject[] All(string name) { return Host.Objects.Where(g => g.name == name && g.activeInHierarchy).ToArray(); }

    // The mine level with its groups coming each second after the first (at about 4 s).
    static GameScene StartWithGroups(int groups)
    {
        GameScene s = StartLevel("mine");
        // With the first wave time at 1, the run length grows by one second per wanted group; for
        // groups = 3 the level runs 6.5 s.
        s.spawnPoint.waveTimes[0] = 1;
        Host.Run(3.5f + groups);
        return s;
    }

    [Fact]
    public void Fire1AndTheFireButtonFireOneBallAPressWithinTheRateOfFireAndFire1NotWhilePaused()
    {
        StartLevel("mine");
        Host.Run(0.1f);
        // The first press fires at once, taking ammo from 5000 to 4999 with one ball in flight.
        PressButton("Fire1");
        Assert.Equal(4999, Global.player_ammo_amount);
        Assert.Single(All("cannonball(Clone)"));

        // A second press right after the first falls inside the rate of fire, and holding the
        // button for 1.5 s is no new press, so ammo stays at 4999.
        PressButton("Fire1");
        Input.SetButton("Fire1", true);
        Host.Run(1.5f);
        Input.SetButton("Fire1", false);
        Host.Step(0.02f);
        Assert.Equal(4999, Global.player_ammo_amount);

        // While the pause menu is open Fire1 is ignored; ContWaveButton resumes.
        Click("UseMenuButton");
        PressButton("Fire1");
        Assert.Equal(4999, Global.player_ammo_amount);
        Click("ContWaveButton");

        // Two touches in one frame fire once (4998); after waiting the current rate of fire, one
        // more touch fires (4997).
        Touch(FireButtonCentre());
        Touch(FireButtonCentre());
        Assert.Equal(4998, Global.player_ammo_amount);
        Host.Run(Global.player_ROF_current);
        Touch(FireButtonCentre());
        Assert.Equal(4997, Global.player_ammo_amount);
    }

    [Fact]
    public void AShotFliesAnArcAndItsExplosionKillsTheSoldiersInItsRadiusOnly()
    {
        GameScene s = StartLevel("mine");
        Host.Run(1.5f);
        PressButton("Fire1");
        Rigidbody ball = GameObject.Find("cannonball(Clone)").GetComponent<Rigidbody>();
        float top = 0;
        // Steps until the ball is falling and below 1.5, at most 500 steps (10 s), keeping the
        // highest point reached.
        for (int i = 0; i < 500 && (ball.velocity.y > 0 || ball.position.y > 1.5f); i++)
        {
            Host.Step(0.02f);
            top = Mathf.Max(top, ball.position.y);
        }
        Vector3 p = ball.position, v = ball.velocity;
        // Extends the last position along the velocity down to y = 0.3: with p.y = 1.3 and v.y =
        // -20 the factor is 0.05 s, so impact = p + v * 0.05.
        Vector3 impact = p + v * ((p.y - 0.3f) / -v.y);
        impact.y = 0;
        GameObject[] soldiers = All("new_mobile_infantary(Clone)");
        // Soldiers after the fifth are moved 300 units aside so only the five placed below can be
        // in the blast.
        foreach (GameObject g in soldiers.Skip(5))
            g.transform.position += new Vector3(300, 0, 0);
        // Four soldiers sit 7.5 from the impact at 0, 90, 180 and 270 degrees and the fifth at 14,
        // so the asserts show the blast radius lies between 7.5 and 14.
        for (int i = 0; i < 4; i++)
            soldiers[i].transform.position = impact + Quaternion.Euler(0, 90 * i, 0) * new Vector3(7.5f, 0, 0);
        soldiers[4].transform.position = impact + new Vector3(14, 0, 0);
        Host.Run(1.1f);

        // The shot must rise above 8 and land beyond z = 50, and the explosion must appear within
        // 1 of the predicted impact.
        Assert.True(top > 8);
        Assert.True(impact.z > 50);
        Assert.True(ball == null);
        Assert.True(Vector3.Distance(GameObject.Find("cannon_explosion(Clone)").transform.position, impact) < 1);
        Assert.All(soldiers.Take(4), g => Assert.True(g == null));
        Assert.All(soldiers.Skip(4), g => Assert.False(g == null));
        Assert.Equal(4, All("dead_infantry(Clone)").Length);
        Assert.StartsWith(" Enemies Killed: 4/", s.Label("WavesLeftLabel"));
        // 404 is four kills plus the 400 quad-kill bonus, the same bonus as the quad row of the
        // combo theory.
        Assert.Equal("SCORE: 404", s.Label("GameScoreLabel"));
        Assert.Equal(4, Global.currentXP);
    }

    [Theory]
    [InlineData(2, 0, 200, 1, "double_kill", "firstdouble", "fiftydoublescount", 50, "fiftydoubles")]
    [InlineData(3, 0, 300, 2, "triple_kill", "firsttriple", "fortytriplesscount", 40, "fortytriples")]
    [InlineData(4, 0, 400, 4, "quad_kill", "firstquad", "25quadscount", 25, "25quads")]
    [InlineData(5, 0, 500, 5, "epic_kill", "firstepic", "10epicscount", 10, "10epics")]
    [InlineData(9, 0, 1000, 10, "legendary_kill", "firstlegend", "5legendscount", 5, "5legends")]
    [InlineData(2, 1, 200, 3, "double_kill", "firstdouble", "fiftydoublescount", 50, "fiftydoubles")]
    [InlineData(3, 1, 300, 6, "triple_kill", "firsttriple", "fortytriplesscount", 40, "fortytriples")]
    [InlineData(4, 1, 400, 12, "quad_kill", "firstquad", "25quadscount", 25, "25quads")]
    [InlineData(8, 1, 500, 15, "epic_kill", "firstepic", "10epicscount", 10, "10epics")]
    [InlineData(12, 1, 1000, 30, "legendary_kill", "firstlegend", "5legendscount", 5, "5legends")]
    public void KillsInOneFrameGiveTheirComboScoreCoinsAndAchievements(int kills, int tripleGains, int bonus, int coins,
        string combo, string first, string counter, int goal, string goalFlag)
    {
        PlayerPrefs.SetInt("triplegains", tripleGains);
        // The counter starts one below its goal, so this single combo must reach the goal and set
        // the goal flag.
        PlayerPrefs.SetInt(counter, goal - 1);
        GameScene s = StartLevel("mine");
        // More than eight kills need more soldiers than the start gives, so the level runs 4.2 s,
        // past the first group at about 4 s.
        Host.Run(kills > 8 ? 4.2f : 0.1f);
        int coinsBefore = Global.player_cannon_coins;
        Vector3 at = new Vector3(40, 0, -20);
        GameObject[] soldiers = All("new_mobile_infantary(Clone)");
        for (int i = 0; i < kills; i++)
            soldiers[i].transform.position = at + new Vector3(i % 3 - 1, 0, i / 3 - 1) * 1.5f;
        // The ball is spawned 3 above the group and sent straight down, so it lands on them
        // without aiming the gun; SetDamage supplies the player's current explosion damage because
        // the ball does not pass through the gun.
        Rigidbody ball = UnityEngine.Object.Instantiate(s.spawnPoint.player.GetComponent<PlayerGun>().projectile, at + Vector3.up * 3, Quaternion.identity);
        ball.GetComponent<CannonBall>().SetDamage(Global.player_explosion_damage_current);
        ball.velocity = Vector3.down * 10;
        Host.Run(1.1f);

        Assert.Equal(kills, soldiers.Count(g => g == null));
        Assert.Equal("SCORE: " + (kills + bonus), s.Label("GameScoreLabel"));
        Assert.Equal((coinsBefore + coins).ToString(), s.Label("GameCoinsLabel"));
        Assert.NotNull(GameObject.Find(combo + "(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt(first));
        Assert.Equal(goal, PlayerPrefs.GetInt(counter));
        Assert.Equal(1, PlayerPrefs.GetInt(goalFlag));
    }

    [Fact]
    public void AMusketHitTakesItsDamageTimesTheDefenceAtMostOncePerRateOfFire()
    {
        StartLevel("mine");
        Host.Run(0.5f);
        GameObject soldier = GameObject.Find("new_mobile_infantary(Clone)");
        // Two Fire messages in one frame cost one hit of 5 from 3000, as later shots within the
        // musket's rate of fire are ignored.
        soldier.SendMessage("Fire");
        soldier.SendMessage("Fire");
        Assert.Equal(2995, Global.player_total_health_current, 2);

        Host.Run(1.1f);
        // After 1.1 s the next shot may hit again; raising the defence level and recomputing the
        // levels with SetLevels makes that hit take 4 instead of 5.
        Global.player_defence_reduction_level = 4;
        Global.SetLevels();
        soldier.SendMessage("Fire");
        Assert.Equal(2991, Global.player_total_health_current, 2);
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 0)]
    public void AnOfficerAtTheEndOfHisRouteFiresUnlessHisRouteLoops(bool loop, int state)
    {
        GameScene s = StartLevel("mine");
        GameObject[] route = new GameObject[6];
        // Six waypoints 3 apart along x at z = 40, so the whole route is 15 units, which speed 10
        // covers well within the 8 s run.
        for (int i = 0; i < 6; i++) route[i] = new GameObject("patrol" + i) { transform = { position = new Vector3(3 * i, 0, 40) } };
        SeekerLoopingOfficer officer = Object.Instantiate(s.Get("new_mobile_officer"), route[0].transform.position, Quaternion.identity).GetComponent<SeekerLoopingOfficer>();
        officer.loop = loop;
        officer.SetWaypoint(route);
        officer.SetSpeed(10);
        Host.Run(8);
        Assert.Equal(state, officer.GetState());
    }

    [Fact]
    public void TheEnemyCannonsBallLandsBesideThePlayerAndHurtsHimAndTheHealthBarFollows()
    {
        GameScene s = StartLevel("mine");
        // 4.2 s lets the enemy cannon appear before it is told to fire at the player.
        Host.Run(4.2f);
        float health = Global.player_total_health_current;
        GameObject.Find("new_enemy_cannon(Clone)").SendMessage("Fire", s.Player.transform);
        GameObject explosion = null;
        // Waits at most 200 steps (4 s) for the first explosion; the step after it lets its damage
        // be applied.
        for (int i = 0; i < 200 && explosion == null; i++)
        {
            Host.Step(0.02f);
            explosion = GameObject.Find("enemy_explosion(Clone)");
        }
        Host.Step(0.02f);

        Assert.True(Vector3.Distance(explosion.transform.position, s.Player.transform.position) < 3);
        // Each enemy explosion present takes 100 health, so the expected health counts them rather
        // than assuming one.
        float hurt = health - 100 * All("enemy_explosion(Clone)").Length;
        Assert.True(hurt < health);
        Assert.Equal(hurt, Global.player_total_health_current, 2);
        Host.Run(3);
        // After 3 s the health bar has dropped below 0.99 and not below the new health fraction;
        // one explosion from 3000 gives 2900 / 3000, about 0.967.
        Assert.InRange(s.Get("HealthProgressBar").GetComponent<UISlider>().value, hurt / 3000, 0.99f);
    }

    [Fact]
    public void CavalryReachingThePlayerTramplesHimForTheCavalryDamage()
    {
        StartWithGroups(3);
        float health = Global.player_total_health_current;
        // The cavalry is put 4.5 in front of the player so that a single step brings the contact
        // that costs 50 health and logs the hit.
        GameObject.Find("cavalry_lead_with_rider(Clone)").transform.position = new Vector3(0, 0, 4.5f);
        Host.Step(0.02f);

        Assert.Equal(health - 50, Global.player_total_health_current, 2);
        Assert.Contains("CavHit: cavalry_lead_with_rider(Clone)", Log);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void HealthReachingZeroLeavesTheDeadCannonAndTheDefeatAndOnlyWithALifeLeftTheRestartScreen(bool lifeLeft)
    {
        GameScene s = StartLevel("mine");
        Host.Run(0.5f);
        LifeTimerNew lives = GameObject.Find("LifeTimer").GetComponent<LifeTimerNew>();
        // Without a life left, lives are used up until lifeamount reaches 0, at most ten times.
        for (int i = 0; i < 10 && !lifeLeft && PlayerPrefs.GetInt("lifeamount") > 0; i++)
            lives.UseLife();
        // Health 5 and one musket hit of 5 bring the player to exactly zero.
        Global.player_total_health_current = 5;
        GameObject.Find("new_mobile_infantary(Clone)").SendMessage("Fire");
        Host.Run(0.1f);

        Assert.True(s.Player == null);
        Assert.NotNull(GameObject.Find("new_dead_cannon(Clone)"));
        Assert.Equal("DEFEAT. You reached 0 waves", s.Label("ingamemessageLabel"));
        // The restart screen slides in only with a life left; otherwise the back button shows
        // instead.
        Assert.Equal(lifeLeft, s.Get("RestartScreen").GetComponent<TweenPosition>().playedForward);
        Assert.Equal(!lifeLeft, s.Get("BackButton").activeSelf);
    }

    [Fact]
    public void CannonCavalryAndOfficerDieOfTheirHitPointsAndScoreOnce()
    {
        GameScene s = StartWithGroups(3);
        float shot = Global.player_explosion_damage_current;
        GameObject officer = GameObject.Find("new_mobile_officer(Clone)");
        // One shot's damage is not enough for the officer, who is still present after a step.
        officer.SendMessage("ApplyDamage", shot);
        Host.Step(0.02f);
        Assert.False(officer == null);

        // Each of the three then takes two more shots and is gone after one step; the officer gets
        // three shots in all.
        foreach (GameObject g in new[] { GameObject.Find("new_enemy_cannon(Clone)"), GameObject.Find("cavalry_lead_with_rider(Clone)"), officer })
        {
            g.SendMessage("ApplyDamage", shot);
            g.SendMessage("ApplyDamage", shot);
            Host.Step(0.02f);
            Assert.True(g == null);
        }
        Host.Run(1);
        // SCORE: 3 shows that each kill scored once even though more damage messages reached it
        // than needed.
        Assert.Equal("SCORE: 3", s.Label("GameScoreLabel"));
    }

    [Fact]
    public void FriendlyTroopsOfTheFourthGroupShootASoldierInRangeEveryFiveSecondsButNotWhilePaused()
    {
        GameScene s = StartWithGroups(3);
        Assert.Null(GameObject.Find("friendly_troops(Clone)"));
        GameObject[] soldiers = All("new_mobile_infantary(Clone)");
        // All soldiers are moved 300 units aside so the troops have no target until one is placed
        // at (-8, 0, 20).
        foreach (GameObject g in soldiers)
            g.transform.position += new Vector3(300, 0, 0);
        GameObject troops = null;
        // The fourth group's troops appear within at most 100 steps (2 s) at friendlyPos1.
        for (int i = 0; i < 100 && troops == null; i++)
        {
            Host.Step(0.02f);
            troops = GameObject.Find("friendly_troops(Clone)");
        }
        Assert.Equal(s.Get("friendlyPos1").transform.position, troops.transform.position);
        GameObject target = soldiers[0];
        target.transform.position = new Vector3(-8, 0, 20);
        // After 4.8 s of play the target is still alive, and a paused second does not bring the
        // shot.
        Host.Run(4.8f);
        Assert.False(target == null);
        Click("UseMenuButton");
        Host.Run(1);
        Assert.False(target == null);

        Click("ContWaveButton");
        // 0.3 s after resuming the target dies: 4.8 + 0.3 = 5.1 s of unpaused time passes the five
        // seconds, while the paused time did not count.
        Host.Run(0.3f);
        Assert.True(target == null);
        Assert.StartsWith(" Enemies Killed: 1/", s.Label("WavesLeftLabel"));
    }
}
