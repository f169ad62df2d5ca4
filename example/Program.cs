// The host: it builds level 0 and plays it from typed commands.
using System;
using UnityEngine;
using UnityEngine.UI;

public class Program {
	
	public static void Main() {
		// Load, and any later reload of level 0, calls the builder at that index, so the array
		// must be set before the first Load.
		Scene.levels = new Action[] { Level0 };
		Scene.Load(0);
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}
	
	public static void Level0() {
		GameObject canvas = new GameObject("Canvas");
		UIController ui = canvas.AddComponent<UIController>();
		ui.img = canvas.AddComponent<Image>();
		ui.score = canvas.AddComponent<Text>();
		ui.txtrs = new Sprite[] { new Sprite("intro1"), new Sprite("intro2") };
		new GameObject("limit").transform.position = new Vector3(0, -10, 0);
		
		// Prefabs are kept out of Scene.live, so Step neither moves them nor runs their scripts;
		// only the clones made by Instantiate play.
		GameObject cube = Prefab("cube");
		cube.AddComponent<StickyObjects>();
		GameObject ball = Prefab("ball");
		ball.AddComponent<StickyBall>();
		GameObject rocket = Prefab("rocket");
		rocket.AddComponent<BlingAudio2>();
		GameObject bomb = new GameObject("bomb", true);
		GameObject core = Prefab("core");
		core.AddComponent<ResetOnDie>();
		// Setting the parent puts core among bomb's children, which Clone walks, so each
		// instantiated bomb brings its own copy of core.
		core.transform.parent = bomb.transform;
		GameObject phone = new GameObject("phone", true);
		phone.AddComponent<AudioSource>();
		GameObject[] cubes = { cube };
		phone.AddComponent<PrefabCanonRacket>().ballPrefabs = cubes;
		
		Cannon<PlayerCannon>("player", 0, true).ballPrefabs = new GameObject[] { cube, ball };
		PrefabCanonMaster2 auto = Cannon<PrefabCanonMaster2>("auto", 1, true);
		auto.ballPrefabs = cubes;
		auto.fireRate = 3;
		Cannon<Pcanon>("pcanon", 2, true).ballPrefabs = new GameObject[] { bomb };
		Cannon<Fire1>("launcher", 3, false).rocket = rocket.GetComponent<Rigidbody>();
		Cannon<PrefabCanon>("spacecanon", 4, false).rocket = ball;
		Cannon<RacketSpawner>("spawner", 5, false).phonePrefabs = new GameObject[] { phone };
	}
	
	static GameObject Prefab(string name) {
		GameObject g = new GameObject(name, true);
		g.AddComponent<Rigidbody>();
		return g;
	}
	
	// In a row, facing +z tilted 30 degrees up.
	static T Cannon<T>(string name, int place, bool audio) where T : MonoBehaviour, new() {
		GameObject g = new GameObject(name);
		// Cannons stand 2 apart along x: place 1 gives x 2, and place 5 gives x 10.
		g.transform.position = new Vector3(place * 2, 0, 0);
		g.transform.rotation = Quaternion.Euler(-30, 0, 0);
		if (audio) g.AddComponent<AudioSource>();
		return g.AddComponent<T>();
	}
	
	public static void Run(string line) {
		// Commands are wait with seconds, hit with a name, a speed and an optional other name, and
		// show; any other line is one step with the named keys pressed.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words[0] == "wait") {
			// Time passes in whole 0.02 s steps: wait 0.04 gives 2 steps, and wait 2.9 gives 145.
			for (int i = (int)Math.Round(float.Parse(words[1]) / 0.02f); i > 0; i--) Scene.Step(0.02f);
		} else if (words[0] == "hit") {
			Scene.Hit(GameObject.Find(words[1]), float.Parse(words[2]), words.Length > 3 ? GameObject.Find(words[3]) : null);
		} else if (words[0] == "show") {
			foreach (GameObject g in Scene.live) Show(g);
		} else {
			// A word that is not a KeyCode name makes Enum.Parse throw, and nothing here catches
			// it.
			Scene.Step(0.02f, Array.ConvertAll(words, word => Enum.Parse<KeyCode>(word)));
		}
	}
	
	static void Show(GameObject g) {
		Transform t = g.transform;
		// Position and rotation are the only values the stub transform keeps, and a parent is
		// shown by its name only.
		string line = g.name + (t.parent == null ? "" : " in " + t.parent.gameObject.name) + " at " + t.position + " " + t.rotation + " scale " + t.localScale;
		foreach (Component c in g.components) {
			line += " " + c.GetType().Name;
			if (c is Rigidbody r) line += " " + r.velocity;
			if (c is FixedJoint j) line += " to " + (j.connectedBody == null ? "world" : j.connectedBody.gameObject.name);
			if (c is Image i) line += " " + (i.enabled ? i.sprite.name : "hidden");
			if (c is Text x) line += " '" + x.text + "'";
		}
		Console.WriteLine(line);
	}
}
