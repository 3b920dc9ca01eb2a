/*
 * Tracks the player's energy and health kits in a level. Start reads the saved kit count (2 when
 * none is saved) and shows kits and energy on GUIManager. Each hit takes one point, plays the
 * heartbeat at 30 or less and calls GameOver at 0 or below.
 */
using UnityEngine;

/// <summary>
/// The player's energy, health kits and kill counts; sits on the Player.
/// </summary>
public class energymenager : MonoBehaviour {

	private static energymenager instance;

	public static energymenager Instance{get{return instance;}}

	public int playerenergy = 100;
	public int HealthKits;
	public int bestkills, currentkills, rewardSurvl;

	void Awake(){
		instance = this;
	}

	void Start () {
		HealthKits = PlayerPrefs.GetInt ("Kits", 2);
		GUIManager.Instance.Health1.SetActive (HealthKits >= 1);
		GUIManager.Instance.Health2.SetActive (HealthKits >= 2);
		GUIManager.Instance.HealthPercentage.text = playerenergy + "%";
	}

	public void hit(){
		playerenergy--;
		GUIManager.Instance.HealthPercentage.text = playerenergy + "%";
		if (playerenergy <= 30) {
			SoundManager.Instance.s1[2].Play ();
		}
		if (playerenergy <= 0) {
			GUIManager.Instance.GameOver ();
		}
	}
}
