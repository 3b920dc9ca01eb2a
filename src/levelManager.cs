using UnityEngine;

/// <summary>
/// The coin total of a level scene, read from "Coins" when the level starts.
/// </summary>
public class levelManager : MonoBehaviour {

	private static levelManager instance;

	public static levelManager Instance{get{return instance;}}

	public int coins02;

	void Awake(){
		instance = this;
	}

	void Start () {
		coins02 = PlayerPrefs.GetInt ("Coins");
	}
}
