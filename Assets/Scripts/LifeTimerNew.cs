using UnityEngine;
using System.Collections;

public class LifeTimerNew : MonoBehaviour
{
	public int maxLives = 5;
	public float lifeInterval = 1800.0f;	// seconds for one life to come back

	public void Start ()
	{
		RefillLives ();
	}

	public void Update ()
	{
		RefillLives ();
	}

	public void UseLife ()
	{
		// Refilling first makes the count current before one life is spent.
		RefillLives ();
		int lives = PlayerPrefs.GetInt ("lifeamount");
		// With no lives left, nothing is spent.
		if (lives <= 0)
			return;
		if (lives >= maxLives) {
			// the clock for the next life starts when a full stock is first used
			PlayerPrefs.SetString ("lifetime", Global.UpdateTime ().ToString ());
		}
		PlayerPrefs.SetInt ("lifeamount", lives - 1);
	}

	void RefillLives ()
	{
		// The time from Global.UpdateTime is treated as ticks, as the TicksPerSecond conversion
		// below shows.
		long now = Global.UpdateTime ();
		string stored = PlayerPrefs.GetString ("lifetime", "");
		if (stored == "") {
			// a new player starts full
			PlayerPrefs.SetInt ("lifeamount", maxLives);
			PlayerPrefs.SetString ("lifetime", now.ToString ());
			return;
		}

		int lives = PlayerPrefs.GetInt ("lifeamount");
		if (lives >= maxLives)
			return;

		long since;
		// A stamp that cannot be parsed or lies in the future restarts the clock without granting
		// a life.
		if (!long.TryParse (stored, out since) || since > now) {
			PlayerPrefs.SetString ("lifetime", now.ToString ());
			return;
		}

		long interval = (long)(lifeInterval * System.TimeSpan.TicksPerSecond);
		if (interval <= 0)
			return;

		// With 1800 s, the interval is 18,000,000,000 ticks. After 75 minutes, gained is 2 and the
		// leftover 15 minutes carry over.
		long gained = (now - since) / interval;
		if (gained <= 0)
			return;

		// Reaching the maximum drops any leftover time; UseLife restarts the clock when a full
		// stock is next spent.
		if (lives + gained >= maxLives) {
			lives = maxLives;
			since = now;
		} else {
			lives += (int)gained;
			since += gained * interval;	// keep the remainder towards the next life
		}
		PlayerPrefs.SetInt ("lifeamount", lives);
		PlayerPrefs.SetString ("lifetime", since.ToString ());
	}
}
