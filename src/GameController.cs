/*
 * Runs one gameplay scene's HUD, pause menu and death screen, and reacts to level state each
 * frame. Start resets the static flags, score, health, time scale and the PlayerPrefs markers, and
 * reads the screen size. Update recounts objects tagged Enemy and writes the current level's
 * objective count to PlayerPrefs. On levels 1 to 4 it also sets objective flags, arms bombs or
 * shuts down sentry guns from pickup flags. OnGUI draws the blood overlay, the pause toggle and
 * menu, and the death screen once playerHealth is at or below zero; public static fields keep
 * their values across scene reloads, so Start must clear them.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameController : MonoBehaviour
{
	private Texture targetPointer;
	private float SW;
	private float SH;

	public GUISkin guiSkin;
	
	[NonSerialized]
	public static bool isPause;
	[NonSerialized]
	public static bool isclick;
	[NonSerialized]
	public static bool isLevelclear;
	private Texture clockBG;
	private Texture clockFG;
	
	public float currentHealth;
	
	private int btnHealthX;
	private int btnHealthY;
	private int btnHealthWidth;
	private int btnHealthHeight;

	public GameObject joystick, touchpad, fireButton, Player_Object;
	public GameObject radar1, Attack;

	public GameObject Death_cam, RAGDOLL;
	public AudioClip Player_DieSound;
	public bool DeathSound = true;
	public GameObject level;
	[NonSerialized]
	public static int score;
	int bestScore;
	[NonSerialized]
	public static float playerHealth;
	[NonSerialized]
	public static float newBarWidth;
	
	public int countHealth;
	public int Health_Percentage = 100;
	public AudioClip btn_click;
	public Texture Blood_Draw;
	public Texture End_texture;
	public bool Map;

	//Mission Completion Objectives
	[NonSerialized]
	public static int Level1Objectives;
	[NonSerialized]
	public static int Level2Objectives;
	[NonSerialized]
	public static int Level3Objectives;
	[NonSerialized]
	public static int Level4Objectives;

	public bool Explosin_Btn ;
	bool MissionComplete1, MissionComplete2, MissionComplete3, MissionComplete4;

	bool Instruction_Bool1, Instruction_Bool2, Instruction_Bool3, Instruction_Bool4;
	[NonSerialized]
	public static bool Objective_Bool1, Objective_Bool2, Objective_Bool3, Objective_Bool4;

	//LevelVariables
	public GameObject Bomb1, Bomb2, Bomb3, Bomb4;
	public GameObject Bomb1_sound, Bomb2_sound, Bomb3_sound, Bomb4_sound ;
	public AudioClip Bomb_Explosion;
	public GameObject Explosion_Prefab ;

	public GameObject OilTank1, OilTank2, Enemy_Tank1, Enemy_Tank2 ;
	public GameObject DestroyOilTank1, DestroyOilTank2, DestroyEnemy_Tank1, DestroyEnemy_Tank2;
	[NonSerialized]
	public static int enemiesLeft;

	public GameObject Escape1, Escape2, Escape3, Escape4;
	public GameObject Laser1, Laser2, Laser3, Laser4;
	public GameObject Muzzle1, Muzzle2, Muzzle3, Muzzle4;
	public sentryGun SenetryGun1, SenetryGun2, SenetryGun3, SenetryGun4 ;
	public spinningTurret Sntryscript1, Sntryscript2, Sntryscript3, Sntryscript4 ;
	public GameObject GUN_OFF1, GUN_OFF2, GUN_OFF3, GUN_OFF4 ;
	public GameObject GUN_ON1, GUN_ON2, GUN_ON3, GUN_ON4 ;
	bool isDeathAds = true, isPauseAds, Army = true, Adds = true, isLevelClearAds = true;

	public bool starttexture, endtexture;
	public GameObject[] enemies;
	public Texture level_complete;
	public Texture mainMenuBG;
	public GameObject enemiescollection;
	public int enemiescollection1 ;
	[NonSerialized]
	public static bool killed;
	[NonSerialized]
	public static bool isPlayer_dead;

	/// <summary>
	/// Shows the large Android activity indicator, then yields a zero-second wait. Nothing in this
	/// method stops the indicator.
	/// </summary>
	public IEnumerator Load()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0f);
	}

	public void Start()
	{

		radar1.SetActive (true);
		Attack.SetActive (true);

		// Statics survive Application.LoadLevel, so restarting from the pause or death menu relies
		// on these resets.
		killed = false;
		isPlayer_dead = false;
		isclick = true;
		// Time.timeScale persists across scene loads, so it is restored to 1 on every scene start.
		Time.timeScale = 1;

		enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		enemiesLeft = enemies.Length;


		// Clears the scene markers; the first pause in OnGUI later sets "Pause" to 1.
		PlayerPrefs.SetInt ("Pause", 0);
		PlayerPrefs.SetInt ("GameOver", 0);
		PlayerPrefs.SetInt ("LevelClear", 0);

		Player_Object.SetActive (true);
		Death_cam.SetActive (false);
		RAGDOLL.SetActive (false);

		isPause = false;
		score = 0;

		// Health bar geometry scales with the screen height read here.
		// At SH = 720 this gives width 239, height 30, X 122 and Y 46.
		SW = Screen.width;
		SH = Screen.height;
		btnHealthWidth = (int)(SH * 0.332f);
		btnHealthHeight = (int)(SH * 0.043f);
		btnHealthX = (int)(SH * 0.170f);
		btnHealthY = (int)(SH * 0.065f);

		playerHealth = 1000;
	}

	public void Update()
	{
		// The test runs before the recount, so it sees the count from the previous Update or
		// Start. killed becomes true one Update after the count first reads 0, and nothing here
		// sets it back to false.
		if (enemiesLeft == 0)
			killed = true;

		enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		enemiesLeft = enemies.Length;

		// Build index of the loaded scene. Indices 1 to 4 write that level's objective counter to
		// "Objectives" every frame; any other index writes nothing.
		int level = Application.loadedLevel;

		switch (level) {

		case 1:
			PlayerPrefs.SetInt ("Objectives", Level1Objectives);
			break;

		case 2:
			PlayerPrefs.SetInt ("Objectives", Level2Objectives);
			break;

		case 3:
			PlayerPrefs.SetInt ("Objectives", Level3Objectives);
			break;

		case 4:
			PlayerPrefs.SetInt ("Objectives", Level4Objectives);
			break;

		}



		// GetKey stays true on every frame the O key is held, and these objective flags are never
		// cleared in this file.
		if (Application.loadedLevel == 1 && Input.GetKey (KeyCode.O))
			Objective_Bool1 = true ;


		if (Application.loadedLevel == 2) {

			if (Input.GetKey(KeyCode.O)) {

				Objective_Bool2 = true ;
			}	


			// Each collected bomb flag reactivates its bomb object on every frame while the flag
			// stays true.
			if (PlayerPickUp.Bomb_Bool1) {
				Bomb1.SetActive (true);


			}

			if (PlayerPickUp.Bomb_Bool2) {
				Bomb2.SetActive (true);


			}

			if (PlayerPickUp.Bomb_Bool3) {
				Bomb3.SetActive (true);


			}

			if (PlayerPickUp.Bomb_Bool4) {
				Bomb4.SetActive (true);


			}
		}



		if (Application.loadedLevel == 3) {

			if (Input.GetKey(KeyCode.O)) {

				Objective_Bool3 = true ;
			}

			// A collected gun switches its sentry off: both turret scripts are disabled, the laser
			// and muzzle objects are hidden, and the on indicator is swapped for the off one.
			if (PlayerPickUp.Gun1 == true) {
				SenetryGun1.enabled = false;
				Sntryscript1.enabled = false;
				Laser1.SetActive (false);
				Muzzle1.SetActive (false);
				GUN_ON1.SetActive (false);
				GUN_OFF1.SetActive (true);
			}

			if (PlayerPickUp.Gun2 == true) {
				SenetryGun2.enabled = false;
				Sntryscript2.enabled = false;
				Laser2.SetActive (false);
				Muzzle2.SetActive (false);
				GUN_ON2.SetActive (false);
				GUN_OFF2.SetActive (true);
			}
			if (PlayerPickUp.Gun3 == true) {
				SenetryGun3.enabled = false;
				Sntryscript3.enabled = false;
				Laser3.SetActive (false);
				Muzzle3.SetActive (false);
				GUN_ON3.SetActive (false);
				GUN_OFF3.SetActive (true);
			}

			if (PlayerPickUp.Gun4 == true) {
				SenetryGun4.enabled = false;
				Sntryscript4.enabled = false;
				Laser4.SetActive (false);
				Muzzle4.SetActive (false);
				GUN_ON4.SetActive (false);
				GUN_OFF4.SetActive (true);

			}
				

		}

		if (Application.loadedLevel == 4) {
			if (Input.GetKey(KeyCode.O)) {

				Objective_Bool4 = true ;
			}
		}



	}

	/// <summary>
	/// Clears the overlay flags that OnGUI reads; it is invoked 0.2 seconds after the overlay is
	/// drawn.
	/// </summary>
	public void DrawBlood()
	{
		StaticEnemyAI.isDrawBloodTexture = false; 
		StaticEnemyAI.isDrawBloodTexture = false; 
		SniperEnemyAI.isDrawBloodTexture = false; 
		sentryGun.isDrawBloodTexture = false; 
	}

	public void OnGUI ()
	{
		// isclick stays false from here on; only Start sets it to true again.
		if (killed) {
			isclick = false;
		}

		GUI.skin = guiSkin;
		// Font size scales with screen width; at 1280 pixels wide it is 32.
		guiSkin.customStyles [13].fontSize = Screen.width / 40;
		guiSkin.customStyles [14].fontSize = Screen.width / 40;
		guiSkin.customStyles [17].fontSize = Screen.width / 40;

			
		// OnGUI can run several times per frame, so an Invoke is queued on every call while a flag
		// is set. The overlay stays until the first queued DrawBlood runs, at least 0.2 seconds
		// later.
		if (StaticEnemyAI.isDrawBloodTexture || StaticEnemyAI.isDrawBloodTexture || SniperEnemyAI.isDrawBloodTexture || sentryGun.isDrawBloodTexture) {
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), Blood_Draw);
			Invoke("DrawBlood", 0.2f);
		}
		
		if(!isPause)
		GUI.Box(new Rect(Screen.width*0.42f,Screen.height*0.04f,Screen.width*0.025f, Screen.height*0.025f),"",guiSkin.customStyles[22]);
		
		GUI.Box(new Rect(Screen.width*0.006f,Screen.height*0.006f,Screen.width*0.99f, Screen.height*0.16f),"",guiSkin.customStyles[9]);
		
		// Escape toggles the pause state too, once a frame in the Repaint pass. Radar and attack
		// controls are hidden on every toggle, and only the Resume button shows them again.
		if (GUI.Button (new Rect (Screen.width * 0.029f, Screen.height * 0.095f, Screen.width * 0.06f, Screen.height * 0.09f), "", guiSkin.customStyles [1]) || (Input.GetKeyDown (KeyCode.Escape) && Event.current.type == EventType.Repaint)) {
			radar1.SetActive (false);
			Attack.SetActive (false);

			isPause = !isPause;
		}
		
		if(isPause)
		{
			// Adds starts true and is cleared here, so "Pause" is written only on the first pause
			// of each scene instance.
			if(Adds)
			{
				PlayerPrefs.SetInt ("Pause", 1);
				Debug.Log("pauseAddaya");
				Adds = false; 
			}
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mainMenuBG);
			GUI.Box(new Rect (Screen.width * 0.34f, Screen.height * 0.2f, Screen.width * 0.34f, Screen.height * 0.6f), "", guiSkin.customStyles [5]);
			
			
			
			// Resume is the only path that shows the radar and attack controls again after a
			// toggle. Click sounds play only when "Sound Status" is exactly "True".
			if (GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.35f,Screen.width*0.2f,Screen.height*0.09f),"", guiSkin.customStyles[2]))
			{
				isPause = false;
				radar1.SetActive (true);
				Attack.SetActive (true);
				Time.timeScale = 1;
				
					if(PlayerPrefs.GetString("Sound Status") == "True")
						audio.PlayOneShot(btn_click, 20);
				
			}
			
			
			
			// Reloads the current scene; Start on the new instance resets the statics.
			if (GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.5f,Screen.width*0.2f,Screen.height*0.09f),"", guiSkin.customStyles[3]))
			{
				
				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot(btn_click, 20);
				
				Time.timeScale = 1;
				Application.LoadLevel (Application.loadedLevel);
			}
			
			if (GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.65f,Screen.width*0.2f,Screen.height*0.09f),"", guiSkin.customStyles[4]))
			{
				Time.timeScale = 1;
				
				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot(btn_click, 20);
				
				// Returns to the scene with build index 0.
				Application.LoadLevel (0);
			}
			
		}
		
		// This branch runs on every OnGUI call while health is at or below 0, so the SetActive
		// calls repeat. DeathSound limits the death clip to one play per instance.
		if(playerHealth <= 0)
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so with no saved best, any positive
			// score is saved.
			if (score > PlayerPrefs.GetInt ("bestScore")) 
			{
				isPause = false;
				bestScore = score;
				PlayerPrefs.SetInt ("bestScore", bestScore);
				PlayerPrefs.Save();
			}

			Player_Object.SetActive (false);
			radar1.SetActive (false);
			Attack.SetActive (false);
			Death_cam.SetActive (true);
			RAGDOLL.SetActive (true);

			if(DeathSound)
			{
				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot(Player_DieSound, 20);
				DeathSound = false;
			}

			GUI.Box(new Rect (Screen.width * 0.04f, Screen.height * 0.2f, Screen.width * 0.94f, Screen.height *0.5f), "", guiSkin.customStyles [19]);
			
			if (GUI.Button(new Rect(Screen.width*0.28f,Screen.height*0.37f,Screen.width*0.5f,Screen.height*0.09f),"", guiSkin.customStyles[20]))
			{
				Application.LoadLevel (Application.loadedLevel);
				
				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot(btn_click, 20);
			}
			
			if (GUI.Button(new Rect(Screen.width*0.28f,Screen.height*0.47f,Screen.width*0.5f,Screen.height*0.09f),"", guiSkin.customStyles[4]))
			{
				if(PlayerPrefs.GetString("Sound Status") == "True")
					audio.PlayOneShot(btn_click, 20);
				
				Application.LoadLevel (0);
				Time.timeScale = 1;
			}
		}
	}
	
	/// <summary>
	/// Clears endtexture; no other code in this file sets or reads it.
	/// </summary>
	public void destroytexture()
	{
		endtexture = false;
	}

	public void Main () {
		
	}
}
