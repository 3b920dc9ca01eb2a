using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the Player camera's field of view from the zoom scrollbar: 0 gives 60, 1 gives 10.
/// </summary>
public class zoommanager : MonoBehaviour {

	private static zoommanager instance;

	public static zoommanager Instance{get{return instance;}}

	public GameObject Slider;
	Camera cam;

	void Awake(){
		instance = this;
	}

	public void GetPlayer(){
		cam = GameObject.FindGameObjectWithTag ("Player").GetComponent<Camera> ();
	}

	void Update () {
		if (cam) {
			cam.fieldOfView = 60 - 50 * Slider.GetComponent<Scrollbar> ().value;
		}
	}
}
