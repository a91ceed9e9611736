/*
 * Controls an enemy by its distance to the player. Out of activation range the rigidbody is
 * frozen, beyond attackDist the enemy turns and moves toward the player, and within it the enemy
 * attacks. Each frame it also shows the one of Health1 to Health4 that matches enemyHealth and, at
 * zero or below, hides EnemyDestroy and spawns short-lived ragdolls. Attack lowers
 * playerHealth.PlayerDie and schedules ZombieHitPlayer, whose sound clears isZombieHit.
 * enemyHealth, healthBar and the activation distance are static, so all instances share them.
 */
using UnityEngine;


public class StaticEnemyAI : MonoBehaviour {

	public GameObject Regdoll;
	public GameObject Health1;
	public GameObject Health2;
	public GameObject Health3;
	public GameObject Health4;
	public bool instRagDoll =true;
	public bool blood_Bool;
	public Transform EnemyPos;
	public GameObject bloodEffect;
	public GameObject family;
	public GameObject bloodEffect1;
	
	public int sodaHealth = 9;
	/// <summary>
	/// Shared by every instance; each instance's Start sets it back to 100.
	/// </summary>
	public static int enemyHealth;
	public AnimationClip deathAnim;
	public AnimationClip runAnim;
	public AnimationClip idleAnim;
	public AnimationClip attackAnim;
	public AudioClip enemyAudio;
	public AudioClip zombieAttack1;
	public AudioClip zombieAttack2;
	public Transform player;
	public Transform model;
	Transform _me;
	public Transform enemyForDist;
	public Transform playerForDist;
	public static int enemyActivationDistance=60;
	public Transform checkHitByEnemy;
	public Transform flamePos;
	public Transform playerh;
	float tempspeed;
	public float localSpeed = 5f;
	public float attackDist = 5;
	float time;
	float alpha;
	public float x=2;
	bool isZombieHit;
	bool isZombieRun;
	public static bool isZombieHitPlayer;
	public static bool isDrawBloodTexture;
	public static bool  healthBar;
	public static bool  playerhealth;
	public bool deathOnce=false;
	public GameObject EnemyDestroy;
	public GameObject oposite;
	public GameObject flame;
	public GameObject family1;

	public Animation anim;
	
	public virtual void Start () {
		family1.SetActive(false);
		 anim = GetComponent<Animation>();
		enemyHealth=100;
		gameObject.rigidbody.useGravity=true;
		// Find a player for the enemy
		player = GameObject.Find("Player").transform;		
		playerForDist = GameObject.FindWithTag("Player").transform;		
		// Store original speed in temp
		tempspeed = localSpeed;
		
	
		// My transform component (for costs reasons)
		
	
		if (!_me) _me = transform;
		// Animation Settings
		
		model.animation[attackAnim.name].wrapMode = WrapMode.Loop;	
		model.animation[idleAnim.name].wrapMode = WrapMode.Once;
		model.animation[deathAnim.name].wrapMode = WrapMode.Once; 
		
	}
	
	public virtual void Update () {
		// Read before this frame's range test, so it holds the last value written by any instance:
		// true only when the player was inside attackDist, since the chase branch clears it.
		if(healthBar){
			// Only the exact values 100, 80, 40 and 20 switch the display; any other value, such
			// as 60 or 90, leaves the last shown object active.
			if(enemyHealth==100){
				Health1.SetActive(true);Health2.SetActive(false);
				Health3.SetActive(false);Health4.SetActive(false);
			}			
			if(enemyHealth==80){
				Health2.SetActive(true);Health1.SetActive(false);
				Health3.SetActive(false);Health4.SetActive(false);
			}
			if(enemyHealth==40){
				Health3.SetActive(true);Health2.SetActive(false);
				Health1.SetActive(false);Health4.SetActive(false);
			}
			if(enemyHealth==20){
				Health4.SetActive(true);Health3.SetActive(false);
				Health2.SetActive(false);Health1.SetActive(false);
			}			
		}
		
		
		if(enemyHealth<=0){
			family1.SetActive(true);		
			EnemyDestroy.SetActive(false);
			// resetFlag clears instRagDoll and setFlag restores it 2 s later, so while health
			// stays at or below zero, at most one ragdoll spawns every 2 s, and each lasts 5 s.
			if(instRagDoll){
				var ragdoll = Instantiate(Regdoll, EnemyPos.transform.position,EnemyPos.transform.rotation);
				Destroy(ragdoll, 5);
				resetFlag();
				Invoke("setFlag",2);
			}
		}
		
		
		// Out of range the body is fully frozen.
		if(Vector3.Distance(playerForDist.position, enemyForDist.position) > enemyActivationDistance){
			rigidbody.constraints=RigidbodyConstraints.FreezeAll;
		}
		else{
			
			// Locks only vertical position, which also releases a FreezeAll that Attack left on an
			// earlier frame.
			rigidbody.constraints=RigidbodyConstraints.FreezePositionY;
			healthBar= true;
			playerhealth=true;
			if(Vector3.Distance(_me.position, player.position) > attackDist){
				  family.SetActive(false);
				gameObject.rigidbody.useGravity=true;
				healthBar= false;
				model.animation.Stop(attackAnim.name);
				// Restore original speed
				localSpeed = tempspeed;
				isZombieHitPlayer=false;
				// Each frame covers deltaTime*9 of the remaining turn, about 15% at 60 fps; the
				// next line keeps only yaw.
				model.rotation= Quaternion.Slerp(model.rotation , Quaternion.LookRotation(player.position-model.position) , Time.deltaTime*9);

          		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
 				var fwd = model.TransformDirection(0, 0,localSpeed);
				// Moves localSpeed units per second along the facing; the default 5 at 60 fps
				// gives about 0.083 per frame.
				rigidbody.MovePosition(rigidbody.position + fwd * Time.deltaTime);
				model.animation.Play(runAnim.name);
			}
			else if(Vector3.Distance(_me.position, player.position) <= attackDist){
				
				family.SetActive(true);
		 
				// Stop moving forward
				localSpeed = 0; 
				
				if(model.animation.IsPlaying(deathAnim.name)){ model.animation.Stop(attackAnim.name); 
				}
				if(model.animation.IsPlaying("Death")){ model.animation.Stop(attackAnim.name); 
				}
				
				
				if(model.animation.IsPlaying("MG_Die_on_back")){
					model.animation.Stop(attackAnim.name);
				}
				
				
				
				if(model.animation.IsPlaying("MG_Die_on_back")){
					model.animation.Stop(attackAnim.name);
				}
				// True unless both death clips are playing; Attack returns early if either one is.
				if(!(model.animation.IsPlaying(deathAnim.name))||!(model.animation.IsPlaying("Death"))){ 
					Attack(); 
				}
				
				
			
			}
			
			else{
				// Default weaponLayer
			model.animation[attackAnim.name].layer=-1;
			model.animation[deathAnim.name].layer=-1;
			localSpeed = tempspeed;
			
			}
		}
		
		
		// Runs after the range branches only within attackDist, where localSpeed is 0, so only
		// rotation changes; the chase branch turns and moves the enemy itself, and out of range it
		// stays still and silent.
		if(Vector3.Distance(_me.position, player.position) <= attackDist){
		gameObject.rigidbody.useGravity=true;
		// Set weaponLayer to 1
		model.animation[attackAnim.name].layer = 1;
		model.rotation= Quaternion.Slerp(model.rotation , Quaternion.LookRotation(player.position-model.position) , Time.deltaTime*9);
		 model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		 var fwdStep = model.TransformDirection(0, 0,localSpeed);
		rigidbody.MovePosition(rigidbody.position + fwdStep * Time.deltaTime);
		model.animation.Play(runAnim.name);
		isZombieRun=false; 
		// If Attack ran this frame without returning early, it has already set isZombieHit with
		// its 0.5 s delay, so this 1.2 s schedule applies only otherwise.
		if(!isZombieHit){ 
			isZombieHit=true;
			Invoke("ZombieHitPlayer",1.2f);
		} 	
		}
	}
	
	public virtual void resetFlag(){
		instRagDoll=false;
	}
	
	public virtual void setFlag(){
		instRagDoll=true;
	}
	
	public virtual void ZombieHitPlayer() {
		
		// The int Random.Range excludes its maximum, so j is 0 or 1, and each clip plays about
		// half the time.
		int j = Random.Range(0, 2);
		
		if(j==0)
			audio.PlayOneShot(zombieAttack1,2);
		else
			audio.PlayOneShot(zombieAttack2,2);
				
		// Clearing the flag lets Update or Attack queue the next sound, so at most one sound is
		// pending.
		isZombieHit=false;
   }
   
   public virtual void Attack(){
   		// Set on every call, so blood spawns on each attacking frame.
   		blood_Bool=true;
		if((model.animation.IsPlaying(deathAnim.name))||(model.animation.IsPlaying("Death")))
			return;

		model.animation.Play(attackAnim.name);
		if(blood_Bool){
			Instantiate(bloodEffect, bloodEffect1.transform.position, transform.rotation);
		}
		rigidbody.constraints= RigidbodyConstraints.FreezeAll;
		// The int cast truncates toward zero: from 100 the result is 99, and from 0 it stays 0.
		playerHealth.PlayerDie=(int)(playerHealth.PlayerDie-0.05f);
		
		// Set weaponLayer to 1
		model.animation[attackAnim.name].layer = 1;
		
	// Adjust the character's rotation to make him aim at the target all the time
		model.rotation= Quaternion.Slerp(model.rotation , Quaternion.LookRotation(player.position-model.position) , Time.deltaTime*9);
		 model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		// localSpeed is 0 whenever Update calls this, so the step is zero and only the turn takes
		// effect.
		var fwd = model.TransformDirection(0, 0,localSpeed);
		rigidbody.MovePosition(rigidbody.position + fwd * Time.deltaTime);
		model.animation.Play(runAnim.name);
		isZombieRun=false; 
		if(!isZombieHit){ 
			isZombieHit=true;
			Invoke("ZombieHitPlayer",0.5f);
		} 
   } 

	public  void ForDrawingBloodTexture(){	
	}
   
   public virtual void healthincrease() {
   
    Invoke("aya",0.1f);
   
   }


}
