/*
 * Chases and attacks the player like StaticEnemyAI, without health, ragdoll or blood handling: it
 * is frozen beyond 60 units, moves toward the player beyond attackDist, and attacks within it.
 * Attack is skipped while a death clip plays; otherwise it freezes the body, lowers
 * playerHealth.PlayerDie and turns the model. The static activation distance is shared by every
 * instance.
 */
using UnityEngine;


public class StaticEnemyAId : MonoBehaviour {

	public Transform EnemyPos;
	
	public AnimationClip runAnim;
	public AnimationClip idleAnim;
	public AnimationClip deathAnim;
	public AnimationClip attackAnim;

	public Transform player;
	public Transform model;
	Transform _me;
	public Transform enemyForDist;
	public Transform playerForDist;
	/// <summary>
	/// Separate from StaticEnemyAI's field of the same name, though both are 60.
	/// </summary>
	public static int enemyActivationDistance=60;
	float tempspeed;
	public float localSpeed = 5f;
	public float attackDist = 5;
	float time;
	float alpha;

	public float x=2;
	bool isZombieHit;
	bool isZombieRun;
	public static bool isZombieHitPlayer;

	public Animation anim;
	
	public virtual void Start () {

		 anim = GetComponent<Animation>();
		gameObject.rigidbody.useGravity=true;
		// Find a player for the enemy
		player = GameObject.Find("Player").transform;		
		playerForDist = GameObject.FindWithTag("Player").transform;		
		// Store original speed in temp
		tempspeed = localSpeed;

		if (!_me) _me = transform;

		// The attack clip loops; the idle and death clips play once.
		model.animation[attackAnim.name].wrapMode = WrapMode.Loop;	
		model.animation[idleAnim.name].wrapMode = WrapMode.Once;
		model.animation[deathAnim.name].wrapMode = WrapMode.Once; 
		
	}
	
	public virtual void Update () {

		// Beyond enemyActivationDistance, 60 units, the body is frozen.
		if(Vector3.Distance(playerForDist.position, enemyForDist.position) > enemyActivationDistance){
			rigidbody.constraints=RigidbodyConstraints.FreezeAll;
		}
		else{
			
			// Locks only Y, releasing the FreezeAll that Attack set on an earlier frame.
			rigidbody.constraints=RigidbodyConstraints.FreezePositionY;
			if(Vector3.Distance(_me.position, player.position) > attackDist){
				gameObject.rigidbody.useGravity=true;
				model.animation.Stop(attackAnim.name);
				// Restore original speed
				localSpeed = tempspeed;
				isZombieHitPlayer=false;
				// Each frame covers deltaTime*9 of the remaining turn, about 15% at 60 fps;
				// zeroing x and z then keeps the model upright.
				model.rotation= Quaternion.Slerp(model.rotation , Quaternion.LookRotation(player.position-model.position) , Time.deltaTime*9);

          		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
 				var fwd = model.TransformDirection(0, 0,localSpeed);
				// At the default localSpeed of 5 and 60 fps, this moves about 0.083 units per
				// frame.
				rigidbody.MovePosition(rigidbody.position + fwd * Time.deltaTime);
				model.animation.Play(runAnim.name);
			}
			else if(Vector3.Distance(_me.position, player.position) <= attackDist){
		 
				// Stop moving forward
				localSpeed = 0; 
				
				if(model.animation.IsPlaying(deathAnim.name)||model.animation.IsPlaying("Death")||model.animation.IsPlaying("MG_Die_on_back")||model.animation.IsPlaying("MG_Die_on_back")){
					 model.animation.Stop(attackAnim.name);
				}
				
				// Passes unless both death clips are playing; Attack returns on either.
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
		
		
		// Repeats the turn step only within attackDist, where localSpeed is 0; the chase branch
		// moves the enemy itself.
		if(Vector3.Distance(_me.position, player.position) <= attackDist){
		gameObject.rigidbody.useGravity=true;
		model.animation[attackAnim.name].layer = 1;
		model.rotation= Quaternion.Slerp(model.rotation , Quaternion.LookRotation(player.position-model.position) , Time.deltaTime*9);
		 model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		 var fwdStep = model.TransformDirection(0, 0,localSpeed);
		rigidbody.MovePosition(rigidbody.position + fwdStep * Time.deltaTime);
		model.animation.Play(runAnim.name);
		isZombieRun=false; 
		if(!isZombieHit){ 
			isZombieHit=true;
			// If Attack ran this frame without returning early, it has already set isZombieHit
			// with a 0.5 s delay, so this schedule is skipped.
			Invoke("ZombieHitPlayer",1.2f);
		} 	
		}
	}
	
	public virtual void resetFlag(){
	}
	
	public virtual void setFlag(){
	}
	
	public virtual void ZombieHitPlayer() {
   }
   
   public virtual void Attack(){
		if((model.animation.IsPlaying(deathAnim.name))||(model.animation.IsPlaying("Death")))
			return;

		model.animation.Play(attackAnim.name);
		rigidbody.constraints= RigidbodyConstraints.FreezeAll;
		// The int cast truncates toward zero: from 100 this gives 99, and from 0 it stays 0.
		playerHealth.PlayerDie=(int)(playerHealth.PlayerDie-0.05f);
		
		model.animation[attackAnim.name].layer = 1;
	// Adjust the character's rotation to make him aim at the target all the time
		model.rotation= Quaternion.Slerp(model.rotation , Quaternion.LookRotation(player.position-model.position) , Time.deltaTime*9);
		 model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		// localSpeed is 0 whenever Update calls Attack, so this step does not move the body.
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
   
    // Schedules the method named aya on this component after 0.1 s.
    Invoke("aya",0.1f);
   
   }


}
