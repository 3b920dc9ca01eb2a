using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Aims, shoots, zooms and switches the held gun; sits on the Player. guns: 0 the default gun,
/// 1 Sam47, 2 Colt15, 3 SR70, unlocked by "GunUnlock1" to "GunUnlock3".
/// </summary>
public class GunHanddle : MonoBehaviour {

	public static GunHanddle instance;

	public GameObject[] guns;
	public float turnSpeed = 30;
	public float range = 100;
	private int held;

	void Awake(){
		instance = this;
	}

	// Tilt when "Controls" is 0, the joystick when it is 1: x turns left and right, y up and down.
	void Update () {
		float x = Input.acceleration.x, y = Input.acceleration.y;
		if (PlayerPrefs.GetInt ("Controls") == 1) {
			var stick = GUIManager.Instance.joystick.GetComponent<CnControls.SimpleJoystick> ();
			x = stick.Horizontal;
			y = stick.Vertical;
		}
		transform.Rotate (-y * turnSpeed * Time.deltaTime, x * turnSpeed * Time.deltaTime, 0);
	}

	public void Shoot(){
		SoundManager.Instance.s1[4].Play ();
		RaycastHit hit;
		if (!Physics.Raycast (transform.position, transform.forward, out hit, range)) {
			return;
		}
		ZomEnemy zombie = hit.collider.GetComponentInParent<ZomEnemy> ();
		ZomEnemy1 zombie1 = hit.collider.GetComponentInParent<ZomEnemy1> ();
		if (!zombie && !zombie1) {
			return;
		}
		if (hit.collider.gameObject.name == "Head") {
			GUIManager.Instance.HeadShotReward ();
			GUIManager.Instance.HeadShotmsg.SetActive (true);
		} else {
			GUIManager.Instance.bodyShotReward ();
		}
		if (zombie) {
			zombie.Dead ();
		} else {
			zombie1.Dead ();
		}
		if (FindObjectsOfType<ZomEnemy> ().Length + FindObjectsOfType<ZomEnemy1> ().Length == 0) {
			GUIManager.Instance.MissionComplete ();
		}
	}

	public void ZoomToggle(){
		bool on = !GUIManager.Instance.Zoomimg.activeSelf;
		GUIManager.Instance.Zoomimg.SetActive (on);
		zoommanager.Instance.Slider.GetComponent<Scrollbar> ().value = on ? 1 : 0;
	}

	public void SwitchGun(){
		for (int i = 1; i <= guns.Length; i++) {
			int next = (held + i) % guns.Length;
			if (next == 0 || PlayerPrefs.GetInt ("GunUnlock" + next) == 1) {
				held = next;
				break;
			}
		}
		for (int i = 0; i < guns.Length; i++) {
			guns[i].SetActive (i == held);
		}
	}
}
