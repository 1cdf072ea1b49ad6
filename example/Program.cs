/*
 * The host's part that the engine plays in the game: loads the scene stand-in, then reads commands
 * from standard input, one a line, runs frames, passes input and contacts in, and shows the screen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Host {
	/// <summary>
	/// Each input command and a bare "frames" count step the engine by this many seconds, which is
	/// one sixtieth of a second.
	/// </summary>
	const float frameTime = 1f / 60f;

	public static void Main(string[] args) {
		// The "--path" flag may sit anywhere among the arguments; with it, the player follows the
		// target chain.
		Start(args.Contains("--path"));
		string line;
		// Commands are read until standard input ends, when ReadLine returns null.
		while ((line = Console.ReadLine()) != null)
			Execute(line);
	}

	// Loads the scene and runs its first frame; with path, the player follows the target chain
	// instead of flying straight.
	public static void Start(bool path) {
		Engine.Load(() => Scene.Build(path));
		Engine.Frame(frameTime);
	}

	public static void Execute(string line) {
		// A quoted run becomes one word without its quotes, so names with spaces work: show "Main
		// Camera" gives the words show and Main Camera.
		List<string> words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
		if (words.Count == 0)
			return;
		// n[k] is the number in words[k+1], and a word that is not a number counts as 0, so the
		// numbers stay lined up with the arguments. For example, collide A B 1 2 3 gives n = [0,
		// 0, 1, 2, 3], and the relative velocity is read from n[2..4].
		float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f).ToArray();
		GameObject a = words.Count > 1 ? GameObject.Find(words[1]) : null, b = words.Count > 2 ? GameObject.Find(words[2]) : null;
		switch (words[0]) {
			case "frames":
				// frames 10 0.1 runs ten frames of 0.1 s each; with no second number, each frame
				// lasts frameTime.
				for (int i = 0; i < n[0]; i++)
					Engine.Frame(n.Length > 1 ? n[1] : frameTime);
				break;
			case "click":
				// A click takes two frames: the press is seen on the first and the release on the
				// next.
				Input.mousePosition = new Vector3(n[0], n[1], 0);
				Input.mouseDown = true;
				Engine.Frame(frameTime);
				Input.mouseUp = true;
				Engine.Frame(frameTime);
				break;
			case "touch":
				// Each pair of numbers becomes one touch in the Began phase; integer division
				// drops an odd last number.
				Input.touches = Enumerable.Range(0, n.Length / 2).Select(i => new Touch { phase = TouchPhase.Began, position = new Vector2(n[2 * i], n[2 * i + 1]) }).ToArray();
				Engine.Frame(frameTime);
				break;
			case "key":
				// The word must name a KeyCode member exactly, or Enum.Parse throws.
				Input.keyUp = Enum.Parse<KeyCode>(words[1]);
				Engine.Frame(frameTime);
				break;
			case "collide":
				// Because && stops at the first missing object, only that one is reported; the
				// single contact point is placed at a's position.
				if (Found(a, words[1]) && Found(b, words[2]))
					a.SendMessage("OnCollisionEnter", new Collision { gameObject = b, relativeVelocity = new Vector3(n[2], n[3], n[4]), contacts = new[] { new ContactPoint { point = a.transform.position } } }, SendMessageOptions.DontRequireReceiver);
				break;
			case "trigger":
				if (Found(a, words[1]) && Found(b, words[2]))
					a.SendMessage("OnTriggerEnter", b.collider, SendMessageOptions.DontRequireReceiver);
				break;
			case "show":
				if (words.Count == 1)
					ShowTexts();
				else if (Found(a, words[1]))
					Show(a);
				break;
			default:
				Console.WriteLine("unknown command " + words[0]);
				break;
		}
	}

	static bool Found(GameObject go, string name) {
		if (go == null)
			Console.WriteLine("no object " + name);
		return go != null;
	}

	static void ShowTexts() {
		// A text counts as shown when it has no renderer or its renderer is enabled.
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(t => t.renderer == null || t.renderer.enabled))
			Console.WriteLine("text " + t.name + ": " + t.text);
	}

	static void Show(GameObject go) {
		Transform t = go.transform;
		string line = go.name + " at " + t.position + " rotation " + t.rotation.eulerAngles + " scale " + t.localScale + " layer " + go.layer
			+ " parent " + (t.parent == null ? "none" : t.parent.name)
			+ " children [" + string.Join(", ", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name)) + "]";
		if (go.rigidbody != null)
			line += " body " + (go.rigidbody.isKinematic ? "kinematic" : "moving") + " velocity " + go.rigidbody.velocity + " spin " + go.rigidbody.angularVelocity;
		if (go.renderer != null)
			line += " renderer " + (go.renderer.enabled ? "on" : "off");
		if (go.collider != null)
			line += " collider " + (go.collider.enabled ? "on" : "off");
		if (go.GetComponent<MeshFilter>() != null)
			line += " mesh " + go.GetComponent<MeshFilter>().mesh;
		if (go.GetComponent<TextMesh>() != null)
			line += " text " + go.GetComponent<TextMesh>().text;
		// GetComponentsInChildren also returns components of descendants, so the filter keeps only
		// the disabled behaviours on go itself.
		foreach (Behaviour behaviour in t.GetComponentsInChildren<Behaviour>().Where(c => c.gameObject == go && !c.enabled))
			line += " " + behaviour.GetType().Name + " off";
		Console.WriteLine(line);
	}
}
