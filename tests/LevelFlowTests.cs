/*
 * Plays whole levels of the mine map: each test starts a level, advances Host time, kills enemies
 * or clicks buttons, then checks on-screen labels, PlayerPrefs and Global. Campaign tests follow
 * wave messages, kill targets, rewards, lives, saved progress and victory; skirmish tests follow
 * group counts and spawn intervals. KillAll and PlayWave step Host after sending damage so effects
 * that show a frame later are visible. Progress carried from one level to the next inside a test
 * goes through PlayerPrefs, which GameTest empties before each test.
 */
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class LevelFlowTests : GameTest
{
    // example/settings.json as the settings server sends it, with one key set to a value.
    static string Settings(string key, string value, [CallerFilePath] string here = "")
    {
        string json = File.ReadAllText(Path.Combine(Path.GetDirectoryName(here), "..", "example", "settings.json"));
        // The pattern runs from the quoted key to the next comma or line break, so "totalWaves":
        // 12, becomes "totalWaves": 1, for value "1"; value is pasted in as JSON text, so a string
        // value must bring its own quotes.
        return Regex.Replace(json, "\"" + key + "\": [^,\\n]*", "\"" + key + "\": " + value);
    }

    // Kills every enemy in the field at once through its damage receiver; the kill count shows a frame later.
    static void KillAll()
    {
        // Any active object with either kind of damage receiver is treated as an enemy, and 1e6
        // damage is far above the healths these tests see, such as 150 for an officer.
        foreach (GameObject g in Host.Objects)
            if (g.activeInHierarchy && (g.GetComponent<DamageReceiver>() != null || g.GetComponent<OfficerDamageReceiver>() != null))
                g.SendMessage("ApplyDamage", 1e6f);
        Host.Step(0.02f);
        Host.Step(0.02f);
    }

    // Runs the game, clearing the field each second, until the wave is complete.
    static void PlayWave(GameScene s)
    {
        // The 120-round cap, each round 1 s of play plus two frames, ends the loop for a wave that
        // never completes; the caller's following assert then fails. EndsWith matches the two-line
        // message "WAVE n\nCOMPLETE".
        for (int i = 0; i < 120 && !s.Label("ingamemessageLabel").EndsWith("COMPLETE"); i++) { Host.Run(1); KillAll(); }
    }

    /// <summary>
    /// Only active objects with exactly this name count, so clone names must carry the "(Clone)"
    /// suffix.
    /// </summary>
    static int Count(string name) { return Host.Objects.Count(g => g.name == name && g.activeInHierarchy); }

    /// <summary>
    /// With no saved team the game is expected to save "union" and give officers the stetson; a
    /// saved "british" is kept and gives the chap_french hat.
    /// </summary>
    [Theory]
    [InlineData(null, "union", "hat_stetson")]
    [InlineData("british", "british", "hat_chap_french")]
    public void StartingALevelSpawnsThePlayerAndTheFirstSquadsAgainstTheOtherTeam(string team, string savedTeam, string officerHat)
    {
        if (team != null) PlayerPrefs.SetString("team", team);
        GameScene s = StartLevel("mine");
        Host.Run(0.2f);
        Assert.Equal(savedTeam, PlayerPrefs.GetString("team"));
        // Assert.Same requires the hat's material to be the spawn point's officer material object
        // itself, not an equal copy.
        Assert.Same(s.spawnPoint.officerMat, s.Get(officerHat).GetComponent<Renderer>().material);
        Assert.Equal("mainPlayer", s.Player.name);
        Assert.Equal(4, PlayerPrefs.GetInt("lifeamount"));
        Assert.Equal("SCORE: 0", s.Label("GameScoreLabel"));
        Assert.Equal("0", s.Label("GameCoinsLabel"));
        Assert.Equal(" Enemies Killed: 0/10", s.Label("WavesLeftLabel"));
        Assert.Equal(2, Count("new_mobile_officer(Clone)") + Count("new_mobile_flag_officer(Clone)"));
        // Three more seconds of play bring up the wave message; campaign wave 1 asks for 4 groups.
        Host.Run(3);
        Assert.True(s.MessageShown);
        Assert.Equal("WAVE 1 INCOMING DEFEAT 4 GROUPS", s.Label("ingamemessageLabel"));
    }

    [Fact]
    public void CampaignWaveSpawnsGroupsOnWaveTimesAndEndsInTheUpgradeScreenThenTheNextWaveIsHarder()
    {
        GameScene s = StartLevel("mine");
        // The kill target rises from 10 at the start as groups spawn on the wave times; one spawn
        // falls between 13.9 s and 14.1 s, raising it from 16 to 21.
        Host.Run(13.9f);
        Assert.EndsWith("/16", s.Label("WavesLeftLabel"));
        Host.Run(0.2f);
        Assert.EndsWith("/21", s.Label("WavesLeftLabel"));
        Host.Run(10);
        Assert.Equal(1, Count("cavalry_lead_with_rider(Clone)"));
        KillAll();
        Assert.Equal(" Enemies Killed: 30/30", s.Label("WavesLeftLabel"));
        Host.Run(10.5f);
        Assert.Equal(1, Count("friendly_troops(Clone)"));
        KillAll();
        Assert.Equal("WAVE 1\nCOMPLETE", s.Label("ingamemessageLabel"));
        // Finishing a wave saves progress under keys suffixed with the level name: the wave count
        // and the officer health used when the level is continued.
        Assert.Equal(1, PlayerPrefs.GetInt("contmine"));
        Assert.Equal(150f, PlayerPrefs.GetFloat("officer_current_healthmine"));

        // The reward is 25 coins per wave reached, 25 here and 12 × 25 at wave 12, and it arrives
        // only after the pause of about 3 s, so the expected total is taken before running on.
        int coins = Global.player_cannon_coins + 25;
        Host.Run(3.1f);
        Assert.Equal(coins, Global.player_cannon_coins);
        Assert.Equal(1, PlayerPrefs.GetInt("minewavecount"));
        Assert.Equal(0, PlayerPrefs.GetInt("10minewavescomplete"));
        Assert.Equal("upgradescreen", Global.currentScreen);
        Assert.Equal(coins.ToString(), s.Label("CoinsGainLabel"));
        Assert.Equal("35", s.Label("XpGainLabel"));
        Assert.Contains("Heyzap: interstitial shown", Log);
        Assert.Contains("Account: coins " + coins + ", xp 35, level 0", Log);
        Assert.DoesNotContain("Account: diamonds", Log);

        // The click spends a life, 4 becoming 3, and raises unit stats by 5%: officer health 150
        // to 157.5, soldier health and cannon damage 100 to 105.
        Click("NextWaveButton");
        Host.Step(0.02f);
        Assert.Equal(3, PlayerPrefs.GetInt("lifeamount"));
        Assert.Equal("WAVE 2 INCOMING\n DEFEAT 5 GROUPS", s.Label("ingamemessageLabel"));
        Assert.Equal(157.5f, Global.officer_current_health);
        Assert.Equal(105f, Global.soldier_current_health);
        Assert.Equal(105f, Global.cannon_current_damage);
    }

    [Fact]
    public void EveryThirdWaveGivesADiamondTheTenthUnlocksAndNoAdWithRemoveAds()
    {
        // A saved wave count of 11 makes the level resume at wave 12, a multiple of 3 that pays a
        // diamond and past 10 so the ten-waves flag is set; removeads 1 is expected to suppress
        // the interstitial.
        PlayerPrefs.SetInt("contmine", 11);
        foreach (string unit in new[] { "officer", "soldier", "cannon", "cavalry" })
            PlayerPrefs.SetFloat(unit + "_current_healthmine", 100);
        PlayerPrefs.SetInt("removeads", 1);
        GameScene s = StartLevel("mine");
        Host.Step(0.02f);
        Assert.Equal("WAVE 12 INCOMING\n DEFEAT 10 GROUPS", s.Label("ingamemessageLabel"));
        PlayWave(s);
        Assert.Equal("WAVE 12\nCOMPLETE", s.Label("ingamemessageLabel"));
        int coins = Global.player_cannon_coins + 12 * 25;
        Host.Run(3.1f);
        Assert.Equal(coins, Global.player_cannon_coins);
        Assert.Equal(1, Global.player_diamonds);
        Assert.Contains("Account: diamonds 1", Log);
        Assert.Equal(12, PlayerPrefs.GetInt("minewavecount"));
        Assert.Equal(1, PlayerPrefs.GetInt("10minewavescomplete"));
        Assert.DoesNotContain("interstitial", Log);
    }

    [Fact]
    public void PastTheConfiguredWavesGroupsComeOnTheLastWaveTime()
    {
        PlayerPrefs.SetInt("contmine", 25);
        GameScene s = StartLevel("mine");
        // Wave 26 is expected to use the last wave time, so setting that entry to 3 s should
        // change the kill target between 1.5 s and 4.7 s.
        s.spawnPoint.waveTimes[s.spawnPoint.waveTimes.Length - 1] = 3;
        Host.Run(1.5f);
        string groups = s.Label("WavesLeftLabel");
        Host.Run(3.2f);
        Assert.NotEqual(groups, s.Label("WavesLeftLabel"));
    }

    [Fact]
    public void KillsAddXpAndCrossingFiftyRaisesTheLevelAtThePause()
    {
        // At 49 XP one kill reaches 50; the level is expected to rise only when M opens the game
        // menu, not at the kill itself.
        Global.currentXP = 49;
        GameScene s = StartLevel("mine");
        Host.Run(1);
        GameObject man = Host.Objects.First(g => g.activeInHierarchy && g.GetComponent<DamageReceiver>() != null);
        man.SendMessage("ApplyDamage", 1e6f);
        Host.Step(0.02f);
        Assert.Equal(50, Global.currentXP);
        Assert.Equal(0, Global.currentLevel);
        PressKey(KeyCode.M);
        Assert.Equal(1, Global.currentLevel);
        Assert.Equal("gamemenu", Global.currentScreen);
        Assert.Contains("Account: coins 0, xp 50, level 1", Log);
    }

    [Fact]
    public void WithNoLivesLeftNextWaveExitsToLevelSelectAndALifeComesBackAfterTheInterval()
    {
        GameScene s = StartLevel("mine");
        Host.Step(0.02f);
        // Four clicks spend the four starting lives; a fifth click with none left goes to level
        // select and leaves the count at 0.
        for (int lives = 4; lives > 0; lives--)
        {
            Click("NextWaveButton");
            Host.Step(0.02f);
        }
        Assert.Equal(0, PlayerPrefs.GetInt("lifeamount"));
        Click("NextWaveButton");
        Host.Step(0.02f);
        Assert.Equal("levelselect", Global.currentScreen);
        Assert.True(s.Get("BackButton").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("lifeamount"));

        // The test waits on the wall clock with Thread.Sleep rather than Host.Run, leaving 50 ms
        // over the shortened 0.3 s interval; at least one life must come back.
        GameObject.Find("LifeTimer").GetComponent<LifeTimerNew>().lifeInterval = 0.3f;
        Thread.Sleep(350);
        Host.Step(0.02f);
        Assert.True(PlayerPrefs.GetInt("lifeamount") >= 1);
    }

    [Fact]
    public void ASavedLevelContinuesAtItsWaveWithTheSavedEnemiesAndScore()
    {
        // After wave 1 and its pause the score is saved, so the second StartLevel in the same test
        // resumes at wave 2 with that score, officer health at its saved 150 and 3 lives.
        GameScene s = StartLevel("mine");
        PlayWave(s);
        Host.Run(3.1f);
        int score = PlayerPrefs.GetInt("minecurrentscore");
        Assert.True(score > 0);

        s = StartLevel("mine");
        Host.Run(0.2f);
        Assert.Equal("WAVE 2 INCOMING\n DEFEAT 5 GROUPS", s.Label("ingamemessageLabel"));
        Assert.Equal("SCORE: " + score, s.Label("GameScoreLabel"));
        Assert.Equal(150f, Global.officer_current_health);
        Assert.Equal(3, PlayerPrefs.GetInt("lifeamount"));
    }

    [Fact]
    public void BeatingTheLastWaveWinsTheLevel()
    {
        // OnAwake gives defaults, SetVars loads a complete settings document with only totalWaves
        // changed to 1, and SetLevels recomputes the current stats, so the first wave is also the
        // last.
        Global.OnAwake();
        Global.SetVars(Settings("totalWaves", "1"));
        Global.SetLevels();
        GameScene s = StartLevel("mine");
        PlayWave(s);
        // Right after the wave the saved count is 1; one frame later the victory is expected to
        // pay 1000 coins, set the unlock flags and reset the saved count to 0.
        Assert.Equal(1, PlayerPrefs.GetInt("contmine"));
        int coins = Global.player_cannon_coins + 1000;
        Host.Step(0.02f);
        Assert.Equal("victory!\nYou beat all waves", s.Label("ingamemessageLabel"));
        Assert.Equal(coins, Global.player_cannon_coins);
        Assert.Equal(1, PlayerPrefs.GetInt("dipdone"));
        Assert.Equal(1, PlayerPrefs.GetInt("chinalock"));
        Assert.Equal(0, PlayerPrefs.GetInt("contmine"));
    }

    [Fact]
    public void SkirmishAsksForTenGroupsAndItsDefeatCountsTheWavesSurvived()
    {
        // Mode 1 is skirmish: wave 1 asks for 10 groups, and killing the player shows how many
        // waves were survived.
        GameScene s = StartLevel("mine", 1);
        Host.Run(3.1f);
        Assert.Equal("WAVE 1 INCOMING DEFEAT 10 GROUPS", s.Label("ingamemessageLabel"));
        s.Player.SendMessage("ApplyDamage", 1e6f);
        Host.Step(0.02f);
        Assert.Equal("you survived 1 waves", s.Label("ingamemessageLabel"));
    }

    /// <summary>
    /// Each row gives the group count set before wave 1 and the count and spawn interval expected
    /// for wave 2, e.g. 6 groups become 9 with interval 7, while 10 groups become 12 and keep
    /// interval 1.
    /// </summary>
    [Theory]
    [InlineData(6, 9, 7)]
    [InlineData(10, 12, 1)]
    [InlineData(15, 20, 5)]
    [InlineData(21, 25, 3)]
    public void SkirmishGroupsAndSpawnIntervalGrowAfterEachWave(int groups, int nextGroups, int nextInterval)
    {
        GameScene s = StartLevel("mine", 1);
        s.spawnPoint.skirmishGroupNumber = groups;
        s.spawnPoint.skirmishFreqNumber = 1;   // short waves; the 10-group rule keeps this interval
        PlayWave(s);
        Assert.Equal("WAVE 1\nCOMPLETE", s.Label("ingamemessageLabel"));
        Host.Run(3.1f);
        Click("NextWaveButton");
        Host.Step(0.02f);
        Assert.Equal("WAVE 2 INCOMING\n DEFEAT " + nextGroups + " GROUPS", s.Label("ingamemessageLabel"));
        Assert.Equal(nextInterval, s.spawnPoint.skirmishFreqNumber);
    }
}
