/*
 * Keeps the game's shared state in static fields: player stats and their upgrade tables, currency
 * and consumable counts, shop prices, per-area enemy starting values with increase factors, and
 * store and ad flags. OnAwake fills the tables with built-in numbers on its first call only,
 * behind a private flag, and then calls SetLevels, which copies the entry chosen by each upgrade
 * level counter into the matching current stat. SetVars can later overwrite many of those values
 * from the "GameInfo" object of a JSON text, but it does not call SetLevels, so the switched
 * current stats follow only after SetLevels runs again. Small wrappers send achievement progress
 * and scores to Unity's Social API.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using MiniJSON;
using UnityEngine.Purchasing;


/// <summary>
/// Being static, the class has no instance, and its fields live as long as the app domain, so
/// values set while one scene runs are still there after SceneManager loads another. Static field
/// initializers run in textual order, which matters for bundlePrefix: it copies freeBundlePrefix,
/// declared just above it, and moving it above that field would leave it null. Most fields start at
/// zero here and get their working values from OnAwake or SetVars.
/// </summary>
public static class Global
{
    /// <summary>
    /// Experience total and level counter, both starting at 0. The xpLevels array further down
    /// holds 30 ascending thresholds, from 50 up to 38000, at indexes 0 to 29. No method in this
    /// class compares currentXP with them, and reading xpLevels with an index of 30 or more throws
    /// IndexOutOfRangeException, so any level used as an index into it has to stay within 0 to 29.
    /// </summary>
    public static int currentXP = 0;
    public static int currentLevel = 0;

    /// <summary>
    /// Shot counter starting at 0; no method in this class reads or changes it.
    /// </summary>
    public static int ballsFired = 0;

    //default player variables;
    public static float player_total_health_default = 0.0f;
    /// <summary>
    /// Level-0 player stats. OnAwake writes each of these, and SetVars overwrites the health,
    /// explosion damage, explosion radius and defence defaults from JSON, while player_ROF_default
    /// is set by OnAwake alone. SetLevels copies one of them into the matching _current field
    /// whenever that stat's level counter is 0.
    /// </summary>
    public static float player_explosion_damage_default = 0.0f;
    public static float player_explosion_radius_default = 0.0f;
    public static float player_ROF_default = 0.0f;
    public static float player_defence_default = 0.0f;

    //current player variables;
    public static float player_total_health_current = 0.0f;
    /// <summary>
    /// Stats in effect during play. SetLevels sets damage, radius, ROF and defence from the level
    /// counters, while player_total_health_current is written directly instead: by OnAwake, by
    /// SetVars and by StartGame, which resets it to player_total_health_default. Because SetVars
    /// does not call SetLevels, the four switched values keep their earlier contents after new JSON
    /// arrives until SetLevels runs again.
    /// </summary>
    public static float player_explosion_damage_current = 0.0f;
    public static float player_explosion_radius_current = 0.0f;
    public static float player_ROF_current = 0.0f;
    public static float player_defence_current = 0.0f;

    //player increased stats
    public static float player_total_health_inc_one = 0.0f;
    /// <summary>
    /// Upgrade tables: inc_one to inc_four hold the value a stat takes at upgrade levels 1 to 4,
    /// with the matching _default field serving as level 0. SetLevels has no switch on
    /// player_health_level, so nothing in this class turns these four health values into
    /// player_total_health_current; they are only stored, by OnAwake and SetVars.
    /// </summary>
    public static float player_total_health_inc_two = 0.0f;
    public static float player_total_health_inc_three = 0.0f;
    public static float player_total_health_inc_four = 0.0f;

    /// <summary>
    /// Explosion damage per level, chosen by player_cannon_damage_level. A level of 3 makes
    /// SetLevels store player_explosion_damage_inc_three in player_explosion_damage_current; the
    /// counter's name and the table's name differ, so a new damage level must be wired through that
    /// counter.
    /// </summary>
    public static float player_explosion_damage_inc_one = 0.0f;
    public static float player_explosion_damage_inc_two = 0.0f;
    public static float player_explosion_damage_inc_three = 0.0f;
    public static float player_explosion_damage_inc_four = 0.0f;

    /// <summary>
    /// Explosion radius per level, chosen by player_explosion_radius_level; level 0 reads
    /// player_explosion_radius_default and levels 1 to 4 read these four in order.
    /// </summary>
    public static float player_explosion_radius_inc_one = 0.0f;
    public static float player_explosion_radius_inc_two = 0.0f;
    public static float player_explosion_radius_inc_three = 0.0f;
    public static float player_explosion_radius_inc_four = 0.0f;

    /// <summary>
    /// ROF per level, chosen by player_rof_level. SetVars reads no ROF key from JSON, so this table
    /// and its default hold OnAwake's numbers for as long as the process runs, whatever the JSON
    /// contains.
    /// </summary>
    public static float player_ROF_inc_one = 0.0f;
    public static float player_ROF_inc_two = 0.0f;
    public static float player_ROF_inc_three = 0.0f;
    public static float player_ROF_inc_four = 0.0f;

    /// <summary>
    /// Defence per level. The entry is picked by player_defence_reduction_level, so anything that
    /// raises defence upgrades has to change that counter and then call SetLevels.
    /// </summary>
    public static float player_defence_inc_one = 0.0f;
    public static float player_defence_inc_two = 0.0f;
    public static float player_defence_inc_three = 0.0f;
    public static float player_defence_inc_four = 0.0f;

    //player level counters   
    public static int player_health_level = 0;

    /// <summary>
    /// Upgrade level counters. SetLevels reads four of them, player_defence_reduction_level,
    /// player_cannon_damage_level, player_rof_level and player_explosion_radius_level, and only
    /// values 0 to 4 match a case; any other value, such as 5 or -1, matches none, so the current
    /// stat keeps what it held before. OnAwake resets these four to 0 on its first call.
    /// </summary>
    public static int player_defence_reduction_level = 0;

    public static int player_cannon_damage_level = 0;

    public static int player_rof_level = 0;

    public static int player_explosion_radius_level = 0;

    /// <summary>
    /// The gatling counters, like player_health_level above, are not read by SetLevels or any other
    /// method here; they start at 0 and OnAwake leaves them alone.
    /// </summary>
    public static int player_gatling_defence_reduction_level = 0;

    public static int player_gatling_cannon_damage_level = 0;

    public static int player_gatling_rof_level = 0;

    public static int player_gatling_heat_level = 0;

    //player respawn vars
    public static int player_health_pack_amount = 0;
    /// <summary>
    /// Amount a health pack restores. OnAwake sets 250 on its first call and SetVars replaces it
    /// from the player_health_pack_gain key; the pack count just above is reset to 0 by OnAwake.
    /// </summary>
    public static float player_health_pack_gain = 0.0f;

    /// <summary>
    /// Ammo count for the main weapon; OnAwake restarts it at 5000 on its first call, and no other
    /// method here writes it.
    /// </summary>
    public static int player_ammo_amount = 0;

    /// <summary>
    /// Gatling ammo count; nothing in this class assigns it beyond its 0 start.
    /// </summary>
    public static int player_gatling_ammo_amount = 0;

    /// <summary>
    /// Mortar count, reset to 0 by OnAwake on its first call.
    /// </summary>
    public static int player_mortar_amount = 0;

    /// <summary>
    /// Stored as an int rather than a bool; OnAwake resets it to 0 on its first call.
    /// </summary>
    public static int player_zoom_unlock = 0;

    /// <summary>
    /// Second copies of the ammo, gatling ammo, health pack and mortar counts; they start at 0 and
    /// no method in this class writes or compares them.
    /// </summary>
    public static int player_prev_ammo_amount = 0;
    public static int player_prev_gatling_ammo_amount = 0;
    public static int player_prev_health_pack_amount = 0;
    public static int player_prev_mortar_amount = 0;

    /// <summary>
    /// Currency balances. OnAwake does not reset them, so its first call keeps whatever they
    /// already held, 0 on a fresh start.
    /// </summary>
    public static int player_cannon_coins = 0;

    public static int player_diamonds = 0;

    //pickup costs
    //-------COIN COSTS--------
    public static int defence_level_cost_one = 0;
    /// <summary>
    /// Coin prices, four per upgrade line, one for each step named one to four. OnAwake gives
    /// defence, cannon, rof and exprad the same ladder, so the four steps of any one of these lines
    /// add up to 200 + 400 + 750 + 1250 = 2600 coins. SetVars reads no price, so these stay as
    /// OnAwake left them.
    /// </summary>
    public static int defence_level_cost_two = 0;
    public static int defence_level_cost_three = 0;
    public static int defence_level_cost_four = 0;

    public static int cannon_level_cost_one = 0;
    public static int cannon_level_cost_two = 0;
    public static int cannon_level_cost_three = 0;
    public static int cannon_level_cost_four = 0;

    public static int rof_level_cost_one = 0;
    public static int rof_level_cost_two = 0;
    public static int rof_level_cost_three = 0;
    public static int rof_level_cost_four = 0;

    public static int exprad_level_cost_one = 0;
    public static int exprad_level_cost_two = 0;
    public static int exprad_level_cost_three = 0;
    public static int exprad_level_cost_four = 0;

    /// <summary>
    /// Price of ammo; OnAwake sets 75.
    /// </summary>
    public static int ammo_cost = 0;

    /// <summary>
    /// Gatling coin prices use the same four-step layout, but neither OnAwake nor SetVars assigns
    /// them, so within this class they remain at their declared 0.
    /// </summary>
    public static int gatling_defence_level_cost_one = 0;
    public static int gatling_defence_level_cost_two = 0;
    public static int gatling_defence_level_cost_three = 0;
    public static int gatling_defence_level_cost_four = 0;

    public static int gatling_cannon_level_cost_one = 0;
    public static int gatling_cannon_level_cost_two = 0;
    public static int gatling_cannon_level_cost_three = 0;
    public static int gatling_cannon_level_cost_four = 0;

    public static int gatling_rof_level_cost_one = 0;
    public static int gatling_rof_level_cost_two = 0;
    public static int gatling_rof_level_cost_three = 0;
    public static int gatling_rof_level_cost_four = 0;

    public static int gatling_heat_level_cost_one = 0;
    public static int gatling_heat_level_cost_two = 0;
    public static int gatling_heat_level_cost_three = 0;
    public static int gatling_heat_level_cost_four = 0;

    //------DIAMOND COSTS--------
    public static int defence_level_diamond_cost_one = 0;
    /// <summary>
    /// Diamond prices mirror the coin price layout, four steps per line, but neither OnAwake nor
    /// SetVars assigns any of them, so within this class they remain 0.
    /// </summary>
    public static int defence_level_diamond_cost_two = 0;
    public static int defence_level_diamond_cost_three = 0;
    public static int defence_level_diamond_cost_four = 0;

    public static int cannon_level_diamond_cost_one = 0;
    public static int cannon_level_diamond_cost_two = 0;
    public static int cannon_level_diamond_cost_three = 0;
    public static int cannon_level_diamond_cost_four = 0;

    public static int rof_level_diamond_cost_one = 0;
    public static int rof_level_diamond_cost_two = 0;
    public static int rof_level_diamond_cost_three = 0;
    public static int rof_level_diamond_cost_four = 0;

    public static int exprad_level_diamond_cost_one = 0;
    public static int exprad_level_diamond_cost_two = 0;
    public static int exprad_level_diamond_cost_three = 0;
    public static int exprad_level_diamond_cost_four = 0;

    public static int gatling_defence_level_diamond_cost_one = 0;
    public static int gatling_defence_level_diamond_cost_two = 0;
    public static int gatling_defence_level_diamond_cost_three = 0;
    public static int gatling_defence_level_diamond_cost_four = 0;

    public static int gatling_cannon_level_diamond_cost_one = 0;
    public static int gatling_cannon_level_diamond_cost_two = 0;
    public static int gatling_cannon_level_diamond_cost_three = 0;
    public static int gatling_cannon_level_diamond_cost_four = 0;

    public static int gatling_rof_level_diamond_cost_one = 0;
    public static int gatling_rof_level_diamond_cost_two = 0;
    public static int gatling_rof_level_diamond_cost_three = 0;
    public static int gatling_rof_level_diamond_cost_four = 0;

    public static int gatling_heat_level_diamond_cost_one = 0;
    public static int gatling_heat_level_diamond_cost_two = 0;
    public static int gatling_heat_level_diamond_cost_three = 0;
    public static int gatling_heat_level_diamond_cost_four = 0;

    /// <summary>
    /// Single-item prices. OnAwake sets healthpack_cost to 25, mortar_cost to 50 and zoom_cost to
    /// 250; gatling_ammo_cost is not assigned here and stays 0.
    /// </summary>
    public static int gatling_ammo_cost = 0;
    public static int healthpack_cost = 0;
    public static int mortar_cost = 0;
    public static int zoom_cost = 0;

    //current enemy unit values
    public static float officer_current_health = 0.0f;
    /// <summary>
    /// Enemy stats per unit type, one group each for officer, soldier, cannon, ship, boat and
    /// cavalry. No method in this class writes them, so they hold 0 until set from outside the
    /// class; they have no link to the per-area starting and increase fields below.
    /// </summary>
    public static float officer_current_damage = 0.0f;
    public static float officer_current_walkspeed = 0.0f;
    public static float officer_current_ROF = 0.0f;

    /// <summary>
    /// The soldier group carries a runspeed beside walkspeed.
    /// </summary>
    public static float soldier_current_health = 0.0f;
    public static float soldier_current_damage = 0.0f;
    public static float soldier_current_walkspeed = 0.0f;
    public static float soldier_current_ROF = 0.0f;
    public static float soldier_current_runspeed = 0.0f;

    public static float cannon_current_health = 0.0f;
    public static float cannon_current_damage = 0.0f;
    public static float cannon_current_walkspeed = 0.0f;
    public static float cannon_current_ROF = 0.0f;

    /// <summary>
    /// The ship group adds droprate to the four shared stats.
    /// </summary>
    public static float ship_current_health = 0.0f;
    public static float ship_current_damage = 0.0f;
    public static float ship_current_walkspeed = 0.0f;
    public static float ship_current_ROF = 0.0f;
    public static float ship_current_droprate = 0.0f;

    /// <summary>
    /// The boat group has only health and walkspeed, no damage or ROF.
    /// </summary>
    public static float boat_current_health = 0.0f;
    public static float boat_current_walkspeed = 0.0f;

    /// <summary>
    /// Cavalry uses the same four stats as officers and cannons.
    /// </summary>
    public static float cavalry_current_health = 0.0f;
    public static float cavalry_current_damage = 0.0f;
    public static float cavalry_current_walkspeed = 0.0f;
    public static float cavalry_current_ROF = 0.0f;

    //mine enemy unit values
    public static float mine_officer_starting_health = 0.0f;
    /// <summary>
    /// Per-area enemy settings, starting with the mine area, kept as starting/increase pairs per
    /// stat. OnAwake and SetVars both write every field of the mine officer, soldier, cannon and
    /// cavalry groups. The class stores each pair but never combines a starting value with its
    /// increase.
    /// </summary>
    public static float mine_officer_starting_damage = 0.0f;
    public static float mine_officer_starting_walkspeed = 0.0f;
    public static float mine_officer_starting_ROF = 0.0f;
    public static float mine_officer_health_increase = 0.0f;
    public static float mine_officer_damage_increase = 0.0f;
    public static float mine_officer_walkspeed_increase = 0.0f;
    public static float mine_officer_ROF_increase = 0.0f;

    /// <summary>
    /// Soldier groups carry a fifth pair, runspeed, beside walkspeed, so they hold ten fields where
    /// officers hold eight.
    /// </summary>
    public static float mine_soldier_starting_health = 0.0f;
    public static float mine_soldier_starting_damage = 0.0f;
    public static float mine_soldier_starting_walkspeed = 0.0f;
    public static float mine_soldier_starting_ROF = 0.0f;
    public static float mine_soldier_starting_runspeed = 0.0f;
    public static float mine_soldier_health_increase = 0.0f;
    public static float mine_soldier_damage_increase = 0.0f;
    public static float mine_soldier_walkspeed_increase = 0.0f;
    public static float mine_soldier_ROF_increase = 0.0f;
    public static float mine_soldier_runspeed_increase = 0.0f;

    /// <summary>
    /// Cannon groups use the same four pairs as officers: health, damage, walkspeed and ROF.
    /// </summary>
    public static float mine_cannon_starting_health = 0.0f;
    public static float mine_cannon_starting_damage = 0.0f;
    public static float mine_cannon_starting_walkspeed = 0.0f;
    public static float mine_cannon_starting_ROF = 0.0f;
    public static float mine_cannon_health_increase = 0.0f;
    public static float mine_cannon_damage_increase = 0.0f;
    public static float mine_cannon_walkspeed_increase = 0.0f;
    public static float mine_cannon_ROF_increase = 0.0f;

    public static float mine_cavalry_starting_health = 0.0f;
    public static float mine_cavalry_starting_damage = 0.0f;
    public static float mine_cavalry_starting_walkspeed = 0.0f;
    public static float mine_cavalry_starting_ROF = 0.0f;
    public static float mine_cavalry_health_increase = 0.0f;
    public static float mine_cavalry_damage_increase = 0.0f;
    public static float mine_cavalry_walkspeed_increase = 0.0f;
    public static float mine_cavalry_ROF_increase = 0.0f;

    /// <summary>
    /// The mine ship group is declared only: neither OnAwake nor SetVars sets any mine_ship field,
    /// so each stays 0.
    /// </summary>
    public static float mine_ship_starting_health = 0.0f;
    public static float mine_ship_health_increase = 0.0f;
    public static float mine_ship_starting_damage = 0.0f;
    public static float mine_ship_damage_increase = 0.0f;
    public static float mine_ship_starting_walkspeed = 0.0f;
    public static float mine_ship_walkspeed_increase = 0.0f;
    public static float mine_ship_starting_ROF = 0.0f;
    public static float mine_ship_ROF_increase = 0.0f;
    public static float mine_ship_starting_droprate = 0.0f;
    public static float mine_ship_droprate_increase = 0.0f;

    //valley enemy unit values
    public static float valley_officer_starting_health = 0.0f;
    /// <summary>
    /// Valley groups repeat mine's layout: officer, soldier, cannon and cavalry, which OnAwake and
    /// SetVars fill, plus a ship group that neither of them sets.
    /// </summary>
    public static float valley_officer_starting_damage = 0.0f;
    public static float valley_officer_starting_walkspeed = 0.0f;
    public static float valley_officer_starting_ROF = 0.0f;
    public static float valley_officer_health_increase = 0.0f;
    public static float valley_officer_damage_increase = 0.0f;
    public static float valley_officer_walkspeed_increase = 0.0f;
    public static float valley_officer_ROF_increase = 0.0f;

    public static float valley_soldier_starting_health = 0.0f;
    public static float valley_soldier_starting_damage = 0.0f;
    public static float valley_soldier_starting_walkspeed = 0.0f;
    public static float valley_soldier_starting_ROF = 0.0f;
    public static float valley_soldier_starting_runspeed = 0.0f;
    public static float valley_soldier_health_increase = 0.0f;
    public static float valley_soldier_damage_increase = 0.0f;
    public static float valley_soldier_walkspeed_increase = 0.0f;
    public static float valley_soldier_ROF_increase = 0.0f;
    public static float valley_soldier_runspeed_increase = 0.0f;

    public static float valley_cannon_starting_health = 0.0f;
    public static float valley_cannon_starting_damage = 0.0f;
    public static float valley_cannon_starting_walkspeed = 0.0f;
    public static float valley_cannon_starting_ROF = 0.0f;
    public static float valley_cannon_health_increase = 0.0f;
    public static float valley_cannon_damage_increase = 0.0f;
    public static float valley_cannon_walkspeed_increase = 0.0f;
    public static float valley_cannon_ROF_increase = 0.0f;

    public static float valley_cavalry_starting_health = 0.0f;
    public static float valley_cavalry_starting_damage = 0.0f;
    public static float valley_cavalry_starting_walkspeed = 0.0f;
    public static float valley_cavalry_starting_ROF = 0.0f;
    public static float valley_cavalry_health_increase = 0.0f;
    public static float valley_cavalry_damage_increase = 0.0f;
    public static float valley_cavalry_walkspeed_increase = 0.0f;
    public static float valley_cavalry_ROF_increase = 0.0f;

    /// <summary>
    /// As with the mine ship, no method here assigns these valley ship fields.
    /// </summary>
    public static float valley_ship_starting_health = 0.0f;
    public static float valley_ship_health_increase = 0.0f;
    public static float valley_ship_starting_damage = 0.0f;
    public static float valley_ship_damage_increase = 0.0f;
    public static float valley_ship_starting_walkspeed = 0.0f;
    public static float valley_ship_walkspeed_increase = 0.0f;
    public static float valley_ship_starting_ROF = 0.0f;
    public static float valley_ship_ROF_increase = 0.0f;
    public static float valley_ship_starting_droprate = 0.0f;
    public static float valley_ship_droprate_increase = 0.0f;

    //cross enemy unit values
    public static float cross_officer_starting_health = 0.0f;
    /// <summary>
    /// Cross groups follow the same layout as mine and valley, with the same unassigned ship group
    /// below.
    /// </summary>
    public static float cross_officer_starting_damage = 0.0f;
    public static float cross_officer_starting_walkspeed = 0.0f;
    public static float cross_officer_starting_ROF = 0.0f;
    public static float cross_officer_health_increase = 0.0f;
    public static float cross_officer_damage_increase = 0.0f;
    public static float cross_officer_walkspeed_increase = 0.0f;
    public static float cross_officer_ROF_increase = 0.0f;

    public static float cross_soldier_starting_health = 0.0f;
    public static float cross_soldier_starting_damage = 0.0f;
    public static float cross_soldier_starting_walkspeed = 0.0f;
    public static float cross_soldier_starting_ROF = 0.0f;
    public static float cross_soldier_starting_runspeed = 0.0f;
    public static float cross_soldier_health_increase = 0.0f;
    public static float cross_soldier_damage_increase = 0.0f;
    public static float cross_soldier_walkspeed_increase = 0.0f;
    public static float cross_soldier_ROF_increase = 0.0f;
    public static float cross_soldier_runspeed_increase = 0.0f;

    public static float cross_cannon_starting_health = 0.0f;
    public static float cross_cannon_starting_damage = 0.0f;
    public static float cross_cannon_starting_walkspeed = 0.0f;
    public static float cross_cannon_starting_ROF = 0.0f;
    public static float cross_cannon_health_increase = 0.0f;
    public static float cross_cannon_damage_increase = 0.0f;
    public static float cross_cannon_walkspeed_increase = 0.0f;
    public static float cross_cannon_ROF_increase = 0.0f;

    public static float cross_cavalry_starting_health = 0.0f;
    public static float cross_cavalry_starting_damage = 0.0f;
    public static float cross_cavalry_starting_walkspeed = 0.0f;
    public static float cross_cavalry_starting_ROF = 0.0f;
    public static float cross_cavalry_health_increase = 0.0f;
    public static float cross_cavalry_damage_increase = 0.0f;
    public static float cross_cavalry_walkspeed_increase = 0.0f;
    public static float cross_cavalry_ROF_increase = 0.0f;

    /// <summary>
    /// Cross ship fields are not written by OnAwake or SetVars.
    /// </summary>
    public static float cross_ship_starting_health = 0.0f;
    public static float cross_ship_starting_damage = 0.0f;
    public static float cross_ship_starting_walkspeed = 0.0f;
    public static float cross_ship_starting_ROF = 0.0f;
    public static float cross_ship_starting_droprate = 0.0f;
    public static float cross_ship_health_increase = 0.0f;
    public static float cross_ship_damage_increase = 0.0f;
    public static float cross_ship_walkspeed_increase = 0.0f;
    public static float cross_ship_ROF_increase = 0.0f;
    public static float cross_ship_droprate_increase = 0.0f;

    //harbour enemy unit values
    public static float harb_officer_starting_health = 0.0f;
    /// <summary>
    /// The harb area has officer, soldier, boat, cannon and ship groups but no cavalry. OnAwake and
    /// SetVars fill officer, soldier, ship and boat; the harb cannon fields stay 0.
    /// </summary>
    public static float harb_officer_starting_damage = 0.0f;
    public static float harb_officer_starting_walkspeed = 0.0f;
    public static float harb_officer_starting_ROF = 0.0f;
    public static float harb_officer_health_increase = 0.0f;
    public static float harb_officer_damage_increase = 0.0f;
    public static float harb_officer_walkspeed_increase = 0.0f;
    public static float harb_officer_ROF_increase = 0.0f;

    public static float harb_soldier_starting_health = 0.0f;
    public static float harb_soldier_starting_damage = 0.0f;
    public static float harb_soldier_starting_walkspeed = 0.0f;
    public static float harb_soldier_starting_ROF = 0.0f;
    public static float harb_soldier_starting_runspeed = 0.0f;

    /// <summary>
    /// Boat groups carry only health and walkspeed pairs, four fields in all.
    /// </summary>
    public static float harb_boat_starting_health = 0.0f;
    public static float harb_boat_health_increase = 0.0f;
    public static float harb_boat_starting_walkspeed = 0.0f;
    public static float harb_boat_walkspeed_increase = 0.0f;

    /// <summary>
    /// The harb soldier increases sit apart from the harb soldier starting values above the boat
    /// group, but pair with them name for name.
    /// </summary>
    public static float harb_soldier_health_increase = 0.0f;
    public static float harb_soldier_damage_increase = 0.0f;
    public static float harb_soldier_walkspeed_increase = 0.0f;
    public static float harb_soldier_ROF_increase = 0.0f;
    public static float harb_soldier_runspeed_increase = 0.0f;

    /// <summary>
    /// Harb cannon fields are not written by OnAwake or SetVars.
    /// </summary>
    public static float harb_cannon_starting_health = 0.0f;
    public static float harb_cannon_starting_damage = 0.0f;
    public static float harb_cannon_starting_walkspeed = 0.0f;
    public static float harb_cannon_starting_ROF = 0.0f;
    public static float harb_cannon_health_increase = 0.0f;
    public static float harb_cannon_damage_increase = 0.0f;
    public static float harb_cannon_walkspeed_increase = 0.0f;
    public static float harb_cannon_ROF_increase = 0.0f;

    /// <summary>
    /// Ship groups add a droprate pair to the four shared stats; the harb ship's ten fields are
    /// filled by both OnAwake and SetVars.
    /// </summary>
    public static float harb_ship_starting_health = 0.0f;
    public static float harb_ship_starting_damage = 0.0f;
    public static float harb_ship_starting_walkspeed = 0.0f;
    public static float harb_ship_starting_ROF = 0.0f;
    public static float harb_ship_starting_droprate = 0.0f;
    public static float harb_ship_health_increase = 0.0f;
    public static float harb_ship_damage_increase = 0.0f;
    public static float harb_ship_walkspeed_increase = 0.0f;
    public static float harb_ship_ROF_increase = 0.0f;
    public static float harb_ship_droprate_increase = 0.0f;

    //shark enemy unit values
    public static float shark_officer_starting_health = 0.0f;
    /// <summary>
    /// Shark mirrors harb's layout: officer, soldier, boat, cannon and ship, no cavalry, with the
    /// soldier increases again split off below the boat group.
    /// </summary>
    public static float shark_officer_starting_damage = 0.0f;
    public static float shark_officer_starting_walkspeed = 0.0f;
    public static float shark_officer_starting_ROF = 0.0f;
    public static float shark_officer_health_increase = 0.0f;
    public static float shark_officer_damage_increase = 0.0f;
    public static float shark_officer_walkspeed_increase = 0.0f;
    public static float shark_officer_ROF_increase = 0.0f;

    public static float shark_soldier_starting_health = 0.0f;
    public static float shark_soldier_starting_damage = 0.0f;
    public static float shark_soldier_starting_walkspeed = 0.0f;
    public static float shark_soldier_starting_ROF = 0.0f;
    public static float shark_soldier_starting_runspeed = 0.0f;

    /// <summary>
    /// Shark boat pairs, filled by OnAwake and SetVars like harb's.
    /// </summary>
    public static float shark_boat_starting_health = 0.0f;
    public static float shark_boat_health_increase = 0.0f;
    public static float shark_boat_starting_walkspeed = 0.0f;
    public static float shark_boat_walkspeed_increase = 0.0f;

    public static float shark_soldier_health_increase = 0.0f;
    public static float shark_soldier_damage_increase = 0.0f;
    public static float shark_soldier_walkspeed_increase = 0.0f;
    public static float shark_soldier_ROF_increase = 0.0f;
    public static float shark_soldier_runspeed_increase = 0.0f;

    /// <summary>
    /// Shark cannon fields are not written by OnAwake or SetVars.
    /// </summary>
    public static float shark_cannon_starting_health = 0.0f;
    public static float shark_cannon_starting_damage = 0.0f;
    public static float shark_cannon_starting_walkspeed = 0.0f;
    public static float shark_cannon_starting_ROF = 0.0f;
    public static float shark_cannon_health_increase = 0.0f;
    public static float shark_cannon_damage_increase = 0.0f;
    public static float shark_cannon_walkspeed_increase = 0.0f;
    public static float shark_cannon_ROF_increase = 0.0f;

    /// <summary>
    /// Shark ship pairs with droprate, filled by OnAwake and SetVars.
    /// </summary>
    public static float shark_ship_starting_health = 0.0f;
    public static float shark_ship_starting_damage = 0.0f;
    public static float shark_ship_starting_walkspeed = 0.0f;
    public static float shark_ship_starting_ROF = 0.0f;
    public static float shark_ship_starting_droprate = 0.0f;
    public static float shark_ship_health_increase = 0.0f;
    public static float shark_ship_damage_increase = 0.0f;
    public static float shark_ship_walkspeed_increase = 0.0f;
    public static float shark_ship_ROF_increase = 0.0f;
    public static float shark_ship_droprate_increase = 0.0f;

    //charge enemy unit values
    public static float charge_officer_starting_health = 0.0f;
    /// <summary>
    /// Charge groups use mine's layout; OnAwake and SetVars fill officer, soldier, cannon and
    /// cavalry.
    /// </summary>
    public static float charge_officer_starting_damage = 0.0f;
    public static float charge_officer_starting_walkspeed = 0.0f;
    public static float charge_officer_starting_ROF = 0.0f;
    public static float charge_officer_health_increase = 0.0f;
    public static float charge_officer_damage_increase = 0.0f;
    public static float charge_officer_walkspeed_increase = 0.0f;
    public static float charge_officer_ROF_increase = 0.0f;

    public static float charge_soldier_starting_health = 0.0f;
    public static float charge_soldier_starting_damage = 0.0f;
    public static float charge_soldier_starting_walkspeed = 0.0f;
    public static float charge_soldier_starting_ROF = 0.0f;
    public static float charge_soldier_starting_runspeed = 0.0f;
    public static float charge_soldier_health_increase = 0.0f;
    public static float charge_soldier_damage_increase = 0.0f;
    public static float charge_soldier_walkspeed_increase = 0.0f;
    public static float charge_soldier_ROF_increase = 0.0f;
    public static float charge_soldier_runspeed_increase = 0.0f;

    public static float charge_cannon_starting_health = 0.0f;
    public static float charge_cannon_starting_damage = 0.0f;
    public static float charge_cannon_starting_walkspeed = 0.0f;
    public static float charge_cannon_starting_ROF = 0.0f;
    public static float charge_cannon_health_increase = 0.0f;
    public static float charge_cannon_damage_increase = 0.0f;
    public static float charge_cannon_walkspeed_increase = 0.0f;
    public static float charge_cannon_ROF_increase = 0.0f;

    public static float charge_cavalry_starting_health = 0.0f;
    public static float charge_cavalry_starting_damage = 0.0f;
    public static float charge_cavalry_starting_walkspeed = 0.0f;
    public static float charge_cavalry_starting_ROF = 0.0f;
    public static float charge_cavalry_health_increase = 0.0f;
    public static float charge_cavalry_damage_increase = 0.0f;
    public static float charge_cavalry_walkspeed_increase = 0.0f;
    public static float charge_cavalry_ROF_increase = 0.0f;

    /// <summary>
    /// Charge ship fields are not written by OnAwake or SetVars.
    /// </summary>
    public static float charge_ship_starting_health = 0.0f;
    public static float charge_ship_starting_damage = 0.0f;
    public static float charge_ship_starting_walkspeed = 0.0f;
    public static float charge_ship_starting_ROF = 0.0f;
    public static float charge_ship_starting_droprate = 0.0f;
    public static float charge_ship_health_increase = 0.0f;
    public static float charge_ship_damage_increase = 0.0f;
    public static float charge_ship_walkspeed_increase = 0.0f;
    public static float charge_ship_ROF_increase = 0.0f;
    public static float charge_ship_droprate_increase = 0.0f;

    //hill enemy unit values
    public static float hill_officer_starting_health = 0.0f;
    /// <summary>
    /// Hill groups use mine's layout; OnAwake and SetVars fill officer, soldier, cannon and
    /// cavalry.
    /// </summary>
    public static float hill_officer_starting_damage = 0.0f;
    public static float hill_officer_starting_walkspeed = 0.0f;
    public static float hill_officer_starting_ROF = 0.0f;
    public static float hill_officer_health_increase = 0.0f;
    public static float hill_officer_damage_increase = 0.0f;
    public static float hill_officer_walkspeed_increase = 0.0f;
    public static float hill_officer_ROF_increase = 0.0f;

    public static float hill_soldier_starting_health = 0.0f;
    public static float hill_soldier_starting_damage = 0.0f;
    public static float hill_soldier_starting_walkspeed = 0.0f;
    public static float hill_soldier_starting_ROF = 0.0f;
    public static float hill_soldier_starting_runspeed = 0.0f;
    public static float hill_soldier_health_increase = 0.0f;
    public static float hill_soldier_damage_increase = 0.0f;
    public static float hill_soldier_walkspeed_increase = 0.0f;
    public static float hill_soldier_ROF_increase = 0.0f;
    public static float hill_soldier_runspeed_increase = 0.0f;

    public static float hill_cannon_starting_health = 0.0f;
    public static float hill_cannon_starting_damage = 0.0f;
    public static float hill_cannon_starting_walkspeed = 0.0f;
    public static float hill_cannon_starting_ROF = 0.0f;
    public static float hill_cannon_health_increase = 0.0f;
    public static float hill_cannon_damage_increase = 0.0f;
    public static float hill_cannon_walkspeed_increase = 0.0f;
    public static float hill_cannon_ROF_increase = 0.0f;

    public static float hill_cavalry_starting_health = 0.0f;
    public static float hill_cavalry_starting_damage = 0.0f;
    public static float hill_cavalry_starting_walkspeed = 0.0f;
    public static float hill_cavalry_starting_ROF = 0.0f;
    public static float hill_cavalry_health_increase = 0.0f;
    public static float hill_cavalry_damage_increase = 0.0f;
    public static float hill_cavalry_walkspeed_increase = 0.0f;
    public static float hill_cavalry_ROF_increase = 0.0f;

    /// <summary>
    /// Hill ship fields are not written by OnAwake or SetVars, so each stays 0.
    /// </summary>
    public static float hill_ship_starting_health = 0.0f;
    public static float hill_ship_starting_damage = 0.0f;
    public static float hill_ship_starting_walkspeed = 0.0f;
    public static float hill_ship_starting_ROF = 0.0f;
    public static float hill_ship_starting_droprate = 0.0f;
    public static float hill_ship_health_increase = 0.0f;
    public static float hill_ship_damage_increase = 0.0f;
    public static float hill_ship_walkspeed_increase = 0.0f;
    public static float hill_ship_ROF_increase = 0.0f;
    public static float hill_ship_droprate_increase = 0.0f;

    public static void Reset()
    {
    }

    /// <summary>
    /// Resets current health to its default before a run. Only health is reset; the other _current
    /// stats keep the values SetLevels last produced, so upgrades bought between runs take effect
    /// only once SetLevels is called.
    /// </summary>
    public static void StartGame()
    {
        player_total_health_current = player_total_health_default;
    }

    /// <summary>
    /// Returns DateTime.Now.Ticks, the count of 100-nanosecond intervals since the start of
    /// DateTime's range, in local time. Subtracting two results gives elapsed ticks, and dividing
    /// by TimeSpan.TicksPerSecond (10,000,000) gives seconds, so two calls 2.5 seconds apart differ
    /// by 25,000,000. Because the clock is local, a clock or time-zone change between calls shifts
    /// the difference.
    /// </summary>
    public static long UpdateTime()
    {
        DateTime dt = DateTime.Now;

        return dt.Ticks;
    }

    /// <summary>
    /// Copies, for four stats, the table entry chosen by each level counter into the matching
    /// _current field: level 0 takes the _default value and levels 1 to 4 take inc_one to inc_four.
    /// The switches are independent, so levels 2, 0, 4 and 1 for cannon damage, radius, ROF and
    /// defence give 150, 10, 0.6 and 0.95 with OnAwake's numbers. It reads the tables at call time,
    /// so it must run after OnAwake or SetVars changes them and after any level counter changes.
    /// </summary>
    public static void SetLevels()
    {
        // No default case: a counter outside 0 to 4 leaves player_explosion_damage_current
        // untouched rather than clamping it to the nearest level.
        switch (player_cannon_damage_level)
        {
            case 0:
                player_explosion_damage_current = player_explosion_damage_default;
                break;
            case 1:
                player_explosion_damage_current = player_explosion_damage_inc_one;
                break;
            case 2:
                player_explosion_damage_current = player_explosion_damage_inc_two;
                break;
            case 3:
                player_explosion_damage_current = player_explosion_damage_inc_three;
                break;
            case 4:
                player_explosion_damage_current = player_explosion_damage_inc_four;
                break;
        }

        // Radius uses player_explosion_radius_level; at level 4 it becomes 18 with OnAwake's
        // table.
        switch (player_explosion_radius_level)
        {
            case 0:
                player_explosion_radius_current = player_explosion_radius_default;
                break;
            case 1:
                player_explosion_radius_current = player_explosion_radius_inc_one;
                break;
            case 2:
                player_explosion_radius_current = player_explosion_radius_inc_two;
                break;
            case 3:
                player_explosion_radius_current = player_explosion_radius_inc_three;
                break;
            case 4:
                player_explosion_radius_current = player_explosion_radius_inc_four;
                break;
        }

        // ROF uses player_rof_level; as the level climbs the value drops, 1.0 at level 0 down to
        // 0.6 at level 4.
        switch (player_rof_level)
        {
            case 0:
                player_ROF_current = player_ROF_default;
                break;
            case 1:
                player_ROF_current = player_ROF_inc_one;
                break;
            case 2:
                player_ROF_current = player_ROF_inc_two;
                break;
            case 3:
                player_ROF_current = player_ROF_inc_three;
                break;
            case 4:
                player_ROF_current = player_ROF_inc_four;
                break;
        }

        // Defence is picked by player_defence_reduction_level; level 2 gives 0.9 with OnAwake's
        // table.
        switch (player_defence_reduction_level)
        {
            case 0:
                player_defence_current = player_defence_default;
                break;
            case 1:
                player_defence_current = player_defence_inc_one;
                break;
            case 2:
                player_defence_current = player_defence_inc_two;
                break;
            case 3:
                player_defence_current = player_defence_inc_three;
                break;
            case 4:
                player_defence_current = player_defence_inc_four;
                break;
        }
    }

    /// <summary>
    /// Start-up initializer. The touch-area preference check runs on every call, while the block
    /// that resets upgrade levels and consumables and loads built-in prices, player tables and
    /// enemy settings runs on the first call only, guarded by isAwake. That block ends by calling
    /// SetLevels, so the current stats match the freshly reset counters, and then sets isAwake; a
    /// later call therefore leaves purchases, tables and any SetVars values as they are.
    /// </summary>
    public static void OnAwake()
    {

        // PlayerPrefs.GetInt returns 0 when the key is absent, so only a stored 2 turns the touch
        // area off; any other value, a missing key included, leaves showTouchArea as it was, and
        // nothing here sets it true.
        if (PlayerPrefs.GetInt("showtoucharea") == 2)
        { showTouchArea = false; }
        // isAwake is private and only this method sets it, so the reset below happens once per run
        // of the app; calling OnAwake again does not undo a later SetVars call.
        if (isAwake == false)
        {

            //play settings

            player_defence_reduction_level = 0;

            player_cannon_damage_level = 0;

            player_rof_level = 0;

            player_explosion_radius_level = 0;

            player_health_pack_amount = 0;

            // Health packs heal 250 by default; SetVars may replace this from JSON.
            player_health_pack_gain = 250;

            player_mortar_amount = 0;

            player_zoom_unlock = 0;

            player_defence_reduction_level = 0;

            player_cannon_damage_level = 0;

            player_rof_level = 0;

            player_explosion_radius_level = 0;

            player_ammo_amount = 5000;

            // The guard maps a count of 0 to 5000 and any other count below 100, negatives
            // included, to 200; for example 42 becomes 200, while 150 stays 150.
            if (player_ammo_amount == 0) { player_ammo_amount = 5000; }
            else if (player_ammo_amount < 100) { player_ammo_amount = 200; }






            //default values

            defence_level_cost_one = 200;
            // Coin ladder shared by four upgrade lines: 200, 400, 750, 1250. Each line has its own
            // four fields, so changing one line's prices means editing its fields alone; they are
            // separate values, not references to one table.
            defence_level_cost_two = 400;
            defence_level_cost_three = 750;
            defence_level_cost_four = 1250;

            cannon_level_cost_one = 200;
            cannon_level_cost_two = 400;
            cannon_level_cost_three = 750;
            cannon_level_cost_four = 1250;

            rof_level_cost_one = 200;
            rof_level_cost_two = 400;
            rof_level_cost_three = 750;
            rof_level_cost_four = 1250;

            exprad_level_cost_one = 200;
            exprad_level_cost_two = 400;
            exprad_level_cost_three = 750;
            exprad_level_cost_four = 1250;

            // Single-item prices; SetVars has no keys for these, so JSON cannot change them.
            healthpack_cost = 25;
            ammo_cost = 75;
            mortar_cost = 50;
            zoom_cost = 250;

            // Chained assignment sets both current and default health to 3000, so current health
            // already equals the default before StartGame is first called. Each health upgrade
            // step adds 300, reaching 4200 at level 4.
            player_total_health_current = player_total_health_default = (3000);
            player_total_health_inc_one = (3300);
            player_total_health_inc_two = (3600);
            player_total_health_inc_three = (3900);
            player_total_health_inc_four = (4200);

            // Parenthesised integer literals convert implicitly to float, so 100 is stored as
            // 100.0f; the steps of 25 reach 200 at level 4.
            player_explosion_damage_default = (100);
            player_explosion_damage_inc_one = (125);
            player_explosion_damage_inc_two = (150);
            player_explosion_damage_inc_three = (175);
            player_explosion_damage_inc_four = (200);

            // Radius climbs by 2 per level, 10 at level 0 to 18 at level 4.
            player_explosion_radius_default = (10);
            player_explosion_radius_inc_one = (12);
            player_explosion_radius_inc_two = (14);
            player_explosion_radius_inc_three = (16);
            player_explosion_radius_inc_four = (18);

            // Fractional values need the f suffix because a literal such as 0.9 is a double, which
            // does not convert to float implicitly; whole numbers like the 10 above need no
            // suffix.
            player_ROF_default = (1.0f);
            player_ROF_inc_one = (0.9f);
            player_ROF_inc_two = (0.8f);
            player_ROF_inc_three = (0.7f);
            player_ROF_inc_four = (0.6f);

            // Defence falls by 0.05 per level, 1 at level 0 down to 0.8 at level 4.
            player_defence_default = (1);
            player_defence_inc_one = (0.95f);
            player_defence_inc_two = (0.9f);
            player_defence_inc_three = (0.85f);
            player_defence_inc_four = (0.8f);

            //enemy unit values
            mine_officer_starting_health = 150.0f;
            // Mine officer: 150 health, 5 damage, walkspeed 1.9 and ROF 5; only health and damage
            // get a nonzero increase, 0.05, and the officer, soldier, cannon and cavalry groups
            // below follow the same split.
            mine_officer_health_increase = 0.05f;
            mine_officer_starting_damage = 5.0f;
            mine_officer_damage_increase = 0.05f;
            mine_officer_starting_walkspeed = 1.9f;
            mine_officer_walkspeed_increase = 0.0f;
            mine_officer_starting_ROF = 5;
            mine_officer_ROF_increase = 0.0f;

            // Soldiers start at 100 health, 5 damage, walkspeed 1.9 and ROF 1; mine soldiers run
            // at 3.5 with no runspeed increase.
            mine_soldier_starting_health = 100;
            mine_soldier_health_increase = 0.05f;
            mine_soldier_starting_damage = 5;
            mine_soldier_damage_increase = 0.05f;
            mine_soldier_starting_walkspeed = 1.9f;
            mine_soldier_walkspeed_increase = 0.0f;
            mine_soldier_starting_ROF = 1;
            mine_soldier_ROF_increase = 0.0f;
            mine_soldier_starting_runspeed = 3.5f;
            mine_soldier_runspeed_increase = 0.0f;

            // Cannons start at 100 health and 100 damage, with walkspeed 1.9 and ROF 10.
            mine_cannon_starting_health = 100.0f;
            mine_cannon_health_increase = 0.05f;
            mine_cannon_starting_damage = 100;
            mine_cannon_damage_increase = 0.05f;
            mine_cannon_starting_walkspeed = 1.9f;
            mine_cannon_walkspeed_increase = 0.0f;
            mine_cannon_starting_ROF = 10;
            mine_cannon_ROF_increase = 0.0f;

            // Cavalry start at 100 health, 50 damage, walkspeed 6.0 and ROF 0; every area that
            // sets cavalry here uses these same numbers.
            mine_cavalry_starting_health = 100.0f;
            mine_cavalry_starting_damage = 50.0f;
            mine_cavalry_starting_walkspeed = 6.0f;
            mine_cavalry_starting_ROF = 0;
            mine_cavalry_health_increase = 0.05f;
            mine_cavalry_damage_increase = 0.05f;
            mine_cavalry_walkspeed_increase = 0.0f;
            mine_cavalry_ROF_increase = 0.0f;

            // Valley numbers match mine's field for field, soldier runspeed 3.5 included, so only
            // JSON loaded through SetVars can make the two areas differ.
            valley_officer_starting_health = 150.0f;
            valley_officer_health_increase = 0.05f;
            valley_officer_starting_damage = 5.0f;
            valley_officer_damage_increase = 0.05f;
            valley_officer_starting_walkspeed = 1.9f;
            valley_officer_walkspeed_increase = 0.0f;
            valley_officer_starting_ROF = 5;
            valley_officer_ROF_increase = 0.0f;

            valley_soldier_starting_health = 100;
            valley_soldier_health_increase = 0.05f;
            valley_soldier_starting_damage = 5;
            valley_soldier_damage_increase = 0.05f;
            valley_soldier_starting_walkspeed = 1.9f;
            valley_soldier_walkspeed_increase = 0.0f;
            valley_soldier_starting_ROF = 1;
            valley_soldier_ROF_increase = 0.0f;
            valley_soldier_starting_runspeed = 3.5f;
            valley_soldier_runspeed_increase = 0.0f;

            valley_cannon_starting_health = 100.0f;
            valley_cannon_health_increase = 0.05f;
            valley_cannon_starting_damage = 100;
            valley_cannon_damage_increase = 0.05f;
            valley_cannon_starting_walkspeed = 1.9f;
            valley_cannon_walkspeed_increase = 0.0f;
            valley_cannon_starting_ROF = 10;
            valley_cannon_ROF_increase = 0.0f;

            valley_cavalry_starting_health = 100.0f;
            valley_cavalry_starting_damage = 50.0f;
            valley_cavalry_starting_walkspeed = 6.0f;
            valley_cavalry_starting_ROF = 0;
            valley_cavalry_health_increase = 0.05f;
            valley_cavalry_damage_increase = 0.05f;
            valley_cavalry_walkspeed_increase = 0.0f;
            valley_cavalry_ROF_increase = 0.0f;

            // Cross numbers match mine's except soldier runspeed, which is 4.0 instead of 3.5.
            cross_officer_starting_health = 150.0f;
            cross_officer_health_increase = 0.05f;
            cross_officer_starting_damage = 5.0f;
            cross_officer_damage_increase = 0.05f;
            cross_officer_starting_walkspeed = 1.9f;
            cross_officer_walkspeed_increase = 0.0f;
            cross_officer_starting_ROF = 5;
            cross_officer_ROF_increase = 0.0f;

            cross_soldier_starting_health = 100;
            cross_soldier_health_increase = 0.05f;
            cross_soldier_starting_damage = 5;
            cross_soldier_damage_increase = 0.05f;
            cross_soldier_starting_walkspeed = 1.9f;
            cross_soldier_walkspeed_increase = 0.0f;
            cross_soldier_starting_ROF = 1;
            cross_soldier_ROF_increase = 0.0f;
            cross_soldier_starting_runspeed = 4.0f;
            cross_soldier_runspeed_increase = 0.0f;

            cross_cannon_starting_health = 100.0f;
            cross_cannon_health_increase = 0.05f;
            cross_cannon_starting_damage = 100;
            cross_cannon_damage_increase = 0.05f;
            cross_cannon_starting_walkspeed = 1.9f;
            cross_cannon_walkspeed_increase = 0.0f;
            cross_cannon_starting_ROF = 10;
            cross_cannon_ROF_increase = 0.0f;

            cross_cavalry_starting_health = 100.0f;
            cross_cavalry_starting_damage = 50.0f;
            cross_cavalry_starting_walkspeed = 6.0f;
            cross_cavalry_starting_ROF = 0;
            cross_cavalry_health_increase = 0.05f;
            cross_cavalry_damage_increase = 0.05f;
            cross_cavalry_walkspeed_increase = 0.0f;
            cross_cavalry_ROF_increase = 0.0f;

            // Harb officer and soldier numbers match cross's, runspeed 4.0 included.
            harb_officer_starting_health = 150.0f;
            harb_officer_health_increase = 0.05f;
            harb_officer_starting_damage = 5.0f;
            harb_officer_damage_increase = 0.05f;
            harb_officer_starting_walkspeed = 1.9f;
            harb_officer_walkspeed_increase = 0.0f;
            harb_officer_starting_ROF = 5;
            harb_officer_ROF_increase = 0.0f;

            harb_soldier_starting_health = 100;
            harb_soldier_health_increase = 0.05f;
            harb_soldier_starting_damage = 5;
            harb_soldier_damage_increase = 0.05f;
            harb_soldier_starting_walkspeed = 1.9f;
            harb_soldier_walkspeed_increase = 0.0f;
            harb_soldier_starting_ROF = 1;
            harb_soldier_ROF_increase = 0.0f;
            harb_soldier_starting_runspeed = 4.0f;
            harb_soldier_runspeed_increase = 0.0f;

            // Harb ship: 1000 health, 100 damage, walkspeed 6.0, ROF 1 and droprate 20.0, with
            // 0.05 increases on health, damage and droprate and 0.0 on walkspeed and ROF.
            harb_ship_starting_health = 1000;
            harb_ship_health_increase = 0.05f;
            harb_ship_starting_damage = 100;
            harb_ship_damage_increase = 0.05f;
            harb_ship_starting_walkspeed = 6.0f;
            harb_ship_walkspeed_increase = 0.0f;
            harb_ship_starting_ROF = 1;
            harb_ship_ROF_increase = 0.0f;
            harb_ship_starting_droprate = 20.0f;
            harb_ship_droprate_increase = 0.05f;

            // Harb boat: 150 health and walkspeed 2.0; unlike the officer, soldier, cannon and
            // cavalry groups, the walkspeed increase here is 0.05, not 0.0.
            harb_boat_starting_health = 150;
            harb_boat_health_increase = 0.05f;
            harb_boat_starting_walkspeed = 2.0f;
            harb_boat_walkspeed_increase = 0.05f;

            // Shark officer numbers match the harb officer's.
            shark_officer_starting_health = 150.0f;
            shark_officer_health_increase = 0.05f;
            shark_officer_starting_damage = 5.0f;
            shark_officer_damage_increase = 0.05f;
            shark_officer_starting_walkspeed = 1.9f;
            shark_officer_walkspeed_increase = 0.0f;
            shark_officer_starting_ROF = 5;
            shark_officer_ROF_increase = 0.0f;

            shark_soldier_starting_health = 100;
            shark_soldier_health_increase = 0.05f;
            shark_soldier_starting_damage = 5;
            shark_soldier_damage_increase = 0.05f;
            // Shark soldiers walk at 4.0, equal to their runspeed, where the other areas set here
            // use 1.9 for walking.
            shark_soldier_starting_walkspeed = 4.0f;
            shark_soldier_walkspeed_increase = 0.0f;
            shark_soldier_starting_ROF = 1;
            shark_soldier_ROF_increase = 0.0f;
            shark_soldier_starting_runspeed = 4.0f;
            shark_soldier_runspeed_increase = 0.0f;

            // Shark ship: 2000 health, twice harb's 1000, with the same damage, walkspeed, ROF and
            // increases.
            shark_ship_starting_health = 2000;
            shark_ship_health_increase = 0.05f;
            shark_ship_starting_damage = 100;
            shark_ship_damage_increase = 0.05f;
            shark_ship_starting_walkspeed = 6.0f;
            shark_ship_walkspeed_increase = 0.0f;
            shark_ship_starting_ROF = 1;
            shark_ship_ROF_increase = 0.0f;
            // Starting droprate is 6000 here against 20.0 for the harb ship, while both use a 0.05
            // increase.
            shark_ship_starting_droprate = 6000;
            shark_ship_droprate_increase = 0.05f;

            shark_boat_starting_health = 150;
            shark_boat_health_increase = 0.05f;
            shark_boat_starting_walkspeed = 2f;
            // Shark boat numbers match harb's: 150 health, walkspeed 2, and 0.05 increases on
            // both.
            shark_boat_walkspeed_increase = 0.05f;

            // Charge numbers copy cross's, soldier runspeed 4.0 included.
            charge_officer_starting_health = 150.0f;
            charge_officer_health_increase = 0.05f;
            charge_officer_starting_damage = 5.0f;
            charge_officer_damage_increase = 0.05f;
            charge_officer_starting_walkspeed = 1.9f;
            charge_officer_walkspeed_increase = 0.0f;
            charge_officer_starting_ROF = 5;
            charge_officer_ROF_increase = 0.0f;

            charge_soldier_starting_health = 100;
            charge_soldier_health_increase = 0.05f;
            charge_soldier_starting_damage = 5;
            charge_soldier_damage_increase = 0.05f;
            charge_soldier_starting_walkspeed = 1.9f;
            charge_soldier_walkspeed_increase = 0.0f;
            charge_soldier_starting_ROF = 1;
            charge_soldier_ROF_increase = 0.0f;
            charge_soldier_starting_runspeed = 4.0f;
            charge_soldier_runspeed_increase = 0.0f;

            charge_cannon_starting_health = 100.0f;
            charge_cannon_health_increase = 0.05f;
            charge_cannon_starting_damage = 100;
            charge_cannon_damage_increase = 0.05f;
            charge_cannon_starting_walkspeed = 1.9f;
            charge_cannon_walkspeed_increase = 0.0f;
            charge_cannon_starting_ROF = 10;
            charge_cannon_ROF_increase = 0.0f;

            charge_cavalry_starting_health = 100.0f;
            charge_cavalry_starting_damage = 50.0f;
            charge_cavalry_starting_walkspeed = 6.0f;
            charge_cavalry_starting_ROF = 0;
            charge_cavalry_health_increase = 0.05f;
            charge_cavalry_damage_increase = 0.05f;
            charge_cavalry_walkspeed_increase = 0.0f;
            charge_cavalry_ROF_increase = 0.0f;

            // Hill numbers copy cross's as well, so charge and hill start identical until SetVars
            // loads different JSON.
            hill_officer_starting_health = 150.0f;
            hill_officer_health_increase = 0.05f;
            hill_officer_starting_damage = 5.0f;
            hill_officer_damage_increase = 0.05f;
            hill_officer_starting_walkspeed = 1.9f;
            hill_officer_walkspeed_increase = 0.0f;
            hill_officer_starting_ROF = 5;
            hill_officer_ROF_increase = 0.0f;

            hill_soldier_starting_health = 100;
            hill_soldier_health_increase = 0.05f;
            hill_soldier_starting_damage = 5;
            hill_soldier_damage_increase = 0.05f;
            hill_soldier_starting_walkspeed = 1.9f;
            hill_soldier_walkspeed_increase = 0.0f;
            hill_soldier_starting_ROF = 1;
            hill_soldier_ROF_increase = 0.0f;
            hill_soldier_starting_runspeed = 4.0f;
            hill_soldier_runspeed_increase = 0.0f;

            hill_cannon_starting_health = 100.0f;
            hill_cannon_health_increase = 0.05f;
            hill_cannon_starting_damage = 100;
            hill_cannon_damage_increase = 0.05f;
            hill_cannon_starting_walkspeed = 1.9f;
            hill_cannon_walkspeed_increase = 0.0f;
            hill_cannon_starting_ROF = 10;
            hill_cannon_ROF_increase = 0.0f;

            hill_cavalry_starting_health = 100.0f;
            hill_cavalry_starting_damage = 50.0f;
            hill_cavalry_starting_walkspeed = 6.0f;
            hill_cavalry_starting_ROF = 0;
            hill_cavalry_health_increase = 0.05f;
            hill_cavalry_damage_increase = 0.05f;
            hill_cavalry_walkspeed_increase = 0.0f;
            hill_cavalry_ROF_increase = 0.0f;

            // SetLevels runs after every table above is filled and the four level counters are
            // back at 0, so it copies the _default entries: damage 100, radius 10, ROF 1.0,
            // defence 1. Calling it before the tables were written would copy zeros.
            SetLevels();

            // isAwake is set last, so the block counts as done only after SetLevels has run.
            isAwake = true;
        }
    }


    /// <summary>
    /// Sends achievement progress through Unity's Social API and logs whether the platform accepted
    /// it. The float percentage widens to the double that Social.ReportProgress takes. The callback
    /// runs when the platform answers, so the outcome reaches the log rather than the caller, and
    /// this method returns nothing.
    /// </summary>
    public static void ReportAchievement(string achievementName, float percentage)
    {
        Social.ReportProgress(achievementName, percentage, result =>
        {
            // result is true on success; either way the outcome is only logged, not stored or
            // retried.
            if (result)
                Debug.Log("Reported achievement");
            else
                Debug.Log("Failed to report achievement");
        });
    }


    /// <summary>
    /// Callback for ReportScore, with the single bool parameter Social.ReportScore expects; like
    /// the achievement callback it only logs the outcome.
    /// </summary>
    static void HighScoreCheck(bool result)
    {
        if (result)
            Debug.Log("score submission successful");
        else
            Debug.Log("score submission failed");
    }

    /// <summary>
    /// Submits a score to the given leaderboard id via Social.ReportScore, which takes the score as
    /// a long; HighScoreCheck receives the outcome.
    /// </summary>
    public static void ReportScore(long score, string leaderBoardId)
    {
        Social.ReportScore(score, leaderBoardId, HighScoreCheck);
    }

    private static Action<bool> achievementCallback = null;

    private static Action<bool> scoreCallback = null;



    /// <summary>
    /// Loads tuning values from a JSON text whose top-level object holds a "GameInfo" object with
    /// one key per field. Fields are assigned one by one in order, so a missing key
    /// (KeyNotFoundException) or a value that will not parse (FormatException) stops the method
    /// midway, leaving the fields before it updated and the rest unchanged. It does not touch
    /// prices, the player ROF table or level counters, and it does not call SetLevels, so SetLevels
    /// has to run afterwards to refresh the switched current stats.
    /// </summary>
    public static void SetVars(string json)
    {
        // MiniJSON's Json.Deserialize turns a JSON object into a Dictionary<string, object>; the
        // as cast yields null for a top-level array or other value, and the indexer on the next
        // line then throws NullReferenceException.
        Dictionary<string, object> result = Json.Deserialize(json) as Dictionary<string, object>;
        // A missing "GameInfo" key throws KeyNotFoundException from the dictionary indexer; a
        // "GameInfo" value that is not an object gives null here and fails at the first lookup
        // below.
        Dictionary<string, object> gameinfo = result["GameInfo"] as Dictionary<string, object>;


        // Each value is turned back into text with ToString and then parsed, so a key may hold a
        // JSON number or a numeric string. int.Parse rejects fractional text, so "totalWaves":
        // 500.5 throws FormatException, while 500 parses to 500.
        totalWaves = int.Parse(gameinfo["totalWaves"].ToString());

        // The six iap amounts are replaced here; the ios amounts near the end of the class are not
        // read from JSON and keep their declared values.
        iapFirstPayAmount = int.Parse(gameinfo["iapFirstPayAmount"].ToString());
        iapSecondPayAmount = int.Parse(gameinfo["iapSecondPayAmount"].ToString());
        iapThirdPayAmount = int.Parse(gameinfo["iapThirdPayAmount"].ToString());
        iapFourthPayAmount = int.Parse(gameinfo["iapFourthPayAmount"].ToString());
        iapFifthPayAmount = int.Parse(gameinfo["iapFifthPayAmount"].ToString());
        iapSixthPayAmount = int.Parse(gameinfo["iapSixthPayAmount"].ToString());
        // Both ToString and float.Parse use the current culture, so numbers MiniJSON decoded
        // round-trip, 0.05 staying 0.05; a JSON string value such as "0.05" is read with the
        // current culture's separators.
        player_health_pack_gain = float.Parse(gameinfo["player_health_pack_gain"].ToString());
        // Unlike the other current stats, current health is taken straight from JSON, so after
        // this call it can differ from player_total_health_default until StartGame copies the
        // default over it.
        player_total_health_current = float.Parse(gameinfo["player_total_health_current"].ToString());
        player_total_health_default = float.Parse(gameinfo["player_total_health_default"].ToString());
        player_total_health_inc_one = float.Parse(gameinfo["player_total_health_inc_one"].ToString());
        player_total_health_inc_two = float.Parse(gameinfo["player_total_health_inc_two"].ToString());
        player_total_health_inc_three = float.Parse(gameinfo["player_total_health_inc_three"].ToString());
        player_total_health_inc_four = float.Parse(gameinfo["player_total_health_inc_four"].ToString());
        player_explosion_damage_default = float.Parse(gameinfo["player_explosion_damage_default"].ToString());
        player_explosion_damage_inc_one = float.Parse(gameinfo["player_explosion_damage_inc_one"].ToString());
        player_explosion_damage_inc_two = float.Parse(gameinfo["player_explosion_damage_inc_two"].ToString());
        player_explosion_damage_inc_three = float.Parse(gameinfo["player_explosion_damage_inc_three"].ToString());
        player_explosion_damage_inc_four = float.Parse(gameinfo["player_explosion_damage_inc_four"].ToString());
        player_explosion_radius_default = float.Parse(gameinfo["player_explosion_radius_default"].ToString());
        player_explosion_radius_inc_one = float.Parse(gameinfo["player_explosion_radius_inc_one"].ToString());
        player_explosion_radius_inc_two = float.Parse(gameinfo["player_explosion_radius_inc_two"].ToString());
        player_explosion_radius_inc_three = float.Parse(gameinfo["player_explosion_radius_inc_three"].ToString());
        player_explosion_radius_inc_four = float.Parse(gameinfo["player_explosion_radius_inc_four"].ToString());
        player_defence_default = float.Parse(gameinfo["player_defence_default"].ToString());
        player_defence_inc_one = float.Parse(gameinfo["player_defence_inc_one"].ToString());
        player_defence_inc_two = float.Parse(gameinfo["player_defence_inc_two"].ToString());
        player_defence_inc_three = float.Parse(gameinfo["player_defence_inc_three"].ToString());
        player_defence_inc_four = float.Parse(gameinfo["player_defence_inc_four"].ToString());


        // Enemy fields follow area by area for the same groups OnAwake fills: mine, valley, cross,
        // charge and hill get officer, soldier, cannon and cavalry, while harb and shark get
        // officer, soldier, ship and boat. JSON must supply every one of these keys for the method
        // to finish.
        mine_officer_starting_health = float.Parse(gameinfo["mine_officer_starting_health"].ToString());
        mine_officer_health_increase = float.Parse(gameinfo["mine_officer_health_increase"].ToString());
        mine_officer_starting_damage = float.Parse(gameinfo["mine_officer_starting_damage"].ToString());
        mine_officer_damage_increase = float.Parse(gameinfo["mine_officer_damage_increase"].ToString());
        mine_officer_starting_walkspeed = float.Parse(gameinfo["mine_officer_starting_walkspeed"].ToString());
        mine_officer_walkspeed_increase = float.Parse(gameinfo["mine_officer_walkspeed_increase"].ToString());
        mine_officer_starting_ROF = float.Parse(gameinfo["mine_officer_starting_ROF"].ToString());
        mine_officer_ROF_increase = float.Parse(gameinfo["mine_officer_ROF_increase"].ToString());
        mine_soldier_starting_health = float.Parse(gameinfo["mine_soldier_starting_health"].ToString());
        mine_soldier_health_increase = float.Parse(gameinfo["mine_soldier_health_increase"].ToString());
        mine_soldier_starting_damage = float.Parse(gameinfo["mine_soldier_starting_damage"].ToString());
        mine_soldier_damage_increase = float.Parse(gameinfo["mine_soldier_damage_increase"].ToString());
        mine_soldier_starting_walkspeed = float.Parse(gameinfo["mine_soldier_starting_walkspeed"].ToString());
        mine_soldier_walkspeed_increase = float.Parse(gameinfo["mine_soldier_walkspeed_increase"].ToString());
        mine_soldier_starting_ROF = float.Parse(gameinfo["mine_soldier_starting_ROF"].ToString());
        mine_soldier_ROF_increase = float.Parse(gameinfo["mine_soldier_ROF_increase"].ToString());
        mine_soldier_starting_runspeed = float.Parse(gameinfo["mine_soldier_starting_runspeed"].ToString());
        mine_soldier_runspeed_increase = float.Parse(gameinfo["mine_soldier_runspeed_increase"].ToString());
        mine_cannon_starting_health = float.Parse(gameinfo["mine_cannon_starting_health"].ToString());
        mine_cannon_health_increase = float.Parse(gameinfo["mine_cannon_health_increase"].ToString());
        mine_cannon_starting_damage = float.Parse(gameinfo["mine_cannon_starting_damage"].ToString());
        mine_cannon_damage_increase = float.Parse(gameinfo["mine_cannon_damage_increase"].ToString());
        mine_cannon_starting_walkspeed = float.Parse(gameinfo["mine_cannon_starting_walkspeed"].ToString());
        mine_cannon_walkspeed_increase = float.Parse(gameinfo["mine_cannon_walkspeed_increase"].ToString());
        mine_cannon_starting_ROF = float.Parse(gameinfo["mine_cannon_starting_ROF"].ToString());
        mine_cannon_ROF_increase = float.Parse(gameinfo["mine_cannon_ROF_increase"].ToString());
        mine_cavalry_starting_health = float.Parse(gameinfo["mine_cavalry_starting_health"].ToString());
        mine_cavalry_starting_damage = float.Parse(gameinfo["mine_cavalry_starting_damage"].ToString());
        mine_cavalry_starting_walkspeed = float.Parse(gameinfo["mine_cavalry_starting_walkspeed"].ToString());
        mine_cavalry_starting_ROF = float.Parse(gameinfo["mine_cavalry_starting_ROF"].ToString());
        mine_cavalry_health_increase = float.Parse(gameinfo["mine_cavalry_health_increase"].ToString());
        mine_cavalry_damage_increase = float.Parse(gameinfo["mine_cavalry_damage_increase"].ToString());
        mine_cavalry_walkspeed_increase = float.Parse(gameinfo["mine_cavalry_walkspeed_increase"].ToString());
        mine_cavalry_ROF_increase = float.Parse(gameinfo["mine_cavalry_ROF_increase"].ToString());
        valley_officer_starting_health = float.Parse(gameinfo["valley_officer_starting_health"].ToString());
        valley_officer_health_increase = float.Parse(gameinfo["valley_officer_health_increase"].ToString());
        valley_officer_starting_damage = float.Parse(gameinfo["valley_officer_starting_damage"].ToString());
        valley_officer_damage_increase = float.Parse(gameinfo["valley_officer_damage_increase"].ToString());
        valley_officer_starting_walkspeed = float.Parse(gameinfo["valley_officer_starting_walkspeed"].ToString());
        valley_officer_walkspeed_increase = float.Parse(gameinfo["valley_officer_walkspeed_increase"].ToString());
        valley_officer_starting_ROF = float.Parse(gameinfo["valley_officer_starting_ROF"].ToString());
        valley_officer_ROF_increase = float.Parse(gameinfo["valley_officer_ROF_increase"].ToString());
        valley_soldier_starting_health = float.Parse(gameinfo["valley_soldier_starting_health"].ToString());
        valley_soldier_health_increase = float.Parse(gameinfo["valley_soldier_health_increase"].ToString());
        valley_soldier_starting_damage = float.Parse(gameinfo["valley_soldier_starting_damage"].ToString());
        valley_soldier_damage_increase = float.Parse(gameinfo["valley_soldier_damage_increase"].ToString());
        valley_soldier_starting_walkspeed = float.Parse(gameinfo["valley_soldier_starting_walkspeed"].ToString());
        valley_soldier_walkspeed_increase = float.Parse(gameinfo["valley_soldier_walkspeed_increase"].ToString());
        valley_soldier_starting_ROF = float.Parse(gameinfo["valley_soldier_starting_ROF"].ToString());
        valley_soldier_ROF_increase = float.Parse(gameinfo["valley_soldier_ROF_increase"].ToString());
        valley_soldier_starting_runspeed = float.Parse(gameinfo["valley_soldier_starting_runspeed"].ToString());
        valley_soldier_runspeed_increase = float.Parse(gameinfo["valley_soldier_runspeed_increase"].ToString());
        valley_cannon_starting_health = float.Parse(gameinfo["valley_cannon_starting_health"].ToString());
        valley_cannon_health_increase = float.Parse(gameinfo["valley_cannon_health_increase"].ToString());
        valley_cannon_starting_damage = float.Parse(gameinfo["valley_cannon_starting_damage"].ToString());
        valley_cannon_damage_increase = float.Parse(gameinfo["valley_cannon_damage_increase"].ToString());
        valley_cannon_starting_walkspeed = float.Parse(gameinfo["valley_cannon_starting_walkspeed"].ToString());
        valley_cannon_walkspeed_increase = float.Parse(gameinfo["valley_cannon_walkspeed_increase"].ToString());
        valley_cannon_starting_ROF = float.Parse(gameinfo["valley_cannon_starting_ROF"].ToString());
        valley_cannon_ROF_increase = float.Parse(gameinfo["valley_cannon_ROF_increase"].ToString());
        valley_cavalry_starting_health = float.Parse(gameinfo["valley_cavalry_starting_health"].ToString());
        valley_cavalry_starting_damage = float.Parse(gameinfo["valley_cavalry_starting_damage"].ToString());
        valley_cavalry_starting_walkspeed = float.Parse(gameinfo["valley_cavalry_starting_walkspeed"].ToString());
        valley_cavalry_starting_ROF = float.Parse(gameinfo["valley_cavalry_starting_ROF"].ToString());
        valley_cavalry_health_increase = float.Parse(gameinfo["valley_cavalry_health_increase"].ToString());
        valley_cavalry_damage_increase = float.Parse(gameinfo["valley_cavalry_damage_increase"].ToString());
        valley_cavalry_walkspeed_increase = float.Parse(gameinfo["valley_cavalry_walkspeed_increase"].ToString());
        valley_cavalry_ROF_increase = float.Parse(gameinfo["valley_cavalry_ROF_increase"].ToString());
        cross_officer_starting_health = float.Parse(gameinfo["cross_officer_starting_health"].ToString());
        cross_officer_health_increase = float.Parse(gameinfo["cross_officer_health_increase"].ToString());
        cross_officer_starting_damage = float.Parse(gameinfo["cross_officer_starting_damage"].ToString());
        cross_officer_damage_increase = float.Parse(gameinfo["cross_officer_damage_increase"].ToString());
        cross_officer_starting_walkspeed = float.Parse(gameinfo["cross_officer_starting_walkspeed"].ToString());
        cross_officer_walkspeed_increase = float.Parse(gameinfo["cross_officer_walkspeed_increase"].ToString());
        cross_officer_starting_ROF = float.Parse(gameinfo["cross_officer_starting_ROF"].ToString());
        cross_officer_ROF_increase = float.Parse(gameinfo["cross_officer_ROF_increase"].ToString());
        cross_soldier_starting_health = float.Parse(gameinfo["cross_soldier_starting_health"].ToString());
        cross_soldier_health_increase = float.Parse(gameinfo["cross_soldier_health_increase"].ToString());
        cross_soldier_starting_damage = float.Parse(gameinfo["cross_soldier_starting_damage"].ToString());
        cross_soldier_damage_increase = float.Parse(gameinfo["cross_soldier_damage_increase"].ToString());
        cross_soldier_starting_walkspeed = float.Parse(gameinfo["cross_soldier_starting_walkspeed"].ToString());
        cross_soldier_walkspeed_increase = float.Parse(gameinfo["cross_soldier_walkspeed_increase"].ToString());
        cross_soldier_starting_ROF = float.Parse(gameinfo["cross_soldier_starting_ROF"].ToString());
        cross_soldier_ROF_increase = float.Parse(gameinfo["cross_soldier_ROF_increase"].ToString());
        cross_soldier_starting_runspeed = float.Parse(gameinfo["cross_soldier_starting_runspeed"].ToString());
        cross_soldier_runspeed_increase = float.Parse(gameinfo["cross_soldier_runspeed_increase"].ToString());
        cross_cannon_starting_health = float.Parse(gameinfo["cross_cannon_starting_health"].ToString());
        cross_cannon_health_increase = float.Parse(gameinfo["cross_cannon_health_increase"].ToString());
        cross_cannon_starting_damage = float.Parse(gameinfo["cross_cannon_starting_damage"].ToString());
        cross_cannon_damage_increase = float.Parse(gameinfo["cross_cannon_damage_increase"].ToString());
        cross_cannon_starting_walkspeed = float.Parse(gameinfo["cross_cannon_starting_walkspeed"].ToString());
        cross_cannon_walkspeed_increase = float.Parse(gameinfo["cross_cannon_walkspeed_increase"].ToString());
        cross_cannon_starting_ROF = float.Parse(gameinfo["cross_cannon_starting_ROF"].ToString());
        cross_cannon_ROF_increase = float.Parse(gameinfo["cross_cannon_ROF_increase"].ToString());
        cross_cavalry_starting_health = float.Parse(gameinfo["cross_cavalry_starting_health"].ToString());
        cross_cavalry_starting_damage = float.Parse(gameinfo["cross_cavalry_starting_damage"].ToString());
        cross_cavalry_starting_walkspeed = float.Parse(gameinfo["cross_cavalry_starting_walkspeed"].ToString());
        cross_cavalry_starting_ROF = float.Parse(gameinfo["cross_cavalry_starting_ROF"].ToString());
        cross_cavalry_health_increase = float.Parse(gameinfo["cross_cavalry_health_increase"].ToString());
        cross_cavalry_damage_increase = float.Parse(gameinfo["cross_cavalry_damage_increase"].ToString());
        cross_cavalry_walkspeed_increase = float.Parse(gameinfo["cross_cavalry_walkspeed_increase"].ToString());
        cross_cavalry_ROF_increase = float.Parse(gameinfo["cross_cavalry_ROF_increase"].ToString());
        harb_officer_starting_health = float.Parse(gameinfo["harb_officer_starting_health"].ToString());
        harb_officer_health_increase = float.Parse(gameinfo["harb_officer_health_increase"].ToString());
        harb_officer_starting_damage = float.Parse(gameinfo["harb_officer_starting_damage"].ToString());
        harb_officer_damage_increase = float.Parse(gameinfo["harb_officer_damage_increase"].ToString());
        harb_officer_starting_walkspeed = float.Parse(gameinfo["harb_officer_starting_walkspeed"].ToString());
        harb_officer_walkspeed_increase = float.Parse(gameinfo["harb_officer_walkspeed_increase"].ToString());
        harb_officer_starting_ROF = float.Parse(gameinfo["harb_officer_starting_ROF"].ToString());
        harb_officer_ROF_increase = float.Parse(gameinfo["harb_officer_ROF_increase"].ToString());
        harb_soldier_starting_health = float.Parse(gameinfo["harb_soldier_starting_health"].ToString());
        harb_soldier_health_increase = float.Parse(gameinfo["harb_soldier_health_increase"].ToString());
        harb_soldier_starting_damage = float.Parse(gameinfo["harb_soldier_starting_damage"].ToString());
        harb_soldier_damage_increase = float.Parse(gameinfo["harb_soldier_damage_increase"].ToString());
        harb_soldier_starting_walkspeed = float.Parse(gameinfo["harb_soldier_starting_walkspeed"].ToString());
        harb_soldier_walkspeed_increase = float.Parse(gameinfo["harb_soldier_walkspeed_increase"].ToString());
        harb_soldier_starting_ROF = float.Parse(gameinfo["harb_soldier_starting_ROF"].ToString());
        harb_soldier_ROF_increase = float.Parse(gameinfo["harb_soldier_ROF_increase"].ToString());
        harb_soldier_starting_runspeed = float.Parse(gameinfo["harb_soldier_starting_runspeed"].ToString());
        harb_soldier_runspeed_increase = float.Parse(gameinfo["harb_soldier_runspeed_increase"].ToString());
        // The harb ship group is read as ten keys, its droprate pair alongside the four shared
        // pairs.
        harb_ship_starting_health = float.Parse(gameinfo["harb_ship_starting_health"].ToString());
        harb_ship_health_increase = float.Parse(gameinfo["harb_ship_health_increase"].ToString());
        harb_ship_starting_damage = float.Parse(gameinfo["harb_ship_starting_damage"].ToString());
        harb_ship_damage_increase = float.Parse(gameinfo["harb_ship_damage_increase"].ToString());
        harb_ship_starting_walkspeed = float.Parse(gameinfo["harb_ship_starting_walkspeed"].ToString());
        harb_ship_walkspeed_increase = float.Parse(gameinfo["harb_ship_walkspeed_increase"].ToString());
        harb_ship_starting_ROF = float.Parse(gameinfo["harb_ship_starting_ROF"].ToString());
        harb_ship_ROF_increase = float.Parse(gameinfo["harb_ship_ROF_increase"].ToString());
        harb_ship_starting_droprate = float.Parse(gameinfo["harb_ship_starting_droprate"].ToString());
        harb_ship_droprate_increase = float.Parse(gameinfo["harb_ship_droprate_increase"].ToString());
        harb_boat_starting_health = float.Parse(gameinfo["harb_boat_starting_health"].ToString());
        harb_boat_health_increase = float.Parse(gameinfo["harb_boat_health_increase"].ToString());
        harb_boat_starting_walkspeed = float.Parse(gameinfo["harb_boat_starting_walkspeed"].ToString());
        harb_boat_walkspeed_increase = float.Parse(gameinfo["harb_boat_walkspeed_increase"].ToString());
        shark_officer_starting_health = float.Parse(gameinfo["shark_officer_starting_health"].ToString());
        shark_officer_health_increase = float.Parse(gameinfo["shark_officer_health_increase"].ToString());
        shark_officer_starting_damage = float.Parse(gameinfo["shark_officer_starting_damage"].ToString());
        shark_officer_damage_increase = float.Parse(gameinfo["shark_officer_damage_increase"].ToString());
        shark_officer_starting_walkspeed = float.Parse(gameinfo["shark_officer_starting_walkspeed"].ToString());
        shark_officer_walkspeed_increase = float.Parse(gameinfo["shark_officer_walkspeed_increase"].ToString());
        shark_officer_starting_ROF = float.Parse(gameinfo["shark_officer_starting_ROF"].ToString());
        shark_officer_ROF_increase = float.Parse(gameinfo["shark_officer_ROF_increase"].ToString());
        shark_soldier_starting_health = float.Parse(gameinfo["shark_soldier_starting_health"].ToString());
        shark_soldier_health_increase = float.Parse(gameinfo["shark_soldier_health_increase"].ToString());
        shark_soldier_starting_damage = float.Parse(gameinfo["shark_soldier_starting_damage"].ToString());
        shark_soldier_damage_increase = float.Parse(gameinfo["shark_soldier_damage_increase"].ToString());
        shark_soldier_starting_walkspeed = float.Parse(gameinfo["shark_soldier_starting_walkspeed"].ToString());
        shark_soldier_walkspeed_increase = float.Parse(gameinfo["shark_soldier_walkspeed_increase"].ToString());
        shark_soldier_starting_ROF = float.Parse(gameinfo["shark_soldier_starting_ROF"].ToString());
        shark_soldier_ROF_increase = float.Parse(gameinfo["shark_soldier_ROF_increase"].ToString());
        shark_soldier_starting_runspeed = float.Parse(gameinfo["shark_soldier_starting_runspeed"].ToString());
        shark_soldier_runspeed_increase = float.Parse(gameinfo["shark_soldier_runspeed_increase"].ToString());
        shark_ship_starting_health = float.Parse(gameinfo["shark_ship_starting_health"].ToString());
        shark_ship_health_increase = float.Parse(gameinfo["shark_ship_health_increase"].ToString());
        shark_ship_starting_damage = float.Parse(gameinfo["shark_ship_starting_damage"].ToString());
        shark_ship_damage_increase = float.Parse(gameinfo["shark_ship_damage_increase"].ToString());
        shark_ship_starting_walkspeed = float.Parse(gameinfo["shark_ship_starting_walkspeed"].ToString());
        shark_ship_walkspeed_increase = float.Parse(gameinfo["shark_ship_walkspeed_increase"].ToString());
        shark_ship_starting_ROF = float.Parse(gameinfo["shark_ship_starting_ROF"].ToString());
        shark_ship_ROF_increase = float.Parse(gameinfo["shark_ship_ROF_increase"].ToString());
        shark_ship_starting_droprate = float.Parse(gameinfo["shark_ship_starting_droprate"].ToString());
        shark_ship_droprate_increase = float.Parse(gameinfo["shark_ship_droprate_increase"].ToString());
        // Boat groups need four keys each: starting health and walkspeed with their increases.
        shark_boat_starting_health = float.Parse(gameinfo["shark_boat_starting_health"].ToString());
        shark_boat_health_increase = float.Parse(gameinfo["shark_boat_health_increase"].ToString());
        shark_boat_starting_walkspeed = float.Parse(gameinfo["shark_boat_starting_walkspeed"].ToString());
        shark_boat_walkspeed_increase = float.Parse(gameinfo["shark_boat_walkspeed_increase"].ToString());
        charge_officer_starting_health = float.Parse(gameinfo["charge_officer_starting_health"].ToString());
        charge_officer_health_increase = float.Parse(gameinfo["charge_officer_health_increase"].ToString());
        charge_officer_starting_damage = float.Parse(gameinfo["charge_officer_starting_damage"].ToString());
        charge_officer_damage_increase = float.Parse(gameinfo["charge_officer_damage_increase"].ToString());
        charge_officer_starting_walkspeed = float.Parse(gameinfo["charge_officer_starting_walkspeed"].ToString());
        charge_officer_walkspeed_increase = float.Parse(gameinfo["charge_officer_walkspeed_increase"].ToString());
        charge_officer_starting_ROF = float.Parse(gameinfo["charge_officer_starting_ROF"].ToString());
        charge_officer_ROF_increase = float.Parse(gameinfo["charge_officer_ROF_increase"].ToString());
        charge_soldier_starting_health = float.Parse(gameinfo["charge_soldier_starting_health"].ToString());
        charge_soldier_health_increase = float.Parse(gameinfo["charge_soldier_health_increase"].ToString());
        charge_soldier_starting_damage = float.Parse(gameinfo["charge_soldier_starting_damage"].ToString());
        charge_soldier_damage_increase = float.Parse(gameinfo["charge_soldier_damage_increase"].ToString());
        charge_soldier_starting_walkspeed = float.Parse(gameinfo["charge_soldier_starting_walkspeed"].ToString());
        charge_soldier_walkspeed_increase = float.Parse(gameinfo["charge_soldier_walkspeed_increase"].ToString());
        charge_soldier_starting_ROF = float.Parse(gameinfo["charge_soldier_starting_ROF"].ToString());
        charge_soldier_ROF_increase = float.Parse(gameinfo["charge_soldier_ROF_increase"].ToString());
        charge_soldier_starting_runspeed = float.Parse(gameinfo["charge_soldier_starting_runspeed"].ToString());
        charge_soldier_runspeed_increase = float.Parse(gameinfo["charge_soldier_runspeed_increase"].ToString());
        charge_cannon_starting_health = float.Parse(gameinfo["charge_cannon_starting_health"].ToString());
        charge_cannon_health_increase = float.Parse(gameinfo["charge_cannon_health_increase"].ToString());
        charge_cannon_starting_damage = float.Parse(gameinfo["charge_cannon_starting_damage"].ToString());
        charge_cannon_damage_increase = float.Parse(gameinfo["charge_cannon_damage_increase"].ToString());
        charge_cannon_starting_walkspeed = float.Parse(gameinfo["charge_cannon_starting_walkspeed"].ToString());
        charge_cannon_walkspeed_increase = float.Parse(gameinfo["charge_cannon_walkspeed_increase"].ToString());
        charge_cannon_starting_ROF = float.Parse(gameinfo["charge_cannon_starting_ROF"].ToString());
        charge_cannon_ROF_increase = float.Parse(gameinfo["charge_cannon_ROF_increase"].ToString());
        charge_cavalry_starting_health = float.Parse(gameinfo["charge_cavalry_starting_health"].ToString());
        charge_cavalry_starting_damage = float.Parse(gameinfo["charge_cavalry_starting_damage"].ToString());
        charge_cavalry_starting_walkspeed = float.Parse(gameinfo["charge_cavalry_starting_walkspeed"].ToString());
        charge_cavalry_starting_ROF = float.Parse(gameinfo["charge_cavalry_starting_ROF"].ToString());
        charge_cavalry_health_increase = float.Parse(gameinfo["charge_cavalry_health_increase"].ToString());
        charge_cavalry_damage_increase = float.Parse(gameinfo["charge_cavalry_damage_increase"].ToString());
        charge_cavalry_walkspeed_increase = float.Parse(gameinfo["charge_cavalry_walkspeed_increase"].ToString());
        charge_cavalry_ROF_increase = float.Parse(gameinfo["charge_cavalry_ROF_increase"].ToString());
        hill_officer_starting_health = float.Parse(gameinfo["hill_officer_starting_health"].ToString());
        hill_officer_health_increase = float.Parse(gameinfo["hill_officer_health_increase"].ToString());
        hill_officer_starting_damage = float.Parse(gameinfo["hill_officer_starting_damage"].ToString());
        hill_officer_damage_increase = float.Parse(gameinfo["hill_officer_damage_increase"].ToString());
        hill_officer_starting_walkspeed = float.Parse(gameinfo["hill_officer_starting_walkspeed"].ToString());
        hill_officer_walkspeed_increase = float.Parse(gameinfo["hill_officer_walkspeed_increase"].ToString());
        hill_officer_starting_ROF = float.Parse(gameinfo["hill_officer_starting_ROF"].ToString());
        hill_officer_ROF_increase = float.Parse(gameinfo["hill_officer_ROF_increase"].ToString());
        hill_soldier_starting_health = float.Parse(gameinfo["hill_soldier_starting_health"].ToString());
        hill_soldier_health_increase = float.Parse(gameinfo["hill_soldier_health_increase"].ToString());
        hill_soldier_starting_damage = float.Parse(gameinfo["hill_soldier_starting_damage"].ToString());
        hill_soldier_damage_increase = float.Parse(gameinfo["hill_soldier_damage_increase"].ToString());
        hill_soldier_starting_walkspeed = float.Parse(gameinfo["hill_soldier_starting_walkspeed"].ToString());
        hill_soldier_walkspeed_increase = float.Parse(gameinfo["hill_soldier_walkspeed_increase"].ToString());
        hill_soldier_starting_ROF = float.Parse(gameinfo["hill_soldier_starting_ROF"].ToString());
        hill_soldier_ROF_increase = float.Parse(gameinfo["hill_soldier_ROF_increase"].ToString());
        hill_soldier_starting_runspeed = float.Parse(gameinfo["hill_soldier_starting_runspeed"].ToString());
        hill_soldier_runspeed_increase = float.Parse(gameinfo["hill_soldier_runspeed_increase"].ToString());
        hill_cannon_starting_health = float.Parse(gameinfo["hill_cannon_starting_health"].ToString());
        hill_cannon_health_increase = float.Parse(gameinfo["hill_cannon_health_increase"].ToString());
        hill_cannon_starting_damage = float.Parse(gameinfo["hill_cannon_starting_damage"].ToString());
        hill_cannon_damage_increase = float.Parse(gameinfo["hill_cannon_damage_increase"].ToString());
        hill_cannon_starting_walkspeed = float.Parse(gameinfo["hill_cannon_starting_walkspeed"].ToString());
        hill_cannon_walkspeed_increase = float.Parse(gameinfo["hill_cannon_walkspeed_increase"].ToString());
        hill_cannon_starting_ROF = float.Parse(gameinfo["hill_cannon_starting_ROF"].ToString());
        hill_cannon_ROF_increase = float.Parse(gameinfo["hill_cannon_ROF_increase"].ToString());
        hill_cavalry_starting_health = float.Parse(gameinfo["hill_cavalry_starting_health"].ToString());
        hill_cavalry_starting_damage = float.Parse(gameinfo["hill_cavalry_starting_damage"].ToString());
        hill_cavalry_starting_walkspeed = float.Parse(gameinfo["hill_cavalry_starting_walkspeed"].ToString());
        hill_cavalry_starting_ROF = float.Parse(gameinfo["hill_cavalry_starting_ROF"].ToString());
        hill_cavalry_health_increase = float.Parse(gameinfo["hill_cavalry_health_increase"].ToString());
        hill_cavalry_damage_increase = float.Parse(gameinfo["hill_cavalry_damage_increase"].ToString());
        hill_cavalry_walkspeed_increase = float.Parse(gameinfo["hill_cavalry_walkspeed_increase"].ToString());
        // Hill cavalry ROF increase is the final lookup, so returning normally means every key
        // above was present and parsed.
        hill_cavalry_ROF_increase = float.Parse(gameinfo["hill_cavalry_ROF_increase"].ToString());
        


    }

    //Global variables
    //--- Local Variables---
    public static bool isDebugString = true;

    /// <summary>
    /// adShowCount starts at 0 and showChartboost at true; no method in this class reads or changes
    /// either.
    /// </summary>
    public static int adShowCount = 0;
    public static bool showChartboost = true;

    //XP level curve
    public static int[] xpLevels = new int[] { 50, 80, 120, 160, 200, 240, 300, 400, 550, 700, 950, 1200, 1500, 1800, 2200, 3000, 3600, 4500, 6000, 7800, 9800, 12000, 15000, 18000, 22000, 25000, 28500, 30000, 34000, 38000 };
    // For tracking screens
    public static string currentScreen = string.Empty;
    /// <summary>
    /// isInGame starts false; no method in this class sets it.
    /// </summary>
    public static bool isInGame = false;
    /// <summary>
    /// Created with the class, so it is an empty map rather than null unless reassigned.
    /// </summary>
    public static Dictionary<string, string> testDict = new Dictionary<string, string>();
    public static string secretKey = string.Empty;

    /// <summary>
    /// Pause flag starting false; nothing in this class reads or writes it.
    /// </summary>
    public static bool gamePause = false;

    //for control type
    public static bool showTouchArea = false;
    /// <summary>
    /// controltype starts as "circle" and showTouchArea as false; OnAwake can force showTouchArea
    /// false from the "showtoucharea" preference but never sets it true.
    /// </summary>
    public static string controltype = "circle";

    /// <summary>
    /// Guard for OnAwake's first-call block; private, so only OnAwake can set it, and no code here
    /// sets it back to false.
    /// </summary>
    private static bool isAwake = false;
    /// <summary>
    /// Starts at 1; no method in this class changes it.
    /// </summary>
    public static int userGroup = 1;

    // Toggle to remove ads and implement ad payments.
    public static bool removeads = false;
    /// <summary>
    /// removeads, triplegains, extralevels and megapack all start false, and no method in this
    /// class sets them.
    /// </summary>
    public static bool triplegains = false;
    public static bool extralevels = false;
    public static bool megapack = false;

    /// <summary>
    /// Default wave count of 500, replaced by SetVars from the totalWaves key.
    /// </summary>
    public static int totalWaves = 500;

    //IAP

    public static bool isPaid = false;
    /// <summary>
    /// Payment names; the ios titles further down use the same six strings in the same order.
    /// </summary>
    public static string iapFirstPaymentName = "sack";
    public static string iapSecondPaymentName = "saddlebag";
    public static string iapThirdPaymentName = "chest";
    public static string iapFourthPaymentName = "wagon";
    public static string iapFifthPaymentName = "stagecoach";
    public static string iapSixthPaymentName = "train";

    public static string iapSackdiamondsName = "sackdia";
    /// <summary>
    /// Amount for the sackdia item, fixed at 300; SetVars does not read it.
    /// </summary>
    public static int iapSackDiaAmount = 300;

    /// <summary>
    /// Six amounts rising from 400 to 100000; SetVars overwrites each from its matching iap key, so
    /// these declared values hold only until JSON loads.
    /// </summary>
    public static int iapFirstPayAmount = 400;
    public static int iapSecondPayAmount = 1000;
    public static int iapThirdPayAmount = 3000;
    public static int iapFourthPayAmount = 10000;
    public static int iapFifthPayAmount = 30000;
    public static int iapSixthPayAmount = 100000;


    //-----Various IAP Properties------
    // Free Application Properties
    public static string freeBundlePrefix = "com.calnotix.waterloo.";

    // Use the current bundle prefix for the rest of the code
    public static string bundlePrefix = freeBundlePrefix;

    //IOS Only Show All Bundlelist
    public static string iosFirstPaymentTitle = "sack";
    /// <summary>
    /// iOS titles, matching the iap payment names one for one.
    /// </summary>
    public static string iosSecondPaymentTitle = "saddlebag";
    public static string iosThirdPaymentTitle = "chest";
    public static string iosFourthPaymentTitle = "wagon";
    public static string iosFifthPaymentTitle = "stagecoach";
    public static string iosSixthPaymentTitle = "train";

    /// <summary>
    /// Each ios amount is exactly twice the declared iap amount at the same position, 800 against
    /// 400 through 200000 against 100000; SetVars changes the iap amounts only, so after JSON loads
    /// that two-to-one relation may no longer hold.
    /// </summary>
    public static int iosFirstPayAmount = 800;
    public static int iosSecondPayAmount = 2000;
    public static int iosThirdPayAmount = 6000;
    public static int iosFourthPayAmount = 20000;
    public static int iosFifthPayAmount = 60000;
    public static int iosSixthPayAmount = 200000;

}
