/*
 * Drives an enemy that follows the object tagged Player with a NavMeshAgent and attacks it when
 * closer than minDist. Start caches the player transform, agent, Animation and the player's
 * energymenager for use by every later call. Update compares the distance each frame: in range it
 * keeps s1[3] sounding, calls Attack and turns on GUIManager's left and right objects; otherwise
 * it calls Walk.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

public class ZomEnemy1 : MonoBehaviour {

	private static ZomEnemy1 instance;

	public static ZomEnemy1 Instance{get{return instance;}}

	void Awake(){
		instance = this;
	}

	Transform player;
	Animation anim;
	NavMeshAgent nav;
	public float minDist = 3;
	private bool playerinrange;
	private bool alert;
	public bool zomDead = false;
	private energymenager playerHealth;
	public int attackDamage = 1;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		nav = GetComponent <NavMeshAgent> ();
		anim = GetComponent <Animation> ();
		playerHealth = player.GetComponent <energymenager> ();
	}
	
	// Update is called once per frame
	void Update () {
		float dist = Vector3.Distance (gameObject.transform.position, player.transform.position);
		if (gameObject)
		{
			if (dist < minDist) {	
			
				// Starts s1[3] in range unless it is already playing; other s1 sounds keep playing.
				if (!SoundManager.Instance.s1[3].isPlaying) {
					SoundManager.Instance.s1[3].Play();
				}
				Attack ();
				GUIManager.Instance.left.SetActive(true);
				GUIManager.Instance.right.SetActive(true);
					
			} else {
				Walk ();
			}
		}
		else
		{
			Dead ();
		}
	}



	public void Walk(){
		nav.enabled = true;
		nav.SetDestination (player.position);
		anim.Play ("Walk_2");
		
		
	}

	public void Attack (){


		// hit runs on every in-range frame while playerenergy stays above zero.
		if (playerHealth.playerenergy > 0) {
			playerHealth.hit ();
		}
		nav.enabled = false;
		anim.Play ("Attack_1");
	
	}
	public void Dead ()
	{
		energymenager.Instance.currentkills++;
		Debug.Log(energymenager.Instance.currentkills + "Killed");
		gameObject.GetComponent<bl_MiniMapItem>().HideItem();
		// Deactivating the object stops its later Update calls.
		gameObject.SetActive(false);
		nav.enabled = false;
		anim.Play ("Dead_1_Faling_Front");
	}
}
