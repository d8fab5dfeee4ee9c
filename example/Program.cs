/*
 * Builds level lvl1 from GameObjects registered in Scene.objects, then plays it from console
 * input. Each line sets keys, axes, a GUI click or collisions, steps its frames at 0.1 s, and
 * prints the HUD and every object's state. A quit request ends the loop, and a request for lvl1
 * rebuilds the level.
 */
using System;
using System.Globalization;
using UnityEngine;

// Does the engine's part: builds lvl1, then plays a frame of 0.1 s for each line of input.
public static class Program {
	/// <summary>
	/// Registered objects get Start, Update and OnGUI from Scene.Step, and Find can reach them.
	/// </summary>
	public static GameObject Make(string name, string tag = "Untagged") {
		GameObject g = new GameObject(name) { tag = tag };
		Scene.objects.Add(g);
		return g;
	}

	public static GameObject Find(string name) => Scene.objects.Find(g => g.name == name);

	/// <summary>
	/// Ship and Wave build unregistered prefabs, which never run; Object.Instantiate registers
	/// their clones.
	/// </summary>
	static Transform Ship(string name, int maxHealth) {
		GameObject ship = new GameObject(name) { tag = "enemyShip" };
		ship.AddComponent<ships_Behaviour>().maxHealth = maxHealth;
		return ship.transform;
	}

	static Transform Wave(string name, Color tint) {
		GameObject wave = new GameObject(name);
		wave.AddComponent<Renderer>().material.SetColor("_TintColor", tint);
		wave.AddComponent<ParticleSystem>();
		return wave.transform;
	}

	static void Being(string name, float x, float speed) {
		GameObject being = Make(name, "being");
		being.transform.position = new Vector3(x, 0, 5);
		being.AddComponent<Rigidbody>().velocity = new Vector3(speed, 0, 0);
		WaterThreadingEffect_beings effect = being.AddComponent<WaterThreadingEffect_beings>();
		effect.prefabWave = Wave("wave", new Color(1, 1, 1, 1));
		effect.prefabWaveGreen = Wave("greenWave", new Color(0, 1, 0, 1));
		effect.waveDelay = effect.staticWaveDelay = 0.5f;
		effect.startOnVelocity = 0.1f;
	}

	public static void Lvl1() {
		// Clearing first makes a restart rebuild the level from scratch.
		Scene.objects.Clear();
		platform_movement platform = Make("PLayer").AddComponent<platform_movement>();
		platform.ascendForce = 20;
		platform.initialVelocity = 10;
		platform.pelletPrefab = new GameObject("pellet") { tag = "pellet" }.AddComponent<Rigidbody>();
		platform.gameObject.AddComponent<Rigidbody>();
		Mothership_Behaviour mothership = Make("Mothership").AddComponent<Mothership_Behaviour>();
		mothership.transform.position = new Vector3(0, 10, 0);
		mothership.octopusShip = Ship("octopus", 1);
		mothership.frogShip = Ship("frog", 2);
		mothership.spiderShip = Ship("spider", 3);
		mothership.octopusNumber = 2;
		mothership.frogNumber = mothership.spiderNumber = 1;
		mothership.timeBetweenRelease = 0.5f;
		mothership.timeBetweenWave = 1;
		Make("Sphere").AddComponent<sphere_Behaviour>().gameObject.AddComponent<AudioSource>();
		Make("Limit").AddComponent<Limit_Behaviour>();
		Make("Probe").AddComponent<probeScript>().gameObject.AddComponent<Renderer>();
		Being("being1", -5, 1);
		Being("being2", 5, 0);
	}

	public static void Main() {
		Lvl1();
		for (string line; (line = Console.ReadLine()) != null; ) {
			// A numeric word sets the count, and the last one wins. With 0, nothing is stepped and
			// the line's input stays set for the next line.
			int frames = 1;
			foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
				// hit=a,b gives three parts, Horizontal=0.5 gives two, and a plain word gives one,
				// which is taken as a pressed key or button.
				string[] pair = word.Split('=', ',');
				if (int.TryParse(word, out int count)) frames = count;
				else if (pair[0] == "click") GUI.clicked = pair[1];
				else if (pair[0] == "hit") {
					GameObject a = Find(pair[1]), b = Find(pair[2]);
					if (a == null || b == null) Console.WriteLine("no live object named " + (a == null ? pair[1] : pair[2]));
					else {
						// If a's handler destroys b, b's destroyed flag makes this second message
						// do nothing.
						a.SendMessage("OnCollisionEnter", new Collision(b));
						b.SendMessage("OnCollisionEnter", new Collision(a));
					}
				}
				else if (pair.Length == 2) Input.axes[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
				else Input.pressed.Add(word);
			}
			for (int i = 0; i < frames; i++) {
				Scene.Step(0.1f);
				// Clearing after each frame means a line's input acts only in its first frame.
				Input.axes.Clear();
				Input.pressed.Clear();
				GUI.clicked = null;
			}
			// OnGUI rebuilds the HUD each frame, so only the last frame's labels show.
			Console.WriteLine("> " + line + "\n" + GUI.hud.TrimEnd());
			foreach (GameObject g in Scene.objects) {
				Rigidbody body = g.GetComponent<Rigidbody>();
				AudioSource audio = g.GetComponent<AudioSource>();
				Material m = g.GetComponent<Renderer>()?.material;
				// Probe's colour is read under _Color, the key of Material.color; every other
				// object's is read under _TintColor, the key Wave sets.
				Console.WriteLine("  " + g.name + " at " + g.transform.position + " scale " + g.transform.localScale
					+ (body != null ? " velocity " + body.velocity : "") + (audio != null ? " playing " + audio.isPlaying : "")
					+ (m != null ? " colour " + m.GetColor(g.name == "Probe" ? "_Color" : "_TintColor") : ""));
			}
			if (Application.quitAsked) return;
			if (Application.levelAsked == "lvl1") {
				Application.levelAsked = null;
				Lvl1();
			}
		}
	}
}
