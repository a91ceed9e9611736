// The start: the host's part of Unity for one level of the game. It builds the level's scene in code,
// as the scene file would hold it (textures, clips and sounds are blank placeholders), and runs it on
// the engine stand-in of stubs/UnityEngine, one line of standard input a frame, printing the state
// after each line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Level {
	/// <summary>The objects that the scene built, by name (clones left out).</summary>
	public static readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();
	/// <summary>Set once level 0, the main menu (not in this source), is loaded: the run ends there.</summary>
	public static bool mainMenu;

	public static void Main(string[] args) {
		// Float output and parsing both go through the current culture, so fixing it here keeps
		// the decimal point a '.' in every printed position and time, whatever machine the run is
		// on.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start(args);
		string line;
		// The run stops at the end of input or once a frame has loaded level 0; a line that Step
		// rejects prints nothing.
		while (!mainMenu && (line = Console.ReadLine()) != null) {
			if (Step(line))
				Print();
		}
	}

	/// <summary>
	/// Loads the level of the first argument (1 to 4, default 1) as a new run does, with the
	/// "key=value" arguments as PlayerPrefs strings already saved by the game's menu.
	/// </summary>
	public static void Start(params string[] args) {
		// Clearing first lets a second Start begin from empty prefs. Each argument is split at its
		// first '=', so "a=b=c" stores key "a" with the string "b=c".
		PlayerPrefs.stored.Clear();
		foreach (var pair in args.Where(a => a.Contains('=')))
			PlayerPrefs.SetString(pair.Remove(pair.IndexOf('=')), pair.Substring(pair.IndexOf('=') + 1));
		Time.timeScale = 1;
		Time.time = 0;
		AudioSource.played.Clear();
		// Engine.Frame calls loadScene when a script asks Application.LoadLevel for a level, so
		// later loads rebuild through Build as this first one does.
		Engine.loadScene = Build;
		Engine.Clear();
		// A first argument that is no integer, such as "key=value", gives level 1. Any integer is
		// taken: 0 ends the run at once, and every other value builds the same objects.
		Application.loadedLevel = args.Length > 0 && int.TryParse(args[0], out var level) ? level : 1;
		Build(Application.loadedLevel);
	}

	static void Build(int level) {
		// The previous level's objects were removed by Engine.Clear, so emptying the table keeps
		// Print to this load's objects.
		built.Clear();
		mainMenu = level == 0;
		if (mainMenu)
			return;
		// Each of the 23 styles is named by its index, so GUI.drawn reports a style as a number
		// from 0 to 22.
		var skin = new GUISkin { customStyles = Enumerable.Range(0, 23).Select(i => new GUIStyle { name = i.ToString() }).ToArray() };
		var menu = Texture("MainMenuBG");
		var click = new AudioClip { name = "Click" };
		var bite = new AudioClip { name = "Bite" };

		var player = Make("Player");
		player.tag = "Player";
		var model = Make("Allosaurus_01");
		// The clip order matters: index 0 is Attack, 1 Shoot, 2 Death, 3 Run, 4 Idle, as handed
		// out below.
		var clips = Animate(model, "Attack", "Shoot", "Death", "Run", "Idle");
		var attack = Make("Attack");
		var health = player.AddComponent<playerHealth>();
		health.guiSkin = skin;
		health.model = model.transform;
		health.AttackAnim = clips[0];
		health.deathAnim = clips[2];
		health.runAnim = clips[3];
		health.IdelAnim = clips[4];
		health.Attack = attack;
		health.mainMenuBG = menu;
		// Set fills the fields Health1 to Health4 by name, so a field the class lacks throws here
		// when the scene is built.
		for (int i = 1; i <= 4; i++)
			Set(health, "Health" + i, Make("Health" + i));
		var bar = player.AddComponent<healthbar>();
		bar.guiSkin = skin;
		bar.clockBG = Texture("HealthBG");
		bar.clockFG = Texture("HealthFG");

		var fireButton = Make("FireButton");
		fireButton.AddComponent<GUITexture>();
		var fire = fireButton.AddComponent<FireButton>();
		fire.Attack = clips[0];
		fire.shootFrontPlayerAnim = clips[1];
		fire.myskin = skin;
		var joystick = Make("Joystick");
		fire.Stand_Button = joystick.AddComponent<PlayerRelativeControl>();
		fire.Crouch_Button = joystick.AddComponent<PlayerRelativeControl2>();
		// Both controls sit on one object, and only the standing one runs until FireButton
		// switches them.
		fire.Crouch_Button.enabled = false;

		var dino = Enemy("Dino", 0, 40, "Enemy");
		var chase = dino.AddComponent<StaticEnemyAI>();
		Animate(chase, "runAnim", "idleAnim", "deathAnim", "attackAnim");
		chase.model = chase.enemyForDist = chase.EnemyPos = dino.transform;
		chase.EnemyDestroy = chase.bloodEffect1 = dino;
		// The prefab stays out of the scene, so no frame updates it and no Find returns it.
		chase.Regdoll = Prefab("Regdoll");
		chase.bloodEffect = Prefab("Blood");
		chase.family = Make("family");
		chase.family1 = Make("family1");
		chase.zombieAttack1 = chase.zombieAttack2 = bite;
		for (int i = 1; i <= 4; i++)
			Set(chase, "Health" + i, Make("DinoHealth" + i));

		var sniper = Enemy("Sniper", 20, 0, "Enemy");
		var snipe = sniper.AddComponent<StaticEnemyAI1>();
		Animate(snipe, "runAnim", "idleAnim", "deathAnimation", "attackAnim", "fireReadyAnim");
		snipe.model = snipe.enemyForDist = sniper.transform;
		snipe.EnemyDestroy = sniper;
		snipe.zombieAttack1 = snipe.zombieAttack2 = bite;

		var chaser = Enemy("Chaser", -40, 0, "Untagged");
		var plain = chaser.AddComponent<StaticEnemyAId>();
		Animate(plain, "runAnim", "idleAnim", "deathAnim", "attackAnim");
		plain.model = plain.enemyForDist = chaser.transform;

		var patrol = Enemy("Patrol", 0, -20, "Untagged");
		var proximity = patrol.AddComponent<PlayerProximitySwitch>();
		proximity.enemy = patrol.transform;
		proximity.patrolScript = patrol.AddComponent<PatrolJavaScript>();
		proximity.AIscript = patrol.AddComponent<RunPatrolJavaScript>();

		var controller = Make("GameController");
		controller.AddComponent<AudioSource>();
		var game = controller.AddComponent<GameController>();
		game.guiSkin = skin;
		game.radar1 = Make("Radar");
		game.Attack = attack;
		game.Player_Object = player;
		game.Death_cam = Make("Death_cam");
		game.RAGDOLL = Make("RAGDOLL");
		game.Blood_Draw = Texture("Blood");
		game.mainMenuBG = menu;
		game.btn_click = click;
		game.Player_DieSound = new AudioClip { name = "PlayerDie" };
		for (int i = 1; i <= 4; i++) {
			// The bombs and the GUN_OFF objects start hidden, so GameObject.Find and the frame
			// loop skip them until something shows them.
			Set(game, "Bomb" + i, Make("Bomb" + i, false));
			var gun = Make("SentryGun" + i);
			Set(game, "SenetryGun" + i, gun.AddComponent<sentryGun>());
			Set(game, "Sntryscript" + i, gun.AddComponent<spinningTurret>());
			foreach (var part in new[] { "Laser", "Muzzle", "GUN_ON" })
				Set(game, part + i, Make(part + i));
			Set(game, "GUN_OFF" + i, Make("GUN_OFF" + i, false));
		}

		Make("Sound").AddComponent<bomb_sound>().SoundOff = Make("SoundOff");
	}

	static GameObject Make(string name, bool active = true) {
		// Every made object enters the scene through the GameObject constructor. A repeated name
		// overwrites the table entry, so only the last object of that name is printed.
		var made = built[name] = new GameObject(name);
		made.SetActive(active);
		return made;
	}

	/// <summary>An asset to instantiate from: not in the scene.</summary>
	static GameObject Prefab(string name) {
		var prefab = new GameObject(name);
		// The constructor has already added it to the scene, so it is taken out again.
		Engine.scene.Remove(prefab);
		return prefab;
	}

	static Texture Texture(string name) {
		return new Texture { name = name, width = 256 };
	}

	/// <summary>Each enemy has its body, its animation and its voice, and is its own model.</summary>
	static GameObject Enemy(string name, float x, float z, string tag) {
		var enemy = Make(name);
		enemy.tag = tag;
		enemy.transform.position = new Vector3(x, 0, z);
		enemy.AddComponent<Rigidbody>();
		enemy.AddComponent<Animation>();
		enemy.AddComponent<AudioSource>();
		return enemy;
	}

	static AnimationClip[] Animate(GameObject model, params string[] names) {
		// Enemy has already added an Animation, and it is reused; the player's model gets a new
		// one.
		var animation = model.animation ?? model.AddComponent<Animation>();
		var clips = names.Select(n => new AnimationClip { name = n }).ToArray();
		foreach (var clip in clips)
			animation.AddClip(clip, clip.name);
		return clips;
	}

	/// <summary>Gives the script's clip fields clips of their own names.</summary>
	static void Animate(MonoBehaviour script, params string[] fields) {
		// Each clip is named after its field and registered under that name, so the script can
		// play its own field's clip.
		foreach (var clip in Animate(script.gameObject, fields))
			Set(script, clip.name, clip);
	}

	static void Set(object script, string field, object value) {
		script.GetType().GetField(field).SetValue(script, value);
	}

	/// <summary>
	/// One line of input: an optional count of frames (default 1), then what each frame holds: key
	/// names, touch:X,Y, click:X,Y; and what is done once before them: player:X,Z, send:Object.Method,
	/// set:Name.Field=value. A line that can't be read is reported and skipped: false.
	/// </summary>
	public static bool Step(string line) {
		// A leading integer sets the frame count. "0 send:Dino.Die" applies the inputs and runs
		// the send but no frame, then prints.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
		var frames = 1;
		if (words.Count > 0 && int.TryParse(words[0], out var count)) {
			frames = count;
			words.RemoveAt(0);
		}
		var keys = new HashSet<KeyCode>();
		var touches = new List<Touch>();
		Vector2? click = null;
		var once = new List<Action>();
		try {
			foreach (var word in words) {
				var what = word.Substring(word.IndexOf(':') + 1);
				// A word without ':' has IndexOf -1, so Math.Max gives Remove(0), an empty prefix,
				// and "what" is the whole word: "Escape" becomes a key. Enum.Parse matches names
				// with case, so "escape" throws.
				switch (word.Remove(Math.Max(word.IndexOf(':'), 0))) {
				case "touch":
					touches.Add(new Touch { position = Point(what) });
					break;
				case "click":
					click = Point(what);
					break;
				case "player":
					var to = Point(what);
					// The lookup happens while the line is read, so an unknown name rejects the
					// whole line before anything is applied.
					var player = built["Player"].transform;
					// Only X and Z are moved; the height is kept.
					once.Add(() => player.position = new Vector3(to.x, player.position.y, to.y));
					break;
				case "send":
					var receiver = built[what.Remove(what.IndexOf('.'))];
					once.Add(() => receiver.SendMessage(what.Substring(what.IndexOf('.') + 1)));
					break;
				case "set":
					// Setter resolves the field and converts the value now, so a bad set also
					// rejects the line before any effect.
					once.Add(Setter(what.Remove(what.IndexOf('.')), what.Substring(what.IndexOf('.') + 1)));
					break;
				case "":
					keys.Add(Enum.Parse<KeyCode>(word));
					break;
				default:
					throw new FormatException("no such input: " + word);
				}
			}
		}
		catch (Exception e) {
			Console.Error.WriteLine("skipped '" + line + "': " + e.Message);
			return false;
		}
		// The same keys and touches hold for every frame of the line. Input.before is copied after
		// each frame, so GetKeyDown is true only in the first frame.
		Input.held = keys;
		Input.touches = touches;
		Input.click = click;
		// The one-time actions run in the order written, before the first frame.
		foreach (var act in once)
			act();
		// Frames stop early when one of them loads level 0.
		for (int i = 0; i < frames && !mainMenu; i++)
			Engine.Frame();
		return true;
	}

	static Vector2 Point(string text) {
		// Text without a comma fails on xy[1], and Step reports that as a skipped line.
		var xy = text.Split(',');
		return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
	}

	/// <summary>Field=value of a script on the object of that name, else a static field of the class of that name.</summary>
	static Action Setter(string name, string assignment) {
		// The field is the text before the first '='; with no '=', Remove(-1) throws.
		var field = assignment.Remove(assignment.IndexOf('='));
		object target = null;
		if (built.TryGetValue(name, out var gameObject))
			target = gameObject.GetComponents<MonoBehaviour>().FirstOrDefault(s => s.GetType().GetField(field) != null);
		var info = target?.GetType().GetField(field) ?? typeof(GameController).Assembly.GetType(name, true).GetField(field)
			?? throw new MissingFieldException(name, field);
		// The text is converted to the field's type now, so "set:X.flag=true" gives a bool. Text
		// that does not fit the type throws while the line is read.
		var value = Convert.ChangeType(assignment.Substring(assignment.IndexOf('=') + 1), info.FieldType, CultureInfo.InvariantCulture);
		// The converted value is captured here and only written when Step runs the action.
		return () => info.SetValue(target, value);
	}

	static void Print() {
		Console.WriteLine($"time {Time.time:0.##} level {Application.loadedLevel} timeScale {Time.timeScale}" + (mainMenu ? ": the main menu is loaded, the run ends" : ""));
		Console.WriteLine($"StaticEnemyAI.enemyHealth {StaticEnemyAI.enemyHealth} playerHealth.PlayerDie {playerHealth.PlayerDie} GameController.playerHealth {GameController.playerHealth}"
			+ $" isPause {GameController.isPause} killed {GameController.killed} enemiesLeft {GameController.enemiesLeft} score {GameController.score} Gun.currentRounds {Gun.currentRounds}");
		foreach (var gameObject in built.Values) {
			// A destroyed object stays in the table, and the bool conversion of Object reports it
			// as destroyed.
			var state = !gameObject ? "destroyed" : gameObject.activeSelf ? "active" : "hidden";
			var playing = gameObject.animation?.Cast<AnimationState>().Where(s => s.enabled).Select(s => s.name) ?? new string[0];
			var disabled = gameObject.GetComponents<MonoBehaviour>().Where(s => !s.enabled).Select(s => s.GetType().Name);
			Console.WriteLine($"  {gameObject.name} {state} at {gameObject.transform.position}"
				+ (playing.Any() ? " playing " + string.Join(",", playing) : "") + (disabled.Any() ? " disabled " + string.Join(",", disabled) : ""));
		}
		// Instantiate names each clone after its original with "(Clone)", and such clones are kept
		// out of the table.
		Console.WriteLine("clones " + Engine.scene.Count(g => g.name.EndsWith("(Clone)")));
		// Each OnGUI pass empties the list first, so it holds only the last frame's Repaint pass.
		foreach (var (kind, what, rect) in GUI.drawn)
			Console.WriteLine($"  GUI {kind} {what} {rect}");
		Console.WriteLine("sounds " + string.Join(", ", AudioSource.played));
		// Emptying the list makes each print show only the sounds played since the previous one.
		AudioSource.played.Clear();
		Console.WriteLine("PlayerPrefs " + string.Join(", ", PlayerPrefs.stored.Select(p => p.Key + "=" + p.Value)));
		if (Handheld.activityIndicatorStarted)
			Console.WriteLine("activity indicator " + Handheld.activityIndicatorStyle + " started");
	}
}
