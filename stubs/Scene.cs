/*
 * Stand-in for the game's Unity scene and its prefabs: builds in code the plainest objects that the
 * scripts look up by name, tag, layer or type, wired as their inspector fields would be. The art is
 * blank: meshes, clips and sounds are empty named placeholders.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the game's objects in code, wiring each script's fields by hand. Build creates the player
/// with MainClass and its camera, an orthographic interface camera with its buttons and texts, the
/// sound sources, a pool of three balls, and the glass, debris, bonus, bullet and door prefabs
/// passed to Engine.Prefab. It then chains a door world and three easy worlds, each placed at the
/// previous world's nextPosition, 40 further along, so at z -130, -90, -50 and -10, and leaves the
/// other worlds free and aside. Its flag chooses between forward-only movement and following the
/// Target1, Target2, Target3 chain.
/// </summary>
public static class Scene {
	const float worldY = -4.155046f, worldLength = 40f, playerY = 1.346825f;

	static GameObject Make(string name, Transform parent, float x, float y, float z, int layer = 0) {
		GameObject go = new GameObject(name);
		go.layer = layer;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.SetParentLocal(parent);
		return go;
	}
	static T Sound<T>(GameObject go) where T : Component, new() {
		go.AddComponent<AudioSource>().clip = new AudioClip { name = go.name };
		return go.AddComponent<T>();
	}
	static Animation Animated(GameObject go, string clip) {
		Animation a = go.AddComponent<Animation>();
		a.clip = new AnimationClip { name = clip };
		return a;
	}
	static TextMesh Text(string name, Transform parent, float x, float y, string text, bool visible = true) {
		GameObject go = Make(name, parent, x, y, 5f);
		go.AddComponent<Renderer>().enabled = visible;
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}
	static GameObject Button(string name, Transform parent, float x, float y, bool on = true) {
		GameObject go = Make(name, parent, x, y, 5f, 10);
		go.AddComponent<SpriteRenderer>().enabled = on;
		Collider c = go.AddComponent<Collider>();
		c.enabled = on;
		c.size = new Vector3(3f, 1.2f, 1f);
		return go;
	}
	static Rigidbody Body(GameObject go, bool kinematic) {
		Rigidbody r = go.AddComponent<Rigidbody>();
		r.isKinematic = kinematic;
		go.AddComponent<Collider>();
		return r;
	}

	// A breakable obstacle's part: ParentBreakScript with its particles and sounds, and pieces named
	// PREFIX1.. on layer 8, hidden until broken; neighbours[i] lists the piece numbers piece i+1 touches.
	static ParentBreakScript Breakable(string name, Transform parent, GameObject realParent, TypeOfObstical type, string prefix, int[] roots, int[][] neighbours, bool kinematic = true) {
		GameObject holder = Make(name, parent, 0, 0, 0);
		holder.AddComponent<Renderer>();
		ParentBreakScript p = holder.AddComponent<ParentBreakScript>();
		p.tipPrepreke = type;
		p.realParent = realParent;
		p.particli = Make("particles", holder.transform, 0, 0, 0).AddComponent<ParticleSystem>();
		p.zvuk1 = Make("zvuk1", holder.transform, 0, 0, 0).AddComponent<AudioSource>();
		p.zvuk2 = Make("zvuk2", holder.transform, 0, 0, 0).AddComponent<AudioSource>();
		var pieces = new List<ChildBreakScript>();
		for (int i = 0; i < neighbours.Length; i++) {
			GameObject piece = Make(prefix + (i + 1), holder.transform, i - neighbours.Length / 2, 0, 0, 8);
			Body(piece, kinematic);
			piece.AddComponent<Renderer>().enabled = false;
			if (type == TypeOfObstical.Debrief)
				piece.AddComponent<DebriefScript>();
			ChildBreakScript c = piece.AddComponent<ChildBreakScript>();
			c.isRoot = System.Array.IndexOf(roots, i + 1) >= 0;
			pieces.Add(c);
		}
		for (int i = 0; i < neighbours.Length; i++)
			pieces[i].neighbourList = System.Array.ConvertAll(neighbours[i], n => pieces[n - 1]);
		return p;
	}

	static GameObject Ball(string name, Transform parent, bool kinematic) {
		GameObject ball = Make(name, parent, 0, 0, 0);
		ball.tag = "Lopta";
		Body(ball, kinematic);
		Sound<BallScript>(ball);
		Animated(ball, "Lopta nestaje");
		GameObject shadow = Make("Blob Shadow Projector", ball.transform, 0, 0.5f, 0);
		shadow.AddComponent<Projector>();
		shadow.AddComponent<FixedRotation>();
		return ball;
	}

	// A world in the chain at z, or a free one (z null) waiting aside at x -250.
	static WorldSetScript World(string name, TypeOfWorld kind, float? z) {
		GameObject go = z == null ? Make(name, null, -250f, 0, 0) : Make(name, null, 0, worldY, z.Value);
		WorldSetScript w = go.AddComponent<WorldSetScript>();
		w.tipSveta = kind;
		w.free = z == null;
		w.nextPosition = Make("nextPosition", go.transform, 0, 0, worldLength).transform;
		if (kind == TypeOfWorld.DoorWorld) {
			Make("gate", go.transform, 0, 5.5f, 5f, 14).AddComponent<Collider>();
			w.obsticlePositions = new[] { Make("o1", go.transform, 0, 5.5f, 25f).transform };
		} else {
			w.obsticlePositions = new[] { Make("o1", go.transform, 0, 5.5f, 15f).transform, Make("o2", go.transform, 0, 5.5f, 30f).transform };
			w.bonusPositions = new[] { Make("b1", go.transform, -2f, 5.5f, 10f).transform, Make("b2", go.transform, 2f, 5.5f, 25f).transform };
			w.bonusNumber = 1;
		}
		return w;
	}

	static GameObject Doors(string name, int switches) {
		GameObject root = Make(name, null, 0, 0, 0);
		DoorScript d = root.AddComponent<DoorScript>();
		d.doors = new[] { Make("door1", root.transform, -1, 0, 2), Make("door2", root.transform, 1, 0, 2) };
		foreach (GameObject door in d.doors)
			Animated(door, "Vrata otvaranje");
		d.buttons = new GameObject[switches];
		for (int i = 0; i < switches; i++) {
			d.buttons[i] = Make("switch" + (i + 1), root.transform, 2 * i - switches + 1, 2, 0);
			d.buttons[i].AddComponent<Collider>();
			d.buttons[i].AddComponent<MeshFilter>().mesh = new Mesh { name = "prekidac" };
			Animated(d.buttons[i], "Prekidac");
			Sound<DoorChild>(d.buttons[i]).replace = new Mesh { name = "prekidac pritisnut" };
		}
		Engine.Prefab(root);
		return root;
	}

	public static void Build(bool path) {
		// The player and its camera
		GameObject player = Make("PlayerHolder", null, 0, playerY, -200f);
		Body(player, true);
		MainClass main = player.AddComponent<MainClass>();
		GameObject mainCamera = Make("Main Camera", player.transform, 0, 0, 0);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>().backgroundColor = Color.white;
		mainCamera.AddComponent<Collider>();
		Animated(mainCamera, "Kamera trese");
		mainCamera.AddComponent<Vignetting>();
		mainCamera.AddComponent<EnableCameraDepthInForward>();
		Make("ballsAddedParticles", mainCamera.transform, 0, 0, 2).AddComponent<ParticleSystem>();
		Make("hitParticles", mainCamera.transform, 0, 0, 2).AddComponent<ParticleSystem>();

		// The interface camera and its buttons and texts
		GameObject ui = Make("Camera", null, 0, -1000f, 0);
		Camera uiCamera = ui.AddComponent<Camera>();
		uiCamera.orthographic = true;
		Animated(Button("StartButton", ui.transform, 0, 0), "Start odlazi");
		Button("quitButton", ui.transform, 0, -3f);
		GameObject pauseHolder = Make("buttonPauseHolder", ui.transform, 0, 0, 0);
		Animated(Button("buttonPause", pauseHolder.transform, -1f, -1f, false), "Pauza pretisnuta");
		Button("Interfejs2_3", ui.transform, -7f, 1.5f);
		Button("Interfejs2_2", ui.transform, -7f, 0);
		Button("Interfejs2_1", ui.transform, -7f, -1.5f);
		GameObject gameOver = Make("GameOverButton", ui.transform, 0, 2f, 5f);
		Animated(gameOver, "Start pojavljuje");
		Animated(Text("numberOfBallsText", ui.transform, -6f, 4f, "").gameObject, "Lopte dodate");
		Text("HighScoreText", ui.transform, 0, 4f, "0");
		Text("HighScoreBesttext", ui.transform, -6f, -4f, "");
		Text("HighScoreGameOVerText", ui.transform, 0, 1f, "", false);
		GameObject gateHolder = Make("GateTextHolder", ui.transform, 0, 2.5f, 0);
		Animated(gateHolder, "Kapija");
		Text("GateText", gateHolder.transform, 0, 0, "");

		// Sounds, holders and the ball pool
		foreach (string sound in new[] { "soundGameOver", "soundNewStage", "soundAddBalls", "soundClick", "soundUdarac", "soundFire", "music" })
			Make(sound, null, 0, 0, 0).AddComponent<AudioSource>();
		Make("SoundManager", null, 0, 0, 0).AddComponent<SoundManager>();
		Make("helpHolder", null, 0, 0, 0);
		Make("dzac1(Clone)", null, 0, -500f, 0).AddComponent<MeshFilter>().mesh = new Mesh { name = "drzac1" };
		Make("drzac2(Clone)", null, 0, -500f, 0).AddComponent<MeshFilter>().mesh = new Mesh { name = "drzac2" };
		GameObject balls = Make("balls", null, 0, -500f, 0);
		for (int i = 0; i < 3; i++)
			Ball("Lopta", balls.transform, true);
		Make("Wall", null, 8f, playerY, -150f, 12).AddComponent<Collider>();

		// Prefabs
		GameObject glass = Make("Glass", null, 0, 0, 0);
		Transform holders = Breakable("glass", glass.transform, glass, TypeOfObstical.Regular, "g", new[] { 1, 4 },
			new[] { new[] { 2 }, new[] { 1, 3, 5 }, new[] { 2, 4 }, new[] { 3 }, new[] { 2 } }).transform;
		GameObject drzaci = Make("drzaci", holders, 0, 0, 0);
		for (int i = 0; i < 2; i++)
			Make("drzac", drzaci.transform, 3 * i - 1.5f, 0, 0).AddComponent<MeshFilter>().mesh = new Mesh { name = "drzac prazan" };
		Engine.Prefab(glass);
		GameObject debris = Make("Debris", null, 0, 0, 0);
		Breakable("debris", debris.transform, debris, TypeOfObstical.Debrief, "d", new int[0], new[] { new int[0], new int[0], new int[0] }, false);
		Engine.Prefab(debris);
		GameObject bonus = Make("Bonus", null, 0, 0, 0);
		GameObject beam = Make("snop", bonus.transform, 0, 0, 0);
		Animated(beam, "Snop");
		GameObject bonusParticles = Make("bonusParticles", bonus.transform, 0, 0, 0);
		ParentBreakScript bonusGlass = Breakable("bonusGlass", bonus.transform, bonus, TypeOfObstical.Add3, "b", new[] { 1 },
			new[] { new[] { 2 }, new[] { 1, 3 }, new[] { 2 } });
		bonusGlass.snopBonus = beam;
		bonusGlass.bonusAdd3 = bonusParticles.AddComponent<ParticleSystem>();
		Engine.Prefab(bonus);
		GameObject metak = Ball("Metak", null, false);
		Engine.Prefab(metak);

		// Worlds: the first chain is a door world and three easy worlds, as Restart lays it
		WorldSetScript first = World("DoorWorld1", TypeOfWorld.DoorWorld, -130f), last = first;
		for (int i = 1; i <= 3; i++) {
			WorldSetScript next = World("EasyWorld" + i, TypeOfWorld.RegularWorldEasy, last.nextPosition.position.z);
			last.nextWorld = next;
			last = next;
		}
		World("DoorWorld2", TypeOfWorld.DoorWorld, null);
		for (int i = 4; i <= 6; i++)
			World("EasyWorld" + i, TypeOfWorld.RegularWorldEasy, null);
		for (int i = 1; i <= 3; i++) {
			World("MediumWorld" + i, TypeOfWorld.RegularWorldMedium, null);
			World("HardWorld" + i, TypeOfWorld.RegularWorldHard, null);
		}

		main.bojeMagle = new[] { new Color(0.8f, 0.9f, 1f), new Color(1f, 0.85f, 0.7f), new Color(0.85f, 1f, 0.8f) };
		main.bojePozadine = main.bojeMagle;
		main.playerSpeed = 8f;
		main.Metak = metak;
		main.obsticles = new[] {
			new ObsticleToSpawn { obsticle = glass, probabilityEasy = 3, probabilityMedium = 2, probabilityHard = 1 },
			new ObsticleToSpawn { obsticle = debris, probabilityEasy = 0, probabilityMedium = 1, probabilityHard = 2 } };
		main.bonus = new[] { bonus };
		main.doors = new[] { Doors("Doors1", 2), Doors("Doors2", 3) };
		main.currentWorld = first;
		main.LastWorld = last;

		// Scenery: a thrower, an idle prop and the target chain of the camera-path mode
		GameObject thrower = Make("Thrower", null, 4f, playerY, -60f);
		ThrowerScript throwerScript = thrower.AddComponent<ThrowerScript>();
		Make("zone", thrower.transform, -4f, 0, -10f).AddComponent<Collider>().gameObject.AddComponent<ThrowerChildScript>();
		GameObject throwable = Make("Throwable", thrower.transform, 0, 2f, 0, 11);
		throwerScript.objekat = Body(throwable, true);
		throwable.AddComponent<BacabilanObjekatScript>();
		Breakable("throwGlass", throwable.transform, throwable, TypeOfObstical.Regular, "t", new[] { 1 }, new[] { new[] { 2 }, new[] { 1 } });
		GameObject prop = Make("Prop", null, -6f, 0, -170f);
		prop.AddComponent<Animation>();
		prop.AddComponent<RandomAnimation>().animationsList = new[] { new AnimationClip { name = "Idle1" }, new AnimationClip { name = "Idle2" } };
		Transform target3 = Make("Target3", null, 6f, playerY, -60f).transform;
		TargetScript target2 = Make("Target2", null, 3f, playerY, -80f).AddComponent<TargetScript>();
		target2.nextTarget = target3;
		target3.gameObject.AddComponent<TargetScript>();
		TargetScript target1 = Make("Target1", null, 0, playerY, -100f).AddComponent<TargetScript>();
		target1.nextTarget = target2.transform;
		target1.rotateCamera = target2.rotateCamera = true;
		target1.rotationSpeed = target2.rotationSpeed = 90f;
		main.moveOnlyForward = !path;
		if (path)
			main.nextTarget = target1.transform;
	}
}
