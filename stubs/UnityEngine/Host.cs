// Stand-in for Unity's engine: the player loop that runs the scripts (frames, coroutines, invokes, messages, touch, box overlaps, level loading).
// The host (example/ or the tests) drives it through this class's public members; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal class Routine { public MonoBehaviour owner; public IEnumerator it; public float at; public bool endOfFrame; }
		internal class Invoke { public MonoBehaviour owner; public string method; public float at, rate; }

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<Invoke> invokes = new List<Invoke> ();
		internal static List<(GameObject g, float at)> doomed = new List<(GameObject, float)> ();
		internal static object pendingLevel;
		internal static float now;
		static Dictionary<int, (string name, Action build)> levels = new Dictionary<int, (string, Action)> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)> ();
		static int frame;
		static bool building;
		static GameObject pressed;

		public static void Level (int index, string name, Action build) { levels[index] = (name, build); }

		public static GameObject Prefab (GameObject prefab) {
			foreach (Transform t in prefab.transform.kids) Prefab (t.gameObject);
			objects.Remove (prefab);
			scripts.RemoveAll (s => ReferenceEquals (s.gameObject, prefab));
			return prefab;
		}

		public static void Reset () {
			objects.ForEach (g => g.dead = true);
			objects.Clear (); scripts.Clear (); routines.Clear (); invokes.Clear (); doomed.Clear (); touching.Clear ();
			pendingLevel = null; pressed = null; frame = 0; now = 0;
		}

		public static void Step () {
			now = ++frame * Time.deltaTime;
			foreach (MonoBehaviour s in scripts.ToArray ())
				if (!s.started && s.enabled && s.gameObject.Active) { s.started = true; Send (s, "Start", null); }
			if (pressed) Touch ("OnMouseDrag");
			Collide ();
			foreach (MonoBehaviour s in scripts.ToArray ())
				if (s.started && s.enabled && s.gameObject.Active) Send (s, "Update", null);
			foreach (Invoke i in invokes.ToArray ())
				if (i.at <= now && i.owner && invokes.Contains (i)) { i.at += i.rate; Send (i.owner, i.method, null); }
			Resume (false);
			Resume (true);
			foreach (var d in doomed.ToArray ())
				if (d.at <= now) { doomed.Remove (d); Kill (d.g); }
			if (pendingLevel != null) Load ();
			objects.RemoveAll (g => g.dead);
			scripts.RemoveAll (s => !s);
			routines.RemoveAll (r => !r.owner);
			invokes.RemoveAll (i => !i.owner);
		}

		public static bool Press (GameObject target) {
			pressed = target;
			Input.mousePosition = Camera.main.WorldToScreenPoint (target.transform.position);
			if (!Touch ("OnMouseDown")) pressed = null;
			return pressed;
		}

		public static void Drag (Vector3 screenPoint) { Input.mousePosition = screenPoint; }

		public static void Release () {
			if (pressed) Touch ("OnMouseUp");
			pressed = null;
		}

		internal static float Due (float seconds) { return now + Math.Max (seconds, Time.deltaTime) - Time.deltaTime / 2; }

		internal static void Run (MonoBehaviour owner, IEnumerator it) {
			var r = new Routine { owner = owner, it = it };
			routines.Add (r);
			Advance (r);
		}

		static void Advance (Routine r) {
			try {
				if (!r.it.MoveNext ()) { routines.Remove (r); return; }
			} catch (Exception e) {
				routines.Remove (r);
				Debug.LogError (e);
				return;
			}
			r.endOfFrame = r.it.Current is WaitForEndOfFrame;
			r.at = Due (r.it.Current is WaitForSeconds ? ((WaitForSeconds)r.it.Current).seconds : 0);
		}

		static void Resume (bool endOfFrame) {
			foreach (Routine r in routines.ToArray ())
				if (r.owner && r.endOfFrame == endOfFrame && (endOfFrame || r.at <= now) && routines.Contains (r)) Advance (r);
		}

		internal static bool Send (Component target, string methodName, object parameter) {
			if (!(target is MonoBehaviour)) return false;
			var key = (target.GetType (), methodName);
			MethodInfo m;
			if (!methods.TryGetValue (key, out m))
				methods[key] = m = key.Item1.GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try {
				var routine = m.Invoke (target, m.GetParameters ().Length == 1 ? new[] { parameter } : null) as IEnumerator;
				if (routine != null) Run ((MonoBehaviour)target, routine);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
			return true;
		}

		internal static void Wake (Component c) {
			if (building) return;
			var m = c as MonoBehaviour;
			if (m && !m.awoken) { m.awoken = true; Send (m, "Awake", null); }
			if (m && m.enabled) Send (m, "OnEnable", null);
			var a = c as AudioSource;
			if (a && a.playOnAwake) a.Play ();
		}

		internal static void WakeTree (GameObject g) {
			if (!g.Active) return;
			g.comps.ToList ().ForEach (Wake);
			g.transform.kids.ToList ().ForEach (t => WakeTree (t.gameObject));
		}

		static void Kill (GameObject g) {
			if (g.dead) return;
			g.dead = true;
			g.transform.kids.ToList ().ForEach (t => Kill (t.gameObject));
			g.transform.parent = null;
		}

		static void Load () {
			var level = pendingLevel is string ? levels.First (l => l.Value.name == (string)pendingLevel) : levels.First (l => l.Key == (int)pendingLevel);
			pendingLevel = null;
			foreach (GameObject g in objects.ToArray ()) {
				Transform root = g.transform;
				while (root.parent) root = root.parent;
				if (!root.gameObject.keep) Kill (g);
			}
			objects.RemoveAll (g => g.dead);
			int first = objects.Count;
			building = true;
			level.Value.build ();
			building = false;
			Application.loadedLevel = level.Key;
			objects.Skip (first).Where (g => g.Active).ToList ().ForEach (g => g.comps.ToList ().ForEach (Wake));
			Console.WriteLine ("level " + level.Key + " \"" + level.Value.name + "\" loaded");
			foreach (MonoBehaviour s in scripts.ToArray ())
				if (s.gameObject.Active) Send (s, "OnLevelWasLoaded", level.Key);
		}

		/// <summary>
		/// Messages go straight to the pressed object whenever it is active with an enabled
		/// Collider2D. Unity instead picks the object under the pointer by raycast, so here an
		/// object in front never blocks the press.
		/// </summary>
		static bool Touch (string message) {
			Collider2D c = pressed.GetComponent<Collider2D> ();
			if (!pressed.Active || !c || !c.enabled) return false;
			foreach (Component s in pressed.comps.ToArray ()) Send (s, message, null);
			return true;
		}

		/// <summary>
		/// This loop sends only Enter and Stay, for any enabled Collider2D. Unity also sends
		/// OnCollisionExit2D when a pair stops touching, and it handles trigger colliders
		/// separately.
		/// </summary>
		static void Collide () {
			GameObject[] bodies = objects.Where (g => g.Active && g.GetComponent<Collider2D> () && g.GetComponent<Collider2D> ().enabled).ToArray ();
			var overlapping = new HashSet<(GameObject, GameObject)> ();
			for (int i = 0; i < bodies.Length; i++) {
				for (int j = i + 1; j < bodies.Length; j++) {
					GameObject a = bodies[i], b = bodies[j];
					if (!Moves (a) && !Moves (b) || !Overlap (a.transform, b.transform)) continue;
					overlapping.Add ((a, b));
					string message = touching.Contains ((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
					foreach (Component c in a.comps.ToArray ()) Send (c, message, new Collision2D { gameObject = b });
					foreach (Component c in b.comps.ToArray ()) Send (c, message, new Collision2D { gameObject = a });
				}
			}
			touching = overlapping;
		}

		static bool Moves (GameObject g) { return g.rigidbody2D && !g.rigidbody2D.isKinematic; }

		/// <summary>
		/// Each body is treated as an axis-aligned box the size of its transform's scale, whatever
		/// the collider's shape, where Unity uses the collider's geometry. Two bodies of scale 1
		/// overlap while their centres are less than 1 apart on both axes.
		/// </summary>
		static bool Overlap (Transform a, Transform b) {
			Vector3 p = a.position, q = b.position, s = a.scale, t = b.scale;
			return Math.Abs (p.x - q.x) * 2 < Math.Abs (s.x) + Math.Abs (t.x) && Math.Abs (p.y - q.y) * 2 < Math.Abs (s.y) + Math.Abs (t.y);
		}
	}
}
