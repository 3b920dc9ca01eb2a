using UnityEngine;

/// <summary>
/// The game's audio, kept across scenes. m1 is music (0 menu, 1 game); s1 is sounds (0 button
/// click, 1 ambience, 2 low-health heartbeat, 3 zombie attack, 4 gun shot, 5 and 6 other level sounds).
/// </summary>
public class SoundManager : MonoBehaviour {

	private static SoundManager instance;

	public static SoundManager Instance{get{return instance;}}

	public AudioSource[] m1, s1;

	void Awake(){
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void onButtonClick(){
		s1[0].Play ();
	}
}
