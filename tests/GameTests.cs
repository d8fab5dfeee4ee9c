/*
 * Checks lvl1's rules by stepping Scene in 0.25 s frames, or in 0 s ones where motion would shift
 * a spawn position, and by sending collision messages directly; the last test drives the console
 * host. Each test starts from a freshly built lvl1 with the engine's static state reset.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

// One class, so that the tests, which share the engine's static state, run one at a time.
public class GameTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test. Lvl1 rebuilds
	/// only the objects, so time, input, GUI and application flags are reset here.
	/// </summary>
	public GameTests() {
		Program.Lvl1();
		Time.time = 0;
		Input.axes.Clear();
		Input.pressed.Clear();
		GUI.clicked = Application.levelAsked = null;
		AudioListener.pause = Application.quitAsked = false;
	}

	/// <summary>
	/// Only target gets the message, unlike the host's hit command, which sends it both ways.
	/// </summary>
	static void Touch(GameObject target, GameObject striker) => target.SendMessage("OnCollisionEnter", new Collision(striker));

	static void Frames(int count) {
		for (int frame = 0; frame < count; frame++) Scene.Step(0.25f);
	}

	/// <summary>
	/// Prefab waves are unregistered, so this finds only clones, in list order.
	/// </summary>
	static GameObject[] Waves() => Scene.objects.Where(g => g.GetComponent<ParticleSystem>() != null).ToArray();

	[Fact]
	public void LimitDestroysWhatTouchesIt() {
		Touch(Find("Limit"), Find("Sphere"));
		Assert.Null(Find("Sphere"));
	}

	[Fact]
	public void MothershipReleasesWavesInCycle() {
		string counts = "";
		for (int frame = 0; frame < 21; frame++) {
			Frames(1);
			// Ship prefabs are unregistered, so only released clones are counted, one digit per
			// frame.
			counts += Scene.objects.Count(g => g.tag == "enemyShip");
		}
		// lvl1 waits 4 frames for a wave's first ship and 2 for the next.
		Assert.Equal("000112222233333444445", counts);
		GameObject[] ships = Scene.objects.Where(g => g.tag == "enemyShip").ToArray();
		Assert.Equal("octopus(Clone) octopus(Clone) frog(Clone) spider(Clone) octopus(Clone)", string.Join(" ", ships.Select(g => g.name)));
		Assert.Equal(new Vector3(0, 8, 0), ships[4].transform.position);
	}

	[Fact]
	public void MothershipCountsHitsAndDestroysStrikers() {
		Touch(Find("Mothership"), Find("Sphere"));
		Touch(Find("Mothership"), Find("Probe"));
		Frames(1);
		Assert.Contains("Hits: 2", GUI.hud);
		Assert.Null(Find("Probe"));
	}

	[Fact]
	public void PlatformMovesAndRises() {
		Input.axes["Horizontal"] = 1;
		Input.axes["Vertical"] = -1;
		Frames(1);
		Assert.Equal(new Vector3(0.025f, 0, -0.025f), Find("PLayer").transform.position);
		Input.axes.Clear();
		Input.pressed.Add("space");
		Frames(1);
		Assert.Equal(new Vector3(0, 5, 0), Find("PLayer").GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void PlatformFiresPellets() {
		Input.pressed.Add("Fire1");
		// A zero-length step leaves velocities unapplied, so the pellet is still at its spawn
		// point.
		Scene.Step(0);
		GameObject pellet = Find("pellet(Clone)");
		Assert.Equal(new Vector3(0, 1, 0), pellet.transform.position);
		Assert.Equal(new Vector3(0, 10, 0), pellet.GetComponent<Rigidbody>().velocity);
		Assert.Contains("Pellets: 1", GUI.hud);
		// Scene.Step never clears input, so Fire1 must be released here by hand.
		Input.pressed.Clear();
		Scene.Step(0);
		Assert.Single(Scene.objects, g => g.tag == "pellet");
	}

	[Fact]
	public void PlatformButtonsRestartExitAndMute() {
		foreach (string button in new[] { "Restart!", "Exit!", "Mute" }) {
			GUI.clicked = button;
			Frames(1);
		}
		Assert.Equal("lvl1", Application.levelAsked);
		Assert.True(Application.quitAsked);
		Assert.True(AudioListener.pause);
		// GUI.clicked is never cleared here, so "Mute" stays clicked for this extra frame, which
		// checks that the pause is toggled back.
		Frames(1);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void ProbeColourPingPongs() {
		Material material = Find("Probe").GetComponent<Renderer>().material;
		// The constructor reset Time.time, so the three checks see times of 0, 0.5 and 1.
		Scene.Step(0);
		Assert.Equal(Color.red, material.color);
		Scene.Step(0.5f);
		Assert.Equal(new Color(0.5f, 0, 0, 1), material.color);
		Scene.Step(0.5f);
		Assert.Equal(new Color(0, 0, 0, 1), material.color);
	}

	[Fact]
	public void ShipsTakeHits() {
		GameObject ship = Program.Make("ship", "enemyShip"), frail = Program.Make("frail", "enemyShip");
		ship.AddComponent<ships_Behaviour>().maxHealth = 2;
		frail.AddComponent<ships_Behaviour>();
		Touch(ship, Program.Make("pellet", "pellet"));
		Assert.Null(Find("pellet"));
		Assert.NotNull(Find("ship"));
		Touch(ship, Find("Limit"));
		Touch(frail, Find("Limit"));
		Assert.NotNull(Find("Limit"));
		Assert.Null(Find("ship") ?? Find("frail"));
	}

	[Fact]
	public void SphereShrinksOnHits() {
		GameObject sphere = Find("Sphere");
		// One frame runs first, so Sphere's Start runs before the touches.
		Frames(1);
		Touch(sphere, Find("Limit"));
		Assert.False(sphere.GetComponent<AudioSource>().isPlaying);
		Touch(sphere, Program.Make("ship", "enemyShip"));
		Assert.Equal(new Vector3(0.99f, 0.99f, 0.99f), sphere.transform.localScale);
		Assert.Null(Find("ship"));
		Assert.True(sphere.GetComponent<AudioSource>().isPlaying);
		Touch(sphere, Program.Make("pellet", "pellet"));
		Assert.Equal(new Vector3(0.989f, 0.989f, 0.989f), sphere.transform.localScale);
	}

	[Fact]
	public void MovingBeingLeavesAWaveEachWaveDelayTravelled() {
		// Removing being2 from Scene.objects without Destroy just stops it being stepped, so only
		// being1's waves are made.
		Scene.objects.Remove(Find("being2"));
		Find("being1").transform.position = new Vector3(0, 3, 0);
		Frames(5);
		Assert.Equal(new[] { new Vector3(0.5f, 0, 0), new Vector3(1, 0, 0) }, Waves().Select(g => g.transform.position));
	}

	[Fact]
	public void StillBeingLeavesWavesThatFade() {
		// being2 has a speed of 0, so the waves checked here come from a being standing still.
		Scene.objects.Remove(Find("being1"));
		Frames(2);
		GameObject first = Waves().Single();
		Assert.Equal(2, first.GetComponent<ParticleSystem>().startLifetime);
		Assert.Equal(0.875f, first.GetComponent<Renderer>().material.GetColor("_TintColor").a);
		Frames(2);
		Assert.Equal(2, Waves().Length);
		Frames(5);
		Assert.DoesNotContain(first, Scene.objects);
	}

	[Fact]
	public void BeingTurnsGreenOnTouchingPlayerOrBeing() {
		Touch(Find("being1"), Find("Limit"));
		Touch(Find("being2"), Find("being1"));
		Frames(3);
		Touch(Find("being1"), Find("PLayer"));
		Frames(2);
		Assert.Equal("greenWave(Clone) wave(Clone) greenWave(Clone) greenWave(Clone)", string.Join(" ", Waves().Select(g => g.name)));
	}

	[Fact]
	public void HostPlaysTypedInput() {
		// The script fires, hits the mothership with the pellet clone, names a missing object and
		// clicks Exit!. If that click asks to quit, Main returns after printing its line, so the
		// last Fire1 is never played, which the absence of "Pellets: 2" checks.
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Console.SetIn(new StringReader("Fire1\nhit=pellet(Clone),Mothership\nhit=nobody,Mothership\nclick=Exit!\nFire1\n"));
		Program.Main();
		Assert.Contains("Pellets: 1\nHits: 1", output.ToString());
		Assert.Contains("no live object named nobody", output.ToString());
		Assert.DoesNotContain("Pellets: 2", output.ToString());
	}
}
