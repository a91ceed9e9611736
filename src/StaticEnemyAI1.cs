/*
 * Drives one enemy that has its own enemyHealth: at zero or below, it plays the death clip,
 * destroys EnemyDestroy after a delay and disables itself. Otherwise a pause freezes it and a dead
 * player leaves it idle. By distance, it is frozen out of range, chases beyond attackDist, or
 * calls Attack within it. Attack turns the enemy toward the player and schedules ZombieHitPlayer,
 * whose random sound clears isZombieHit so the next sound can be queued.
 */
using UnityEngine;
	
public class StaticEnemyAI1 : MonoBehaviour {

	public AnimationClip deathAnim;
	public AnimationClip idleAnim;
	public AnimationClip attackAnim;
	public AnimationClip runAnim;
	public AnimationClip deathAnimation;
	
	public AnimationClip fireReadyAnim;
	
	float nextFire;
	float fireRate = 0.2f;
	public GameObject damageGO;
	float bulletSpeed=10f;
	public AudioClip zombieFootStep;
	public AudioClip zombieAttack1;
	public AudioClip zombieAttack2;
	public AudioClip playerHit1;
	public Transform player;
	public Transform model;
	Transform _me;
	public Transform enemyForDist;
	public Transform playerForDist;
	/// <summary>
	/// Static, so the one value of 30 applies to every instance.
	/// </summary>
	public static int enemyActivationDistance=30;
	public Transform checkHitByEnemy;
	float tempspeed;
	public float localSpeed = 5f;
	public float attackDist = 5;
	float time;
	float alpha;
	public float sniperOutRange;
	bool isZombieHit;
	bool isZombieRun;
	public static bool isZombieHitPlayer;
	public static bool isDrawBloodTexture;
	public static bool isCameraChange;
	public static bool enemiesStop;
	public GameObject flame;
	public Transform flamePos;
	 
	 public GameObject camera1;
	
	public Vector3 fwd1;
	bool Player_Hit=true;
	
	/// <summary>
	/// Per instance, unlike the static field in StaticEnemyAI; Start sets it to 100, and Update
	/// only tests for zero or below.
	/// </summary>
	public int enemyHealth;
	public GameObject EnemyDestroy;
	
	public virtual void Start () {
		
		// Computed once from the model's facing and speed at Start, so Main's step keeps that
		// direction even after the model turns.
		fwd1 = model.TransformDirection(0, 0,localSpeed);
		enemyHealth=100;
		// Static flags, so each instance's Start resets them for all instances.
		isCameraChange=true;
		enemiesStop=false;
		// Find a player for the enemy
		player = GameObject.FindWithTag("Player").transform;
		playerForDist = GameObject.FindWithTag("Player").transform;
		
		// Store original speed in temp
		tempspeed = localSpeed;
		
	
		// My transform component (for costs reasons)
		
	
		if (!_me) _me = transform;
		
	
		// Animation Settings
		
		
		model.animation[fireReadyAnim.name].wrapMode = WrapMode.Loop;
		model.animation[attackAnim.name].wrapMode = WrapMode.Loop;	
		model.animation[idleAnim.name].wrapMode = WrapMode.Once;
		model.animation[deathAnimation.name].wrapMode = WrapMode.Once; 
		
	}
	
	public virtual void Update () {
		// Runs once: the script then turns itself off, so the death clip and the Destroy are not
		// started again each frame.
		if(enemyHealth<=0){		
			
			
			model.animation.Stop(attackAnim.name);
			model.animation.Play(deathAnimation.name);
			// The 5.5 s delay leaves EnemyDestroy in the scene while the death clip plays.
			Destroy(EnemyDestroy,5.5f);
			enabled = false;
			return;
		}
		
	 	if(GameController.isPause){
			model.animation.Stop();
			rigidbody.constraints= RigidbodyConstraints.FreezeAll;
		}  else if(GameController.playerHealth<=0){
			model.animation.Stop(attackAnim.name);
			model.animation.Play(idleAnim.name);
		}
		else{
			// Freezes fully while the player is out of range, so MovePosition below has no effect
			// then; within range only Y is frozen, which also lifts the freeze of a pause.
			if(Vector3.Distance(playerForDist.position, enemyForDist.position) > enemyActivationDistance){
				rigidbody.constraints=RigidbodyConstraints.FreezeAll;
		}
			else{
				rigidbody.constraints=RigidbodyConstraints.FreezePositionY;
			}
		
			if(Vector3.Distance(_me.position, player.position) > attackDist){
				gameObject.rigidbody.useGravity=true;
				model.animation.Stop(attackAnim.name);
				// Restore original speed
				localSpeed = tempspeed;
				isZombieHitPlayer=false;
				
				// Each frame covers deltaTime*9 of the remaining turn, about 15% at 60 fps; pitch
				// and roll are then dropped so only yaw changes.
				model.rotation= Quaternion.Slerp(model.rotation , Quaternion.LookRotation(player.position-model.position) , Time.deltaTime*9);
	    
          		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
 				var fwd = model.TransformDirection(0, 0,localSpeed);
				// Moves localSpeed units per second along the new facing; the default 5 at 60 fps
				// gives about 0.083 per frame.
				rigidbody.MovePosition(rigidbody.position + fwd * Time.deltaTime);
				model.animation.Play(runAnim.name);
			 
			}

			else if(Vector3.Distance(_me.position, player.position) <= attackDist){
				// Stop moving forward
				localSpeed = 0; 
				
				if(model.animation.IsPlaying("Daying_on_belt")||model.animation.IsPlaying("Daying_on_back")||model.animation.IsPlaying("MG_Die_on_back")||model.animation.IsPlaying("MG_Die_on_back")){ 
					 model.animation.Stop(attackAnim.name);
				}
				
				// Attack here has no death-clip check, so it runs on every in-range frame whatever
				// the check above found.
				Attack(); 
				
				Debug.Log("Function out");
			}
			
			else{
				// Default weaponLayer
				model.animation[attackAnim.name].layer = -1;
			
				localSpeed = tempspeed;
			
			}
		}
	}
	
	public virtual void ZombieHitPlayer() {
		
				// j is 0 or 1, since the int Random.Range excludes 2.
				int j = Random.Range(0, 2);
				
				if(j==0)
					audio.PlayOneShot(zombieAttack1,2);
				else
					audio.PlayOneShot(zombieAttack2,2);
				
				// Clearing the flag lets Attack or Main queue the next sound.
				isZombieHit=false;
   }
   
   public virtual void Attack(){
   	Debug.Log("Function In");
		model.animation.Play(attackAnim.name);
		// Set weaponLayer to 1
		model.animation[attackAnim.name].layer = 1;
		
	// Adjust the character's rotation to make him aim at the target all the time
		model.rotation= Quaternion.Slerp(model.rotation , Quaternion.LookRotation(player.position-model.position) , Time.deltaTime*9);
		 model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		
		var fwd = model.TransformDirection(0, 0,localSpeed);
		// localSpeed is 0 when Update calls this, so the move is zero.
		rigidbody.MovePosition(rigidbody.position + fwd * Time.deltaTime);
		model.animation.Play(runAnim.name);
		isZombieRun=false; 
		if(!isZombieHit){ 
			isZombieHit=true;
			Invoke("ZombieHitPlayer",0.5f);
		} 
   } 

	public virtual void ForDrawingBloodTexture(){
		isDrawBloodTexture = false;
	}
	
	public virtual void  ForDrawingBloodTexture1() { 
		// Plays on this object's own Animation component, not on model.
		animation.Play("Death");
		
	}
	public virtual void Main () {
		gameObject.rigidbody.useGravity=true;
		// Set weaponLayer to 1
		
		model.animation[attackAnim.name].layer = 1;
		model.rotation= Quaternion.Slerp(model.rotation , Quaternion.LookRotation(player.position-model.position) , Time.deltaTime*9);
		 model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		
		// Uses fwd1 from Start rather than the current facing.
		rigidbody.MovePosition(rigidbody.position + fwd1 * Time.deltaTime);
		model.animation.Play(runAnim.name);
		isZombieRun=false; 
		if(!isZombieHit){ 
			isZombieHit=true;
			Invoke("ZombieHitPlayer",1.2f);
		} 	
		
	}
}
