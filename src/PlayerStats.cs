/*
 * Serializable set of labels showing a player's username, alive state, kills and deaths.
 */
using UnityEngine;

[System.Serializable]
public class PlayerStats {
	public UILabel username;
	public UILabel alive;
	public UILabel kill;
	public UILabel death;
}
