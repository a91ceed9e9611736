/*
 * Draws a health bar every GUI frame from the value of playerHealth.PlayerDie, using sizes taken
 * once from the screen in Start: a background texture at a fixed spot, and a foreground texture
 * whose width follows that value.
 */
using UnityEngine;

[System.Serializable]
public class healthbar : MonoBehaviour {
	
	public GUISkin guiSkin;
	private float btnHealthY;
	private float btnHealthWidth;
	private float btnHealthHeight;
	private float newBarWidth;
	
	public Texture clockBG;
	public Texture clockFG;
	private float SW;
	private float SH;
	private float clockBGWidth;
	public float currentHealth;
	public float clockFGMaxWidth;
	private float btnHealthX;
	
	public virtual void Start () {
		SW = Screen.width;
		SH = Screen.height;
		Debug.Log (currentHealth);
		currentHealth = 100;
		clockFGMaxWidth = clockFG.width;
		btnHealthWidth = SW * 0.332f;
		btnHealthHeight = SH * 0.043f;
		btnHealthX = SH *  0.13f;
		btnHealthY = SH *  0.048f;
	}
	
	public virtual void Update () {
	}
	
	public virtual void OnGUI () {
		GUI.skin = guiSkin;
		// Values outside 0 to 1000 draw nothing; at exactly 0 neither branch runs, so the
		// foreground keeps its last width.
		if (playerHealth.PlayerDie <= 1000 && playerHealth.PlayerDie >= 0) {
			clockBGWidth = Screen.width * 0.292f / 10;
			if (playerHealth.PlayerDie > 0)
				if (playerHealth.PlayerDie == 1000) {
					// With currentHealth at 100 from Start, this gives the full width
					// btnHealthWidth / 1.5.
					newBarWidth = (currentHealth / 100) * btnHealthWidth / 1.5f;
					clockBGWidth = newBarWidth;
				}
				else {
					currentHealth = playerHealth.PlayerDie;
					// For example, 500 gives (500 / 1000) of btnHealthWidth / 1.5, so half the
					// full width.
					newBarWidth = (currentHealth / 1000) * btnHealthWidth / 1.5f;
				}
			
			GUI.DrawTexture(new Rect(btnHealthX,btnHealthY, Screen.width * 0.26f,btnHealthHeight), clockBG);
			GUI.DrawTexture(new Rect(SW * 0.11f, SH * 0.065f + (SH * 0.029f) * 0.6f, newBarWidth , btnHealthHeight - btnHealthHeight * 1.7f), clockFG);
		}
	}
	
	public virtual void Main () {
	}
}
