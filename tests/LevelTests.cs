// One test for each thing the level does, then the rules those rest on. Each test loads the level
// as the start does and drives it with the start's input lines.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// All tests share the scripts' statics and the one Engine scene, which is why the assembly
/// attribute above runs them one at a time.
/// </summary>
public class LevelTests {
	// The scripts' statics outlive a level, as in the game: each test begins with them as a new run does.
	static readonly (FieldInfo field, object value)[] initial = typeof(GameController).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test.
	/// </summary>
	public LevelTests() {
		foreach (var (field, value) in initial)
			field.SetValue(null, value);
		// One test shrinks the screen to 640 by 400, and the rest expect 1280 by 800 again.
		Screen.width = 1280;
		Screen.height = 800;
	}

	static GameObject Built(string name) { return Level.built[name]; }
	static bool Drew(string kind, string what) { return GUI.drawn.Any(d => d.kind == kind && d.what == what); }
	/// <summary>
	/// The stub's Instantiate names each copy after the original with "(Clone)" added. A copy
	/// leaves Engine.scene only when its Destroy falls due.
	/// </summary>
	static int Clones(string name) { return Engine.scene.Count(g => g.name == name + "(Clone)"); }

	[Fact]
	public void FireButtonAttacksOnATouchInItsAreaAndOnX() {
		Level.Start("1");
		Level.Step("touch:1100,100");
		// At 1280 by 800 the button's inset is 128 pixels square, with its corner at 1024, 80.
		Assert.Equal("(1024, 80, 128, 128)", Built("FireButton").GetComponent<GUITexture>().pixelInset.ToString());
		var model = Built("Allosaurus_01").animation;
		Assert.Equal((16, 20), (model["Attack"].layer, model["Shoot"].layer));
		Assert.Equal(60, Gun.currentRounds);
		Assert.True(model.IsPlaying("Attack"));
		// Enemy health starts at 100, as the next test shows, so one touch on the fire area costs
		// the enemy 1 and the X key costs 1 more.
		Assert.Equal(99, StaticEnemyAI.enemyHealth);
		Level.Step("X");
		Assert.Equal(98, StaticEnemyAI.enemyHealth);
	}

	[Fact]
	public void TouchesOutsideTheFireAreaDoNothingAndEachTouchInsideCounts() {
		Level.Start("1");
		Level.Step("touch:1080,100 touch:1100,260");
		Assert.Equal(100, StaticEnemyAI.enemyHealth);
		Assert.False(Built("Allosaurus_01").animation.IsPlaying("Attack"));
		// The drop of 2 means each of the two touches counted once.
		Level.Step("touch:1100,100 touch:1260,250");
		Assert.Equal(98, StaticEnemyAI.enemyHealth);
	}

	[Fact]
	public void FireButtonReloadsShootsSwitchesControlsAndScalesTheGUI() {
		Screen.width = 640;
		Screen.height = 400;
		Level.Start("1");
		var fire = Built("FireButton").GetComponent<FireButton>();
		Level.Step("touch:600,80");
		// At half of 1280 by 800, the GUI matrix scales x and y by 0.5 on its diagonal, which is
		// where TRS places the scale.
		Assert.Equal((0.5f, 0.5f), (GUI.matrix[0, 0], GUI.matrix[1, 1]));
		Assert.True(Drew("Box", "8"));
		Assert.Equal(16, fire.myskin.customStyles[12].fontSize);
		Level.Step("send:FireButton.reloadAmmo send:FireButton.shoot");
		Assert.Equal(10, Gun.currentRounds);
		Assert.True(Built("Allosaurus_01").animation.IsPlaying("Shoot"));
		Level.Step("send:FireButton.Main C");
		Assert.Equal((false, true), (fire.Stand_Button.enabled, fire.Crouch_Button.enabled));
		Level.Step("send:FireButton.Main V");
		Assert.Equal((true, false), (fire.Stand_Button.enabled, fire.Crouch_Button.enabled));
	}

	[Fact]
	public void ControlsSwitchOnlyAfterATouchAndStandingNeedsAmmoAndUnlockedIdle() {
		Level.Start("1");
		var fire = Built("FireButton").GetComponent<FireButton>();
		// Before any touch, the C line leaves the crouch controls off.
		Level.Step("send:FireButton.Main C");
		Assert.False(fire.Crouch_Button.enabled);
		Level.Step("touch:1100,100");
		Level.Step("send:FireButton.Main C");
		Level.Step("send:FireButton.lockIdleAnimation send:FireButton.Main V");
		Assert.False(fire.Stand_Button.enabled);
		// With the idle animation unlocked but no rounds left, V still does not bring back the
		// standing controls.
		Level.Step("send:FireButton.unlockIdleAnimation set:Gun.currentRounds=0 send:FireButton.Main V");
		Assert.False(fire.Stand_Button.enabled);
		Assert.True(fire.Crouch_Button.enabled);
	}

	[Fact]
	public void ChasingEnemyChasesBitesShowsItsBarsAndLeavesARagdoll() {
		Level.Start("1");
		var dino = Built("Dino");
		Level.Step("");
		// With precision 3, xUnit compares to three decimal places: the dino has moved half a unit
		// from its start at 0, 0, 40.
		Assert.Equal(0.5f, Vector3.Distance(new Vector3(0, 0, 40), dino.transform.position), 3);
		Level.Step("player:0,36");
		// One bite takes the player from 1000 to 999 and leaves one blood copy in the scene.
		Assert.Equal(999, playerHealth.PlayerDie);
		Assert.True(dino.animation.IsPlaying("attackAnim"));
		Assert.Equal(1, Clones("Blood"));
		Level.Step("set:StaticEnemyAI.enemyHealth=80");
		Assert.Equal((false, true), (Built("DinoHealth1").activeSelf, Built("DinoHealth2").activeSelf));
		Level.Step("set:StaticEnemyAI.enemyHealth=0");
		Assert.Equal((false, true), (dino.activeSelf, Built("family1").activeSelf));
		Assert.Equal(1, Clones("Regdoll"));
		// The ragdoll lasts until its timed Destroy falls due in scaled game time, so Clones
		// counts it until then.
		Level.Step("51");
		Assert.Equal(0, Clones("Regdoll"));
	}

	[Fact]
	public void EnemyBarsSwitchOnlyAt100_80_40And20() {
		Level.Start("1");
		Level.Step("player:0,37");
		Level.Step("");
		bool[] Bars() { return Enumerable.Range(1, 4).Select(i => Built("DinoHealth" + i).activeSelf).ToArray(); }
		Assert.Equal(new[] { true, false, false, false }, Bars());
		// At 90, the bars stay as they were at 100, because they switch only at the four named
		// values.
		Level.Step("set:StaticEnemyAI.enemyHealth=90");
		Assert.Equal(new[] { true, false, false, false }, Bars());
		Level.Step("set:StaticEnemyAI.enemyHealth=40");
		Assert.Equal(new[] { false, false, true, false }, Bars());
		Level.Step("set:StaticEnemyAI.enemyHealth=20");
		Assert.Equal(new[] { false, false, false, true }, Bars());
	}

	[Fact]
	public void EnemiesBeyondTheirActivationDistanceStayPut() {
		Level.Start("1");
		// The dino and the chaser keep their starting places, and nothing is played.
		Level.Step("15 player:0,-200");
		Assert.Equal("(0, 0, 40)", Built("Dino").transform.position.ToString());
		Assert.Equal("(-40, 0, 0)", Built("Chaser").transform.position.ToString());
		Assert.Empty(AudioSource.played);
	}

	[Fact]
	public void SniperRunsAtThePlayerAttacksFreezesWhenPausedIdlesAndDies() {
		Level.Start("1");
		var sniper = Built("Sniper");
		Level.Step("player:60,0");
		Assert.Equal(20, sniper.transform.position.x);
		Level.Step("player:45,0");
		Assert.True(sniper.transform.position.x > 20);
		Assert.True(sniper.animation.IsPlaying("runAnim"));
		Level.Step("player:24,0");
		Assert.True(sniper.animation.IsPlaying("attackAnim"));
		// The empty step releases Escape, because GetKeyDown is true only for a key that was not
		// held in the previous frame.
		Level.Step("Escape");
		Level.Step("");
		// Enumerating the stub Animation yields its AnimationStates; none is enabled while the
		// game is paused.
		Assert.DoesNotContain(sniper.animation.Cast<AnimationState>(), s => s.enabled);
		Assert.Equal(RigidbodyConstraints.FreezeAll, sniper.rigidbody.constraints);
		Level.Step("Escape");
		var stopped = sniper.transform.position.x;
		Level.Step("player:40,0");
		Assert.True(sniper.transform.position.x > stopped);
		Level.Step("set:GameController.playerHealth=0");
		Assert.True(sniper.animation.IsPlaying("idleAnim"));
		Level.Step("set:GameController.playerHealth=1000 set:Sniper.enemyHealth=0");
		Assert.True(sniper.animation.IsPlaying("deathAnimation"));
		Level.Step("50");
		// The implicit bool of Object is false once the object is destroyed, so the sniper is
		// still alive after "50" and gone after "10" more.
		Assert.True(sniper);
		Level.Step("10");
		Assert.False(sniper);
	}

	[Fact]
	public void PlainChaserChasesAndDrainsThePlayer() {
		Level.Start("1");
		var chaser = Built("Chaser");
		Level.Step("player:-30,0");
		Assert.True(chaser.transform.position.x > -40);
		Assert.Equal(1000, playerHealth.PlayerDie);
		// The drain begins only after the "11" step, since the player's health is still 1000 on
		// arrival.
		Level.Step("11");
		Assert.True(chaser.animation.IsPlaying("attackAnim"));
		Assert.True(playerHealth.PlayerDie < 1000);
	}

	[Fact]
	public void ProximitySwitchChasesWithin30UnitsAndPatrolsBeyond() {
		Level.Start("1");
		var patrol = Built("Patrol").GetComponent<PatrolJavaScript>();
		var chase = Built("Patrol").GetComponent<RunPatrolJavaScript>();
		Level.Step("player:0,10");
		Assert.Equal((false, true), (patrol.enabled, chase.enabled));
		Level.Step("player:0,11");
		Assert.Equal((true, false), (patrol.enabled, chase.enabled));
	}

	[Fact]
	public void PlayerDeathShowsGameOverOnceAndRestartRunsTheLevelAtFullHealth() {
		Level.Start("1");
		Level.Step("");
		// Player health reaching 0 hides all four health bars, saves GameOver, plays the death
		// clip and stops time.
		Level.Step("set:playerHealth.PlayerDie=0");
		Assert.All(Enumerable.Range(1, 4), i => Assert.False(Built("Health" + i).activeSelf));
		Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
		Assert.True(Built("Allosaurus_01").animation.IsPlaying("Death"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Drew("DrawTexture", "MainMenuBG") && Drew("Button", "3") && Drew("Button", "4"));
		// GameOver is cleared here, and it stays 0 after a further step, so it is written only
		// once.
		PlayerPrefs.SetInt("GameOver", 0);
		Level.Step("");
		Assert.Equal(0, PlayerPrefs.GetInt("GameOver"));
		// GUI clicks use a top-left origin and are answered only in the Repaint pass. The level
		// load is carried out at the end of the frame, after Clear.
		Level.Step("click:100,425");
		Level.Step("5");
		// The reload brings time back to scale 1 and player health back to 1000.
		Assert.Equal((1, 1f, 1000), (Application.loadedLevel, Time.timeScale, playerHealth.PlayerDie));
		Assert.True(Built("Health1").activeSelf);
	}

	[Fact]
	public void MainMenuButtonsOfGameOverAndPauseLoadLevel0() {
		Level.Start("1");
		Level.Step("");
		Level.Step("set:playerHealth.PlayerDie=0");
		// On the game-over screen, the button at 545 loads level 0 and puts time back to scale 1.
		// The pause screen's button at the same point does the same.
		Level.Step("click:100,545");
		Assert.Equal((true, 0, 1f), (Level.mainMenu, Application.loadedLevel, Time.timeScale));
		Level.Start("1");
		Level.Step("Escape");
		Level.Step("click:100,545");
		Assert.Equal((true, 0), (Level.mainMenu, Application.loadedLevel));
	}

	[Fact]
	public void HealthBarIsFullAt1000AndHalfAt500() {
		Level.Start("1");
		Level.Step("");
		float Bar() { return GUI.drawn.Single(d => d.what == "HealthFG").rect.width; }
		var full = Bar();
		Assert.True(Drew("DrawTexture", "HealthBG"));
		// 1280 × 0.332 / 1.5 is about 283.31 pixels. At 500 health, half of that is about 141.65.
		Assert.Equal(1280 * 0.332 / 1.5, full, 2);
		Level.Step("set:playerHealth.PlayerDie=500");
		Assert.Equal(full / 2, Bar(), 3);
	}

	[Fact]
	public void LevelControllerCountsEnemiesSavesObjectivesAndSeesTheLevelCleared() {
		Level.Start("1");
		// Of the two enemies counted, one dies in the next step and the other, the sniper, only
		// after its death delay.
		Level.Step("set:GameController.Level1Objectives=3");
		Assert.Equal((2, false), (GameController.enemiesLeft, GameController.killed));
		Assert.Equal(3, PlayerPrefs.GetInt("Objectives"));
		Level.Step("O");
		Assert.True(GameController.Objective_Bool1);
		Level.Step("set:StaticEnemyAI.enemyHealth=0 set:Sniper.enemyHealth=0");
		Assert.Equal(1, GameController.enemiesLeft);
		// This is the same wait, 50 plus 10, after which the sniper test finds the sniper
		// destroyed.
		Level.Step("60");
		Assert.Equal((0, true), (GameController.enemiesLeft, GameController.killed));
	}

	[Fact]
	public void Level2ShowsPickedUpBombsAndLevel3SwitchesOffPickedUpGuns() {
		Level.Start("2");
		// Only the bomb whose flag is set is shown; Bomb1 stays hidden.
		Level.Step("set:PlayerPickUp.Bomb_Bool2=true");
		Assert.Equal((false, true), (Built("Bomb1").activeSelf, Built("Bomb2").activeSelf));
		Level.Start("3");
		Level.Step("set:PlayerPickUp.Gun3=true");
		var gun = Built("SentryGun3");
		Assert.False(gun.GetComponent<sentryGun>().enabled || gun.GetComponent<spinningTurret>().enabled);
		Assert.False(Built("Laser3").activeSelf || Built("Muzzle3").activeSelf || Built("GUN_ON3").activeSelf);
		Assert.True(Built("GUN_OFF3").activeSelf);
		// Gun 1's flag is not set, so its script and its ON light stay on.
		Assert.True(Built("SentryGun1").GetComponent<sentryGun>().enabled && Built("GUN_ON1").activeSelf);
	}

	[Fact]
	public void PauseHidesTheControlsAndResumeShowsThemWithAClick() {
		Level.Start("1", "Sound Status=True");
		Level.Step("Escape");
		Assert.True(GameController.isPause);
		Assert.False(Built("Radar").activeSelf || Built("Attack").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Pause"));
		// The resume button both unpauses the game and plays the click sound.
		Level.Step("click:100,300");
		Assert.False(GameController.isPause);
		Assert.True(Built("Radar").activeSelf && Built("Attack").activeSelf);
		Assert.Contains("GameController: Click", AudioSource.played);
	}

	[Fact]
	public void PauseIsSavedOnceALevelAndEscapeTogglesItBack() {
		Level.Start("1");
		// Escape held across two steps counts as one press, so the game stays paused.
		Level.Step("Escape");
		Level.Step("Escape");
		Assert.True(GameController.isPause);
		Level.Step("");
		Level.Step("Escape");
		Assert.False(GameController.isPause);
		// Pause is reset to 0 by hand, and pausing again leaves it at 0, because it is saved only
		// once in a level.
		PlayerPrefs.SetInt("Pause", 0);
		Level.Step("");
		Level.Step("Escape");
		Assert.True(GameController.isPause);
		Assert.Equal(0, PlayerPrefs.GetInt("Pause"));
	}

	[Fact]
	public void BloodFlashesWhileAHitFlagIsSetAndClears0_2SecondsLater() {
		Level.Start("1");
		Level.Step("set:sentryGun.isDrawBloodTexture=true");
		Assert.True(Drew("DrawTexture", "Blood"));
		// The flag is cleared again and the blood is no longer drawn.
		Level.Step("3");
		Assert.False(sentryGun.isDrawBloodTexture || Drew("DrawTexture", "Blood"));
	}

	[Fact]
	public void DeathScreenSavesOnlyAHigherBestScore() {
		Level.Start("1");
		Level.Step("");
		// A score of 5 does not replace the best score of 10, but a later score of 20 does.
		PlayerPrefs.SetInt("bestScore", 10);
		Level.Step("set:GameController.score=5 set:GameController.playerHealth=0");
		Assert.Equal(10, PlayerPrefs.GetInt("bestScore"));
		Assert.Equal((false, true), (Built("Player").activeSelf, Built("Death_cam").activeSelf));
		Assert.True(Drew("Box", "19") && Drew("Button", "20"));
		Level.Step("set:GameController.score=20");
		Assert.Equal(20, PlayerPrefs.GetInt("bestScore"));
	}

	[Fact]
	public void SoundOffShowsOnlyWhileSoundStatusIsTrue() {
		Level.Start("1", "Sound Status=True");
		Level.Step("");
		Assert.True(Built("SoundOff").activeSelf);
		// Without "Sound Status=True", SoundOff stays hidden.
		Level.Start("1");
		Level.Step("");
		Assert.False(Built("SoundOff").activeSelf);
	}

	[Fact]
	public void LoadStartsTheLargeActivityIndicator() {
		Level.Start("1");
		// The stub Handheld only records the style and the start, and this test reads them back.
		Level.Step("send:GameController.Load");
		Assert.Equal(AndroidActivityIndicatorStyle.Large, Handheld.activityIndicatorStyle);
		Assert.True(Handheld.activityIndicatorStarted);
	}
}
