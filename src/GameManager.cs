using UnityEngine;

/// <summary>
/// Holds the game's screen state, which GUIManager reads every frame; kept across scenes.
/// </summary>
public class GameManager : MonoBehaviour {

	private static GameManager instance;

	public static GameManager Instance{get{return instance;}}

	public enum MainStates { MENU, GAME, PAUSE, GAMEOVER, MISSIONCOMPLETE, OPTIONS, WEAPONS, LEVELS, MODES, QUIT, LOAD }

	public MainStates mainstate = MainStates.MENU;

	void Awake(){
		instance = this;
		DontDestroyOnLoad (gameObject);
	}
}
