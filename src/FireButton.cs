/*
 * Turns touches inside a fixed square near the right edge, or the X key, into an attack animation
 * on the object named Allosaurus_01, and lowers the shared enemy health. Start sets the animation
 * layers, the touch square and the texture inset, and loads the shared round count into Gun.
 * Update then polls input every frame. Static flags and counters are shared with other scripts.
 * Most public methods are not called within this class; setFlag and AttackAnim_false run only
 * through Invoke, two seconds later. OnGUI draws a box and scales GUI drawing from a 1280 by 800
 * design size.
 */
using UnityEngine;

using System;
using System.Linq;

[ RequireComponent ( typeof ( GUITexture ) ) ]
[ Serializable ]
public class FireButton : MonoBehaviour 
{

	public GunManager  weaponSystem;	
	public GameObject GunFire;
    bool firing;
    float firingTimer=0;
   	public float idleTimer=0;
    public AnimationClip Death_Animation;
	public bool fire;
	public bool aim;
	public bool reloading;
    public AnimationClip shootFrontPlayerAnim;
    public string currentWeaponName;
	[System.NonSerialized]
	public static bool aimSelected = true;
	[System.NonSerialized]
	public static int bulletCount=60;
    public int timing;
    int touchCount;
    bool istexFire=true;
    /// <summary>
    /// These are read once in Start, so the touch area does not follow a later change of
    /// resolution.
    /// </summary>
    float SW;
    float SH;
    Rect rectFire;
    public AnimationClip shoot1FrontPlayerAnim;
    public AnimationClip shootCrouchPlayerAnim;
    public int currentWeapon; 

	public GameObject prefebDirt;
	public GameObject prefebBlood;

	public GameObject prefabconcrete;
	public GameObject prefabmetal;
	public GameObject prefabwood;
	public GameObject prefabwater;
	
	public AudioClip metalSound;
	public AudioClip ConcreteSound;
	public AudioClip WoodSound;
	public AudioClip WaterSound;
	public AudioClip Enemy_Die;
	public AudioClip FireSound;
	
	public float native_width=1280;
	public float native_height = 800;
	
	RaycastHit hit;
    public GameObject player;	
	
    [System.NonSerialized]
	public static bool fireSelected;
	public bool startFireSound;
	
	public int enemyPower=10;
    [System.NonSerialized]
	public static bool fireClicked;
	
	public GameObject enemyRegdollPrefab;
	public GameObject Blood_effectPrefab;
	
	bool playFireSound = true;
	bool instRagDoll = true;
	bool Score_Add = true;
	
	[System.NonSerialized]
	public static bool isfire;
	public AnimationClip Attack;
	public GameObject Enemies;
	public GameObject Enemies_Ins;
	public PlayerRelativeControl Stand_Button;
	public PlayerRelativeControl2 Crouch_Button;
    public GameObject Crouch_Collider;
    public GameObject Stand_Collider;
    bool reloadSound = true;
    [System.NonSerialized]
    public static bool dontPlayIdleAnimation;

	public float myTimer;
	public int bulletCapacity=10;
	public AudioClip empty_sound;
	public AudioClip FiringSound;
	public GUISkin myskin;

    public virtual void Start () 
    {
		myTimer-= Time.deltaTime;
		myTimer = 30f;
		
			// Find returns null when no object of that name exists, so these lines throw unless
			// Allosaurus_01 is in the scene.
			GameObject.Find("Allosaurus_01").animation[Attack.name].layer=16;
			isfire = false;
        
        	GameObject.Find("Allosaurus_01").animation[shootFrontPlayerAnim.name].layer=20;
		
		
        Gun.currentRounds = bulletCount;
		idleTimer =0;
		aim = false;
		reloading = false; startFireSound=true;
		
		 SW=Screen.width;
		 SH=Screen.height;
		 // At 1280 by 800 the square is 172.8 pixels wide, at x 1090.4 and y 80, measured from the
		 // bottom-left as touch positions are; every size follows height, so it stays square.
		 rectFire = new Rect(SW - SH*0.237f, SH-SH*0.9f, SH*0.216f, SH*0.216f);
		
		// The texture inset: x at 80% of width, y at 10% of height, and both width and height at
		// 10% of screen width.
		Rect inset = guiTexture.pixelInset;
		inset.x = Screen.width * 0.8f;
		inset.y = Screen.height * 0.1f;
		inset.width = Screen.width * 0.1f;
		inset.height = Screen.width * 0.1f;
		guiTexture.pixelInset = inset;
		
    }
    public virtual void Update()
    {
    		// Each touch inside the square counts on its own, so two fingers in it remove two
    		// points in one frame.
    		for(int j=0;j<Input.touchCount;j++)
			{
				if(rectFire.Contains(Input.GetTouch(j).position) && Input.touchCount>0)
				{
					istexFire = false;
					GameObject.Find("Allosaurus_01").animation.CrossFade(Attack.name, 0.2f,PlayMode.StopAll);
					// The cast truncates toward zero: 100 becomes 99.75 and then 99, but 0 gives
					// -0.25 and back to 0, so health that is zero or less is not lowered.
					StaticEnemyAI.enemyHealth = (int)(StaticEnemyAI.enemyHealth - 0.25f);
				}
			}
			if(Input.GetKey(KeyCode.X))
			{
				GameObject.Find("Allosaurus_01").animation.CrossFade(Attack.name, 0.2f,PlayMode.StopAll);
				StaticEnemyAI.enemyHealth = (int)(StaticEnemyAI.enemyHealth - 0.25f);
			}
		
			myTimer -= Time.deltaTime;
    }
    private void lockIdleAnimation()
    {

    	dontPlayIdleAnimation = true;
    }
    private void unlockIdleAnimation()
    {

    	dontPlayIdleAnimation = false;
    }
	public virtual void reloadAmmo()
	{
		// The rounds and the static count both become bulletCapacity, 10 by default, not the 60
		// that bulletCount starts with.
		Gun.currentRounds = bulletCapacity;
		bulletCount = bulletCapacity;
		reloadSound = true;
	}
	
	public virtual void Dinomuzzle_false ()
	{
	}
	
	public virtual void AttackAnim_false()
	{
		isfire = false;
	}
	
	public virtual void OnGUI()
    {
    	
		 GUI.Box(new Rect(Screen.width*0.82f, Screen.height*0.66f,Screen.width*0.12f, Screen.height*0.19f),string.Empty,myskin.customStyles[8]);
				 	// At 1280 pixels wide the font size becomes 32.
				 	myskin.customStyles[12].fontSize = Screen.width / 40;
				
			// Update the GL matrix.  
        // This will scale all GUI rendering by the change
		
        // in screen size since native_width/height was defined.
		float widthScale = Screen.width/native_width;
        // Dividing by the float fields is floating-point, so 1920 by 1200 gives a scale of 1.5 on
        // both axes.
        float heightScale = Screen.height/native_height;
        GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0),Quaternion.identity,new Vector3(widthScale ,heightScale, 1)); 
    }
	
	public virtual void Sniper_Enemy ()
	{
		// Destroy takes effect only at the end of the frame, so the rotation read below still
		// comes from the hit object.
		Destroy(hit.collider.gameObject);
		GameObject obj=null; 
									
		// instRagDoll is cleared after each spawn and set again by setFlag two seconds later, so
		// at most one ragdoll spawns per two seconds.
		if(instRagDoll)
		{
			obj = (GameObject)Instantiate(enemyRegdollPrefab, hit.point, hit.collider.gameObject.transform.rotation);
			resetFlag();
			
			Invoke("setFlag",2);
		}

		Destroy(obj, 5); 
	}
	
	public virtual void StartSoundAgain()
	{
		startFireSound = true;
	}

	public virtual void resetFlag()
	{
		instRagDoll = false;
	}
	public virtual void setFlag()
	{
		instRagDoll = true;
	}
	public virtual void resetScore_Flag()
	{
		Score_Add = false;
	}
	public virtual void setScore_Flag()
	{
		Score_Add = true;
	}
	
	public virtual void playFireSoundTrue()
	{
		playFireSound = true;
	}
	
	public virtual void shoot()
	{
		// Both branches run the same 0.5-second cross-fade, which is skipped while
		// dontPlayIdleAnimation is set.
		if(aimSelected)
		{
			if(!dontPlayIdleAnimation)
			GameObject.Find("Allosaurus_01").animation.CrossFade(shootFrontPlayerAnim.name, 0.5f,PlayMode.StopAll);
		}
		else
		{	
			if(!dontPlayIdleAnimation)		
			GameObject.Find("Allosaurus_01").animation.CrossFade(shootFrontPlayerAnim.name, 0.5f,PlayMode.StopAll);
		}
		
	}

	public virtual void Main ()
	{
	
		// istexFire is cleared by a touch in Update and not set back in this class, so after the
		// first touch each call sets isfire and schedules another clear two seconds later.
		if(istexFire == false)
		{
			isfire = true;
			Invoke("AttackAnim_false",2);
	
			// V picks the standing control only while rounds remain and idle animation is
			// unlocked; C has no such checks and runs second, so it wins if both are held.
			if(!dontPlayIdleAnimation && (Gun.currentRounds > 0) && Input.GetKey(KeyCode.V))
			{
				Stand_Button.enabled=true;
				Crouch_Button.enabled=false;
			}
			
			if(Input.GetKey(KeyCode.C))
			{
				Crouch_Button.enabled=true;
				Stand_Button.enabled=false;
			
			}
		}
		
		// Unlike the X check in Update, this plays the shoot animation and leaves enemy health
		// unchanged.
		if(Input.GetKey(KeyCode.X))
		GameObject.Find("Allosaurus_01").animation.CrossFade(shootFrontPlayerAnim.name, 0.2f,PlayMode.StopAll);

	}
}
