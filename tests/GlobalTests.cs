/*
 * Checks the static Global settings: the starting stats OnAwake sets, the stat that SetLevels
 * gives each upgrade level, the values SetVars reads from a settings document, and what the social
 * reporting calls log. GameTest restores Global's start-up values before each test, so a test that
 * calls OnAwake first compares against known defaults before it changes one level. Settings loads
 * the example settings file next to the test sources, so SetVars is always fed a complete document
 * with only chosen keys edited.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using Xunit;

public class GlobalTests : GameTest
{
    /// <summary>
    /// CallerFilePath fills here with the path of this source file at compile time, so the example
    /// folder is found from the sources and not from the working directory; callers pass no
    /// argument.
    /// </summary>
    static JsonObject Settings([CallerFilePath] string here = "")
    {
        string file = Path.Combine(Path.GetDirectoryName(here), "..", "example", "settings.json");
        return JsonNode.Parse(File.ReadAllText(file)).AsObject();
    }

    [Fact]
    public void OnAwakeSetsTheStartingStats()
    {
        Global.OnAwake();

        Assert.Equal(3000, Global.player_total_health_current);
        Assert.Equal(3000, Global.player_total_health_default);
        Assert.Equal(100, Global.player_explosion_damage_current);
        Assert.Equal(10, Global.player_explosion_radius_current);
        Assert.Equal(1, Global.player_ROF_current);
        Assert.Equal(1, Global.player_defence_current);
        Assert.Equal(5000, Global.player_ammo_amount);
    }

    /// <summary>
    /// Each row sets one upgrade level and gives the stat expected for it, e.g. damage level 3
    /// expects 175 against a start of 100, and defence level 4 expects 0.8 against a start of 1.
    /// </summary>
    [Theory]
    [InlineData("damage", 0, 100)]
    [InlineData("damage", 3, 175)]
    [InlineData("radius", 4, 18)]
    [InlineData("rof", 2, 0.8f)]
    [InlineData("defence", 1, 0.95f)]
    [InlineData("defence", 4, 0.8f)]
    public void SetLevelsGivesEachUpgradeLevelItsStat(string upgrade, int level, float stat)
    {
        // OnAwake runs first so the three stats this row leaves alone hold the start values listed
        // in start.
        Global.OnAwake();
        switch (upgrade)
        {
            case "damage": Global.player_cannon_damage_level = level; break;
            case "radius": Global.player_explosion_radius_level = level; break;
            case "rof": Global.player_rof_level = level; break;
            case "defence": Global.player_defence_reduction_level = level; break;
        }
        Global.SetLevels();

        float[] current = { Global.player_explosion_damage_current, Global.player_explosion_radius_current, Global.player_ROF_current, Global.player_defence_current };
        float[] start = { 100, 10, 1, 1 };
        // changed is the position of the row's stat in current, e.g. "rof" gives 2, so only
        // current[2] must equal the row's stat and the other three must keep their start values.
        int changed = System.Array.IndexOf(new[] { "damage", "radius", "rof", "defence" }, upgrade);
        for (int i = 0; i < 4; i++)
            Assert.Equal(i == changed ? stat : start[i], current[i]);
    }

    [Fact]
    public void SetVarsTakesTheServerSettings()
    {
        JsonObject json = Settings();
        JsonObject info = json["GameInfo"].AsObject();
        // The edits go into the parsed document before it is serialized, so SetVars sees them as
        // if the server had sent them.
        info["totalWaves"] = 7;
        info["player_total_health_default"] = 4500;
        info["player_explosion_damage_inc_two"] = 160;
        info["player_defence_inc_one"] = 0.9;
        info["mine_soldier_starting_ROF"] = 2;

        Global.SetVars(json.ToJsonString());

        Assert.Equal(7, Global.totalWaves);
        Assert.Equal(4500, Global.player_total_health_default);
        Assert.Equal(160, Global.player_explosion_damage_inc_two);
        Assert.Equal(0.9f, Global.player_defence_inc_one);
        Assert.Equal(2, Global.mine_soldier_starting_ROF);
        // Raising the default health to 4500 is expected to leave the current health at the 3000
        // it started with.
        Assert.Equal(3000, Global.player_total_health_current);
    }

    [Fact]
    public void SetVarsWithoutAKeyThrows()
    {
        JsonObject json = Settings();
        // With one required key missing, SetVars is expected to throw KeyNotFoundException instead
        // of keeping the old value.
        json["GameInfo"].AsObject().Remove("mine_officer_starting_damage");

        Assert.Throws<KeyNotFoundException>(() => Global.SetVars(json.ToJsonString()));
    }

    [Fact]
    public void ReportsToTheSocialServiceLogItsRefusal()
    {
        // Both calls are expected only to log their refusal; Dispose would still fail the test if
        // either wrote to the error stream or logged "Error: ".
        Global.ReportScore(1200, "leaderboard");
        Global.ReportAchievement("firstdouble", 100);

        Assert.Contains("score submission failed", Log);
        Assert.Contains("Failed to report achievement", Log);
    }
}
