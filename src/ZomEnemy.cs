/*
 * Drives an enemy that chases the object tagged Player with a NavMeshAgent and attacks it once
 * closer than minDist. Start caches the player transform, agent, Animation and the player's
 * energymenager, and Update and the other methods rely on these. Each frame Update picks between
 * Walk and Attack; the attack branch also handles sound and turns on GUIManager's left and right
 * objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

public class ZomEnemy : MonoBehaviour {

	private static ZomEnemy instance;

	public static ZomEnemy Instance{get{return instance;}}

	void Awake(){
		// Every Awake overwrites the static, so Instance is the enemy that awoke last.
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
				for (int i = 0; i < SoundManager.Instance.s1.Length; i++)
				{
					SoundManager.Instance.s1[i].Pause();	
				}
				// Index 3 requires s1 to hold at least four sources.
				SoundManager.Instance.s1[3].Play();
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
		anim.Play ("walk");
		
		
	}

	public void Attack (){


		if (playerHealth.playerenergy > 0) {
			playerHealth.hit ();
		}
		// Walk re-enables the agent once the player is beyond minDist.
		nav.enabled = false;
		anim.Play ("attack");
	
	}
	public void Dead ()
	{
		// Each call adds one kill to this run's count; GameOver keeps the best.
		energymenager.Instance.currentkills++;
		Debug.Log(energymenager.Instance.currentkills + "Killed");
		gameObject.GetComponent<bl_MiniMapItem>().HideItem();
		gameObject.SetActive(false);
		nav.enabled = false;
		anim.Play ("back_fall");
	}
}
