/*
 * Handles the level's UI. It records the current screen in Global, derives the XP level, fills the
 * results labels and handles button messages.
 */
using UnityEngine;
using System.Collections;

public class Manager : MonoBehaviour
{
	public UILabel coinsGainLabel;
	public UILabel xpGainLabel;
	public GameObject backButton;

	public void SetCurrentScreen (string screen)
	{
		Global.currentScreen = screen;
	}

	public void UpdateXPLevel ()
	{
		int level = 0;
		// The loop stops at the first threshold not reached. With thresholds {100, 300} and 150 XP
		// the level is 1, and XP at or past the last threshold gives the array's length.
		while (level < Global.xpLevels.Length && Global.currentXP >= Global.xpLevels[level]) {
			level++;
		}
		Global.currentLevel = level;
	}

	public void ResultsScreen (int coins, int xp)
	{
		coinsGainLabel.text = coins.ToString ();
		xpGainLabel.text = xp.ToString ();
	}

	public void ButtonPressed (string str)
	{
		switch (str) {
		case "unhidebackbutton":
			backButton.SetActive (true);
			break;
		}
	}
}
