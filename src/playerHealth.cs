/*
 * Runs the player's death and game-over screen, driven by the static counter PlayerDie that other
 * code can lower. Start resets the shared flags, sets PlayerDie to 1000, sets animation wrap modes
 * and shows only the first health object. Update turns a counter at or below zero into the death
 * flag, hides all health objects and schedules delayed calls. OnGUI then plays the death
 * animation, freezes time and offers restart or return-to-first-scene buttons.
 */
using UnityEngine;

[System.Serializable]
public class playerHealth : MonoBehaviour
{
    [System.NonSerialized]
    public static int PlayerDie;
    public GUISkin guiSkin;
    public GameObject Health1;
    public GameObject Health2;
    public GameObject Health3;
    public GameObject Health4;
    [System.NonSerialized]
    public static bool Playermarna_bool;
    /// <summary>
    /// Lets OnGUI, which can run several times per frame, write GameOver = 1 only once per scene
    /// load.
    /// </summary>
    private bool isDeathAds = true;
    [System.NonSerialized]
    public static bool Playermarna_bool1;
    public Transform model;
    public AnimationClip deathAnim;
    public AnimationClip runAnim;
    public AnimationClip AttackAnim;
    public AnimationClip IdelAnim;
    public Texture mainMenuBG;
    public AudioClip btn_click;
    public GameObject EnemyDestroy;
    public GameObject Attack;
    public int maxHealthBarSize;
    public virtual void  Start()
	{
	    Attack.SetActive(true);
		PlayerPrefs.SetInt("GameOver",0);
		Playermarna_bool = false;
		Playermarna_bool1 = false;
		PlayerDie = 1000;
		model.animation[deathAnim.name].wrapMode = WrapMode.ClampForever;
		model.animation[runAnim.name].wrapMode = WrapMode.Once;
		model.animation[AttackAnim.name].wrapMode = WrapMode.Once;
		model.animation[IdelAnim.name].wrapMode = WrapMode.Once;
		// The cast truncates, so a z scale of 2.7 gives 2.
		maxHealthBarSize = (int)Health1.transform.localScale.z;
		Health2.SetActive(false);
		Health3.SetActive(false);
		Health4.SetActive(false);
	}
	
	public virtual void  Update()
	{
		if(PlayerDie<=0)
			Playermarna_bool = true;
		if(Playermarna_bool)
		{
			Health1.SetActive(false);
			Health2.SetActive(false);
			Health3.SetActive(false);
			Health4.SetActive(false);
			// Because PlayerDie stays at or below zero, the flag is set again each frame and these
			// calls keep being scheduled.
			Invoke("Gameover",0.3f);
			Invoke("Playermarna_false",0.3f);
		}
	}
	
	public virtual void  OnGUI()
	{
        GUI.skin = guiSkin;
		if(PlayerDie<=0)
		{
		    
	        Attack.SetActive(false);
		    
	        if(isDeathAds)
	        {
	            Debug.Log("DeathAddsaya");
	            PlayerPrefs.SetInt("GameOver",1);
	            isDeathAds = false;
	        }
	        
			model.animation.Play(deathAnim.name,PlayMode.StopAll);
			model.animation[deathAnim.name].wrapMode = WrapMode.ClampForever;
			GameController.isPause =false;
			// Each button sets timeScale back to 1 before loading, or the loaded scene would start
			// frozen.
			Time.timeScale=0;
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),mainMenuBG);
			// The buttons have no text, so their look comes entirely from custom styles 3 and 4 of
			// the skin.
			if(GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.5f,Screen.width*0.2f,Screen.height*0.09f),string.Empty,guiSkin.customStyles[3]))
			{
					Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
			}
			if(GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.65f,Screen.width*0.2f,Screen.height*0.09f),string.Empty,guiSkin.customStyles[4]))
			{
				Time.timeScale = 1;
				Application.LoadLevel(0);
			}


}
	}
	
	public virtual void  Playermarna_false()
	{
		Playermarna_bool = false;
	}
	
	public virtual void  Main()
	{
	}
}
