/*
 * Each frame, enables exactly one of two enemy scripts by distance: AIscript when enemy and player
 * are within enemyActivationDistance, inclusive, and patrolScript otherwise.
 */
using UnityEngine;


public class PlayerProximitySwitch: MonoBehaviour {

	public PatrolJavaScript patrolScript;
	public RunPatrolJavaScript AIscript;
	public Transform player;
	public Transform enemy;
	public int enemyActivationDistance=30;
	
	public virtual void Start () {
		// Looked up by tag once; Update then reads player every frame.
		player = GameObject.FindWithTag("Player").transform;
		if(player!=null)
			Debug.Log("Player found");
	}
	
	public virtual void Update () {
		if(Vector3.Distance(enemy.position, player.position) <= enemyActivationDistance){
			patrolScript.enabled=false;
			AIscript.enabled=true;
		}
		else{
			patrolScript.enabled=true;
			AIscript.enabled=false;
		}
	}
}
