// Stand-in for GQFbListener, the game server's player account: keeps and logs what it is sent; no server is called.
using UnityEngine;

public class GQFbListener : MonoBehaviour
{
	// the last values sent
	public int coins;
	public int xp;
	public int level;
	public int diamonds;
	public int cannonAmmoUsed;
	public int gatlingAmmoUsed;
	public int healthPacksUsed;
	public int mortarUsed;

	// the amounts the account holds when the level starts
	public void Start ()
	{
		Global.player_prev_ammo_amount = Global.player_ammo_amount;
		Global.player_prev_gatling_ammo_amount = Global.player_gatling_ammo_amount;
		Global.player_prev_health_pack_amount = Global.player_health_pack_amount;
		Global.player_prev_mortar_amount = Global.player_mortar_amount;
	}

	public void UpdateCoins (int coins, int xp, int level)
	{
		this.coins = coins;
		this.xp = xp;
		this.level = level;
		Debug.Log ("Account: coins " + coins + ", xp " + xp + ", level " + level);
	}

	public void UpdateDiamonds (int diamonds)
	{
		this.diamonds = diamonds;
		Debug.Log ("Account: diamonds " + diamonds);
	}

	public void ReduceCannonAmmo ()
	{
		cannonAmmoUsed = Used (ref Global.player_prev_ammo_amount, Global.player_ammo_amount, "cannon ammo");
	}

	public void ReduceGatlingAmmo ()
	{
		gatlingAmmoUsed = Used (ref Global.player_prev_gatling_ammo_amount, Global.player_gatling_ammo_amount, "gatling ammo");
	}

	public void ReduceHealthPacks ()
	{
		healthPacksUsed = Used (ref Global.player_prev_health_pack_amount, Global.player_health_pack_amount, "health packs");
	}

	public void ReduceMortar ()
	{
		mortarUsed = Used (ref Global.player_prev_mortar_amount, Global.player_mortar_amount, "mortars");
	}

	// what was used since the last call; the account moves on to the current amount
	static int Used (ref int prev, int now, string what)
	{
		int used = prev - now;
		prev = now;
		Debug.Log ("Account: " + what + " used " + used);
		return used;
	}
}
