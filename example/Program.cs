// The start: the host's part that Unity plays for the real game. It builds the scenes in code, as
// their scene files would hold them, passes the player's commands in and prints what the game shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Each frame advances this many unscaled seconds, so "wait 1" runs 30 frames and "wait 0.03"
	/// rounds 0.9 up to one frame.
	/// </summary>
	const float Step = 1f / 30;

	/// <summary>
	/// Prints the status once after the first scene is built and before any frame has run, then
	/// answers each input line.
	/// </summary>
	public static void Main() {
		Start();
		Console.WriteLine(Status());
		// Quitting is checked before ReadLine, so no further line is read after a command whose
		// frame called Application.Quit.
		for (string line; !Engine.Quitting && (line = Console.ReadLine()) != null;) Console.WriteLine(Command(line));
	}

	/// <summary>
	/// BuildLevel is set before Load because Load calls it; Quitting is reset so that the tests can
	/// start again after a quit.
	/// </summary>
	public static void Start() {
		Engine.BuildLevel = Build;
		Engine.Quitting = false;
		Engine.Load("FirstScene");
	}

	// Runs one command, then its frames, and answers with the status line.
	public static string Command(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A missing name becomes the empty string and a missing value becomes "0", so "button
		// Jump" releases the button and "axis Horizontal" sets the axis to 0.
		string verb = words.FirstOrDefault(), name = words.Skip(1).FirstOrDefault() ?? "", value = words.Skip(2).FirstOrDefault() ?? "0";
		int frames = 1;
		string said = "";
		try {
			if (verb == "press") {
				// Picks the first MonoBehaviour in the scene whose type has a public method of
				// that name with no parameters, and calls it before the frame runs.
				var button = UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).FirstOrDefault(b => b.GetType().GetMethod(name, Type.EmptyTypes) != null);
				if (button == null) return "no button calls " + name;
				button.GetType().GetMethod(name, Type.EmptyTypes).Invoke(button, null);
			} else if (verb == "click" && words.Length == 3) {
				// The point is in GUI pixels from the top-left. The next frame's OnGUI buttons see
				// it, and the frame then clears it.
				Engine.Click = (float.Parse(name, CultureInfo.InvariantCulture), float.Parse(value, CultureInfo.InvariantCulture));
			} else if (verb == "aim") {
				var target = GameObject.Find(name);
				if (target == null) return "no object named " + name;
				// Turns the object tagged MainCamera, which is the ViewCamera in a level, toward
				// the target.
				GameObject.FindGameObjectWithTag("MainCamera").transform.LookAt(target.transform);
			} else if (verb == "axis") {
				Engine.Axes[name] = float.Parse(value, CultureInfo.InvariantCulture);
			} else if (verb == "button") {
				Engine.Buttons[name] = value == "1";
			} else if (verb == "wait") {
				// Seconds become frames: "wait 3.1" gives 93, and "wait 0" or a negative time runs
				// none.
				frames = (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) / Step);
			} else if (verb == "look") {
				// Lists each GameObject in the scene with its position. Prefabs are kept out of
				// the scene, so only their clones appear.
				said = string.Concat(UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Select(o => o.name + " " + ((GameObject)o).transform.position + "\n"));
			} else {
				return "unknown command: " + line;
			}
		} catch (FormatException) {
			// Only a number that float.Parse rejects lands here.
			return "unknown command: " + line;
		}
		// Every other command also runs one frame, so its answer shows the state after that frame.
		for (int i = 0; i < frames; i++) Engine.Frame(Step);
		return said + Status();
	}

	static string Status() {
		// Shows every GUIText by object name, each enabled camera's field of view, and what the
		// last frame's OnGUI drew. The "time" figure is Time.timeScale.
		var hud = UnityEngine.Object.FindObjectsOfType(typeof(GUIText)).Select(t => ((GUIText)t).gameObject.name + " " + ((GUIText)t).text);
		var cameras = UnityEngine.Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).Select(c => c.gameObject.name + " fov " + c.fieldOfView);
		return string.Format(CultureInfo.InvariantCulture, "[{0}] time {1} | {2} | camera {3} | drew {4}", Application.loadedLevelName,
			Time.timeScale, string.Join(", ", hud), string.Join(", ", cameras), string.Join(", ", Engine.Drawn));
	}

	public static void Build(string level) {
		if (level == "FirstScene") {
			new GameObject("MainMenu").AddComponent<MainMenuButtons>();
			return;
		}
		// LevelInto and ZombieScene are built the same way. Any other name leaves the scene empty,
		// because Load has already cleared it.
		if (level != "LevelInto" && level != "ZombieScene") {
			Console.WriteLine("no scene named " + level);
			return;
		}
		// Both are prefabs outside the scene, so they do nothing until they are cloned.
		var corpse = Engine.Prefab("Corpse");
		var impact = Engine.Prefab("Impact").transform;
		var player = new GameObject("Player") { tag = "Player" };
		player.transform.position = new Vector3(0, 28, 190);
		player.AddComponent<SphereCollider>().radius = 1;
		player.AddComponent<FPSInputController>();
		// Fills PlayerHealth's textures, sounds and skins with placeholders. Then each of its
		// fields soldier1 to soldier12 gets its own prefab, set by name.
		var health = Placeholders(player.AddComponent<PlayerHealth>());
		for (int n = 1; n <= 12; n++) typeof(PlayerHealth).GetField("soldier" + n).SetValue(health, Soldier(n, corpse, impact));
		health.ia = new GameObject("Health").AddComponent<GUIText>();
		health.PlayerKilled = new GameObject("Kills").AddComponent<GUIText>();

		// Starts at the player's position with no rotation, so it looks along +z.
		var view = new GameObject("ViewCamera") { tag = "MainCamera" };
		view.transform.position = player.transform.position;
		view.AddComponent<Camera>();
		var bullet = new GameObject("BulletCamera");
		// Starts switched off. Gun.Shoot turns it on and turns the view camera off.
		bullet.AddComponent<Camera>().enabled = false;
		bullet.AddComponent<CameraBullet>();
		view.AddComponent<Gun>().BulletCamera = bullet.camera;
		var controls = new GameObject("Controls");
		controls.AddComponent<AudioSource>();
		// This AudioSource is the one printed as "sound Controls".
		controls.AddComponent<GunHanddle>().Guns = view;

		// One soldier1 clone starts at the player's position. Instantiate calls Awake on the
		// clone's components.
		UnityEngine.Object.Instantiate(health.soldier1, player.transform.position, player.transform.rotation);
		var enemy = new GameObject("Enemy");
		enemy.transform.position = new Vector3(0, 28, 150);
		enemy.AddComponent<Animation>();
		enemy.AddComponent<Enemy>().Myself = enemy.transform;
		for (int type = 1; type <= 2; type++) new GameObject("bord" + type).AddComponent<bord>().type = type;
	}

	/// <summary>
	/// Builds prefab soldierN carrying script EnemyAIN, which is looked up by name in
	/// PlayerHealth's assembly. Using dynamic lets the same fields be set on whichever of the
	/// twelve types it is.
	/// </summary>
	static GameObject Soldier(int n, GameObject corpse, Transform impact) {
		var soldier = Engine.Prefab("soldier" + n);
		dynamic script = soldier.AddComponent(typeof(PlayerHealth).Assembly.GetType("EnemyAI" + n));
		script.AnimObject = soldier;
		script.DeadReplacement = corpse;
		var gun = soldier.AddComponent<AIGun>();
		gun.Spawn = soldier.transform;
		gun.DirtImpact = gun.ConcreteImpact = impact;
		soldier.AddComponent<Animation>();
		soldier.AddComponent<AudioSource>();
		soldier.AddComponent<SphereCollider>().radius = 1;
		// body points at the prefab itself. Instantiate remaps that reference to the clone, so
		// each clone's DamageManager names its own object.
		Placeholders(soldier.AddComponent<DamageManager>()).body = soldier;
		// Status passes ApplyDamage on to the EnemyAI script's AdjustHealth.
		soldier.AddComponent<Status>();
		return soldier;
	}

	// Each texture, sound, skin and style is a blank placeholder named after the field it fills.
	static T Placeholders<T>(T part) where T : Component {
		// Only public fields of T are seen. Each matching field gets a fresh placeholder, and an
		// AudioClip array gets a single clip.
		foreach (var field in typeof(T).GetFields()) {
			if (field.FieldType == typeof(Texture2D)) field.SetValue(part, new Texture2D(1, 1) { name = field.Name });
			if (field.FieldType == typeof(AudioClip[])) field.SetValue(part, new[] { new AudioClip { name = field.Name } });
			if (field.FieldType == typeof(GUISkin)) field.SetValue(part, new GUISkin { name = field.Name });
			if (field.FieldType == typeof(GUIStyle)) field.SetValue(part, new GUIStyle());
		}
		return part;
	}
}
