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
		cannonAmmoUsed = Global.player_prev_ammo_amount - Global.player_ammo_amount;
		Global.player_prev_ammo_amount = Global.player_ammo_amount;
		Debug.Log ("Account: cannon ammo used " + cannonAmmoUsed);
	}

	public void ReduceGatlingAmmo ()
	{
		gatlingAmmoUsed = Global.player_prev_gatling_ammo_amount - Global.player_gatling_ammo_amount;
		Global.player_prev_gatling_ammo_amount = Global.player_gatling_ammo_amount;
		Debug.Log ("Account: gatling ammo used " + gatlingAmmoUsed);
	}

	public void ReduceHealthPacks ()
	{
		healthPacksUsed = Global.player_prev_health_pack_amount - Global.player_health_pack_amount;
		Global.player_prev_health_pack_amount = Global.player_health_pack_amount;
		Debug.Log ("Account: health packs used " + healthPacksUsed);
	}

	public void ReduceMortar ()
	{
		mortarUsed = Global.player_prev_mortar_amount - Global.player_mortar_amount;
		Global.player_prev_mortar_amount = Global.player_mortar_amount;
		Debug.Log ("Account: mortars used " + mortarUsed);
	}
}
