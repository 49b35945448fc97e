using UnityEngine;

[System.Serializable]

public class classGun : MonoBehaviour { //the player's gun, whose state the targets read
	/// <summary>
	/// Either flag set holds every target still, as the tests check.
	/// </summary>
	public static bool isPaused = false; //if game is paused
	public static bool isStoped = false; //if game is stopped
}
