/*
 * Runs the example as a console program. Start registers the three levels with Host, asks for
 * level 0 and steps twice, then Main hands each input line to Do until input ends. Do turns tap,
 * drag, wait and show into Host presses, drags, steps and releases, or into a printed description.
 * The helpers below build the objects that KittyHome and KittySpa assemble.
 */
using System.Linq;
using UnityEngine;

// The host's part of the engine: registers the levels, loads level 0, and turns typed commands into taps, drags and waiting.
public static partial class Player {
	public static void Main () {
		Start ();
		string line;
		while ((line = System.Console.ReadLine ()) != null) {
			// Echoing redirected input puts each command before its output, so a scripted run
			// reads as a transcript.
			if (System.Console.IsInputRedirected) System.Console.WriteLine ("> " + line);
			Do (line);
		}
	}

	public static void Start () {
		Host.Level (0, "Kitty Home", KittyHome);
		Host.Level (1, "Kitty Wash", KittyWash);
		Host.Level (2, "Kitty Spa", KittySpa);
		Application.LoadLevel (0);
		Host.Step ();
		Host.Step ();
	}

	public static void Do (string line) {
		string[] word = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
		// The second word is looked up for every command, even wait, where it is a number and
		// finds nothing unless some object has that name.
		GameObject target = word.Length > 1 ? Find (word[1]) : null;
		if (word.Length == 2 && word[0] == "wait") {
			Wait (float.Parse (word[1]));
		} else if (word.Length == 2 && word[0] == "show") {
			System.Console.WriteLine (Show (target));
		} else if (word.Length == 2 && word[0] == "tap") {
			// A tap is a press, one frame, then a release; a failed press has already printed why.
			if (!Press (target)) return;
			Host.Step ();
			Host.Release ();
		} else if ((word.Length == 4 || word.Length == 5) && word[0] == "drag") {
			// Seconds default to 0.5, and the release happens only if the press succeeded.
			if (Hold (target, float.Parse (word[2]), float.Parse (word[3]), word.Length == 5 ? float.Parse (word[4]) : 0.5f)) Host.Release ();
		} else if (word.Length > 0) {
			System.Console.WriteLine ("commands: tap NAME | drag NAME X Y [SECONDS] | wait SECONDS | show NAME");
		}
	}

	/// <summary>
	/// Ordering by !Active puts active objects first, and OrderBy is stable, so an active match
	/// beats an inactive one and earlier-listed objects win among equals.
	/// </summary>
	public static GameObject Find (string name) { return Host.objects.OrderBy (g => !g.Active).FirstOrDefault (g => g.name == name); }

	public static bool Hold (GameObject target, float x, float y, float seconds) {
		if (!Press (target)) return false;
		Vector3 from = Input.mousePosition, to = Camera.main.WorldToScreenPoint (new Vector3 (x, y, 0));
		// At least one frame, so even a zero-length drag reaches its target; 0.5 s gives 30
		// frames, each moving 1/30 of the way from the current mouse position.
		int frames = System.Math.Max (1, Frames (seconds));
		for (int i = 1; i <= frames; i++) {
			Host.Drag (Vector3.Lerp (from, to, (float)i / frames));
			Host.Step ();
		}
		return true;
	}

	/// <summary>
	/// Rounds to whole frames of 1/60 s: 0.5 s gives 30 frames and 0.005 s gives 0.
	/// </summary>
	static int Frames (float seconds) { return (int)System.Math.Round (seconds / Time.deltaTime); }

	public static void Wait (float seconds) {
		for (int i = 0; i < Frames (seconds); i++) Host.Step ();
	}

	static bool Press (GameObject target) {
		if (target && Host.Press (target)) return true;
		System.Console.WriteLine ("can't tap " + (target ? target.name + ": inactive or its collider is off" : "that: no such object"));
		return false;
	}

	static string Show (GameObject g) {
		if (!g) return "no such object";
		string s = g.name + ": " + (g.Active ? "active" : "inactive");
		Collider2D c = g.GetComponent<Collider2D> ();
		if (c) s += ", collider " + (c.enabled ? "on" : "off");
		Vector3 p = g.transform.position, k = g.transform.localScale;
		s += ", position " + Numbers (p.x, p.y, p.z) + ", scale " + Numbers (k.x, k.y, k.z);
		SpriteRenderer r = g.GetComponent<SpriteRenderer> ();
		if (r) s += ", sprite " + (r.sprite ? r.sprite.name : "none") + ", color RGBA" + Numbers (r.color.r, r.color.g, r.color.b, r.color.a);
		TextMesh t = g.GetComponent<TextMesh> ();
		if (t) s += ", text \"" + t.text + "\"";
		Animator a = g.GetComponent<Animator> ();
		if (a) s += ", animator " + (a.enabled ? "on" : "off") + string.Concat (a.bools.Select (b => " " + b.Key + "=" + b.Value));
		foreach (AudioSource sound in g.comps.OfType<AudioSource> ().Where (p => p.isPlaying)) s += ", playing " + sound.clip.name;
		return s;
	}

	/// <summary>
	/// Prints up to two decimals without trailing zeros: 1.2 prints as 1.2 and 0.333 as 0.33.
	/// </summary>
	static string Numbers (params float[] values) { return "(" + string.Join (", ", values.Select (v => v.ToString ("0.##"))) + ")"; }

	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, string sprite = null, bool box = false, string tag = "Untagged") {
		var g = new GameObject (name) { tag = tag };
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3 (x, y, 0);
		if (sprite != null) g.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = sprite };
		if (box) g.AddComponent<BoxCollider2D> ();
		return g;
	}

	static GameObject Button (string name, ToolButton.ButtonType type, GameObject onClick, GameObject parent = null, float x = 0, float y = 0, bool draggable = false) {
		// A button uses its own name as its sprite name and always has a box collider.
		GameObject g = Make (name, parent, x, y, name, true);
		var button = g.AddComponent<ToolButton> ();
		button.buttonType = type;
		button.OnClick = onClick;
		button.Draggable = draggable;
		return g;
	}

	static GameObject Inactive (GameObject g) {
		g.SetActive (false);
		return g;
	}

	static void MainCamera () {
		Make ("Main Camera", tag: "MainCamera").AddComponent<Camera> ().transform.localPosition = new Vector3 (0, 0, -10);
	}

	/// <summary>
	/// Gives the object a DestroyOrDeactivateAtFixedTime set to destroy it after the given seconds,
	/// and returns what Host.Prefab gives for it.
	/// </summary>
	static GameObject SelfRemoving (string name, float seconds) {
		GameObject g = Make (name, sprite: name);
		var timer = g.AddComponent<DestroyOrDeactivateAtFixedTime> ();
		timer.function = DestroyOrDeactivateAtFixedTime.Function.Destroy;
		timer.WaitingTime = seconds;
		timer.Target = g;
		return Host.Prefab (g);
	}
}
