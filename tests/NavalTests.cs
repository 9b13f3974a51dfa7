/*
 * Tests the enemy ships and boats of the harbour and shark levels, plus one ship launcher built
 * from bare objects. StartNaval moves every wave time to 1000 s and zeroes the officer walk speed,
 * so only the first group comes and stays out of range, leaving naval enemies as the only source
 * of player damage. Each test then tunes Global speeds or damages, runs Host, and checks live
 * clone counts, positions and the player's health. Live finds active objects by their clone name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NavalTests : GameTest
{
    static GameObject[] Live(string name)
    {
        return Host.Objects.Where(g => g.name == name && g.activeInHierarchy).ToArray();
    }

    // One group comes (the next not for 1000 s) and its squads stay out of musket range: only the naval enemies hurt the player.
    static GameScene StartNaval(string level)
    {
        GameScene s = StartLevel(level);
        for (int i = 0; i < s.spawnPoint.waveTimes.Length; i++) s.spawnPoint.waveTimes[i] = 1000;
        Global.mine_officer_starting_walkspeed = 0;
        return s;
    }

    [Fact]
    public void HarbourShipSailsInAlongItsWaypointsAndItsBallHurtsThePlayer()
    {
        // At walk speed 30 the ship is expected to reach shipwaypoint14 within 12 s and hit the
        // player once, for 100 of the 3000 health.
        StartNaval("harbour");
        Global.harb_ship_starting_walkspeed = 30;
        Host.Run(12);

        GameObject ship = Live("enemy_ship(Clone)").Single();
        Assert.True(Vector3.Distance(ship.transform.position, GameObject.Find("shipwaypoint14").transform.position) < 1);
        Assert.Equal(3000 - 100, Global.player_total_health_current);
    }

    [Fact]
    public void HarbourShipLaunchesBoatsWhoseMenLandAndShootThePlayer()
    {
        StartNaval("harbour");
        // Ship damage is zeroed so any health lost comes from the landed men; at 20 s one boat is
        // out and health is untouched.
        Global.harb_ship_starting_damage = 0;
        Global.harb_ship_starting_walkspeed = 30;
        Global.harb_boat_starting_walkspeed = 10;
        Global.mine_soldier_starting_walkspeed = 10;
        Host.Run(20);
        Assert.Single(Live("enemy_boat(Clone)"));
        Assert.Equal(3000, Global.player_total_health_current);

        // the ship launches a boat every 8 s once it has come in
        Host.Run(5);
        Assert.Equal(2, Live("enemy_boat(Clone)").Length);
        Host.Run(4);
        Assert.Contains(Live("boat_guy(Clone)"), guy => guy.transform.position.magnitude < 15);
        // The men must have done some damage by 29 s but no more than 100 in all.
        Assert.InRange(Global.player_total_health_current, 2900, 2995);
    }

    [Fact]
    public void ABoatThatComesNearThePlayerStopsThereAndLandsItsMen()
    {
        GameScene s = StartNaval("harbour");
        Global.harb_boat_starting_walkspeed = 10;
        // "boatwaypoint" + n + "4" names boatwaypoint14, 24 and 34; moving each route's fourth
        // waypoint to the player's origin sends the boat straight in, where it is expected to stop
        // 14 to 15 units out and land one man.
        for (int n = 1; n <= 3; n++) GameObject.Find("boatwaypoint" + n + "4").transform.position = Vector3.zero;
        Host.Step(0.02f);
        s.spawnPoint.SpawnBoat();
        Host.Run(11);
        GameObject boat = Live("enemy_boat(Clone)").Single();
        Assert.InRange(boat.transform.position.magnitude, 14, 15);
        Assert.Single(Live("boat_guy(Clone)"));
    }

    [Fact]
    public void SharkShipLaunchesSharkBoatsThatLandTheirMen()
    {
        // At walk speed 40 a shark boat is expected within 22 s, with its 4 men landed between z 5
        // and z 20.
        StartNaval("shark");
        Global.shark_boat_starting_walkspeed = 40;
        Host.Run(22);
        Assert.Single(Live("shark_boat(Clone)"));
        GameObject[] men = Live("shark_boat_guy(Clone)");
        Assert.Equal(4, men.Length);
        Assert.All(men, m => Assert.InRange(m.transform.position.z, 5, 20));
    }

    [Fact]
    public void ASharkBoatGuyWhoLandsOutOfRangeShootsFromHisLandingSpot()
    {
        GameScene s = StartNaval("shark");
        Global.mine_soldier_starting_walkspeed = 10;
        // Each landing spot moves 8 units further out along z; the man spawned at z 40 is expected
        // to stop 15 to 23 units from the player and still do damage.
        for (int n = 1; n <= 3; n++) GameObject.Find("sharklanding" + n).transform.position += new Vector3(0, 0, 8);
        Host.Step(0.02f);
        s.spawnPoint.SpawnSharkBoatGuy(new Vector3(0, 0, 40));
        Host.Run(4);
        Assert.InRange(Live("shark_boat_guy(Clone)").Single().transform.position.magnitude, 15, 23);
        Assert.True(Global.player_total_health_current < 3000);
    }

    /// <summary>
    /// Each row sets the level, vessel, triple gains and expected coins: a ship pays 10 or 30 with
    /// triple gains, a harbour boat 4, a shark boat 12 with triple gains; every sinking scores 1.
    /// </summary>
    [Theory]
    [InlineData("harbour", "enemy_ship", false, 10, "dead_ship(Clone)")]
    [InlineData("harbour", "enemy_ship", true, 30, "dead_ship(Clone)")]
    [InlineData("harbour", "enemy_boat", false, 4, "dead_boat(Clone)")]
    [InlineData("shark", "shark_boat", true, 12, "dead_boat(Clone)")]
    public void SinkingAShipOrBoatScoresAndPays(string level, string vessel, bool tripleGains, int coins, string wreck)
    {
        PlayerPrefs.SetInt("triplegains", tripleGains ? 1 : 0);
        GameScene s = StartNaval(level);
        Host.Step(0.02f);
        if (vessel == "enemy_ship") s.spawnPoint.SpawnShip();
        else if (vessel == "enemy_boat") s.spawnPoint.SpawnBoat();
        else s.spawnPoint.SpawnSharkBoat(GameObject.Find("sharkShipSpawnPos").transform);
        GameObject target = Live(vessel + "(Clone)").Single();

        // An explosion of 5000 damage placed on the vessel sinks it within 1.1 s; target == null
        // uses Unity's overloaded equality, which reports a destroyed object as null.
        GameObject boom = Object.Instantiate(s.Get("cannon_explosion"), target.transform.position, Quaternion.identity);
        boom.GetComponent<Explosion>().SetDamage(5000);
        Host.Run(1.1f);

        Assert.True(target == null);
        Assert.Single(Live(wreck));
        Assert.Equal(coins.ToString(), s.Label("GameCoinsLabel"));
        Assert.Equal("SCORE: 1", s.Label("GameScoreLabel"));
    }

    [Fact]
    public void ShipCorrectsItsNextShotByTheLastMiss()
    {
        // The templates sit under an inactive Prefabs object, so they are not active in the
        // hierarchy and Live counts only the blast(Clone) objects made from them.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject explosion = new GameObject("blast");
        explosion.transform.parent = prefabs.transform;
        explosion.AddComponent<Explosion>().timeOut = 100;
        GameObject ball = new GameObject("ball");
        ball.transform.parent = prefabs.transform;
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>().radius = 0.3f;
        ball.AddComponent<AudioSource>();
        EnemyCannonBallShip shot = ball.AddComponent<EnemyCannonBallShip>();
        shot.explosion = explosion;
        shot.timeOut = 100;
        new GameObject("Terrain").AddComponent<Terrain>();
        GameObject ship = new GameObject("ship");
        // The ship sits at the origin 4 units up and the mast 80 units ahead at height 5; each 5 s
        // run gives a shot with a 3 s flight time room to land and leave a blast.
        ship.transform.position = new Vector3(0, 4, 0);
        EnemyShipLauncher gun = ship.AddComponent<EnemyShipLauncher>();
        gun.projectile = ball.GetComponent<Rigidbody>();
        gun.flightTime = 3;
        Transform mast = new GameObject("mast").transform;
        mast.position = new Vector3(0, 5, 80);

        gun.Fire(mast);
        Host.Run(5);
        gun.Fire(mast);
        Host.Run(5);

        // The second blast must lie nearer the mast than the first, showing the launcher aimed its
        // second shot using the first miss.
        float[] misses = Live("blast(Clone)").Select(b => Vector3.Distance(b.transform.position, mast.position)).ToArray();
        Assert.Equal(2, misses.Length);
        Assert.True(misses[1] < misses[0]);
    }
}
