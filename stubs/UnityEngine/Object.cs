// Stand-in for Unity's engine: objects, components and messages as Kitty Cat Care's scripts call them. Written from those calls, not Unity's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		internal virtual bool alive { get { return true; } }

		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && o.alive; }
		public static bool operator == (Object a, Object b) { return ReferenceEquals (a, b) || (!a && !b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Only a GameObject can be cloned here, since any other object fails the cast, and
		/// rotation is ignored, unlike Unity, which also clones components and applies the
		/// rotation.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object> ();
			GameObject clone = ((GameObject)original).Copy (map);
			foreach (var pair in map) {
				for (System.Type t = pair.Value.GetType (); t != typeof (Object); t = t.BaseType) {
					foreach (var field in t.GetFields (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
						var value = field.GetValue (pair.Value) as Object;
						if (value != null && map.ContainsKey (value)) field.SetValue (pair.Value, map[value]);
					}
				}
			}
			clone.name += "(Clone)";
			clone.transform.parent = null;
			clone.transform.position = position;
			Host.WakeTree (clone);
			return clone;
		}

		public static void Destroy (Object obj, float t = 0) {
			// Destroying a component fails the cast here, unlike Unity, where Destroy removes that
			// single component.
			if (obj) Host.doomed.Add (((GameObject)obj, t > 0 ? Host.Due (t) : Host.now));
		}

		/// <summary>
		/// A component passed here fails the cast, while Unity keeps that component's whole
		/// GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).keep = true; }
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal bool dead, keep;
		internal List<Component> comps = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			comps.Add (transform);
			Host.objects.Add (this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; } = true;
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		internal override bool alive { get { return !dead; } }
		internal bool Active { get { return !dead && activeSelf && (!transform.parent || transform.parent.gameObject.Active); } }

		public bool CompareTag (string tag) { return this.tag == tag; }

		public void SetActive (bool value) {
			bool was = Active;
			activeSelf = value;
			if (!was) Host.WakeTree (this);
		}

		public T GetComponent<T> () where T : Component { return comps.OfType<T> ().FirstOrDefault (); }

		public Component GetComponent (string type) { return comps.FirstOrDefault (c => c.GetType ().Name == type); }

		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			comps.Add (c);
			if (c is MonoBehaviour) Host.scripts.Add (c as MonoBehaviour);
			if (Active) Host.Wake (c);
			return c;
		}

		public void BroadcastMessage (string methodName, SendMessageOptions options) { BroadcastMessage (methodName, null, options); }

		public void BroadcastMessage (string methodName, object parameter) { BroadcastMessage (methodName, parameter, SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage (string methodName, object parameter, SendMessageOptions options) {
			if (!Broadcast (methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("BroadcastMessage " + methodName + " has no receiver!");
		}

		bool Broadcast (string methodName, object parameter) {
			if (!Active) return false;
			bool got = false;
			foreach (Component c in comps.ToArray ()) got |= Host.Send (c, methodName, parameter);
			foreach (Transform t in transform.kids.ToArray ()) got |= t.gameObject.Broadcast (methodName, parameter);
			return got;
		}

		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Host.objects.Where (g => g.Active && g.tag == tag).ToArray (); }

		internal GameObject Copy (Dictionary<Object, Object> map) {
			var c = (GameObject)MemberwiseClone ();
			map[this] = c;
			c.comps = comps.Select (k => (Component)(map[k] = k.Copy ())).ToList ();
			c.transform = (Transform)map[transform];
			Host.objects.Add (c);
			Host.scripts.AddRange (c.comps.OfType<MonoBehaviour> ());
			c.transform.kids = transform.kids.Select (t => t.gameObject.Copy (map).transform).ToList ();
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		internal override bool alive { get { return gameObject; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		internal virtual Component Copy () { return (Component)MemberwiseClone (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started, awoken;

		internal override Component Copy () {
			var c = (MonoBehaviour)base.Copy ();
			c.started = c.awoken = false;
			return c;
		}

		public void StartCoroutine (IEnumerator routine) { Host.Run (this, routine); }

		public void StartCoroutine (string methodName, object value) { Host.Send (this, methodName, value); }

		public void InvokeRepeating (string methodName, float time, float repeatRate) { Host.invokes.Add (new Host.Invoke { owner = this, method = methodName, at = Host.Due (time), rate = repeatRate }); }

		public void CancelInvoke (string methodName) { Host.invokes.RemoveAll (i => i.owner == this && i.method == methodName); }
	}

	public class Transform : Component {
		public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
		internal List<Transform> kids = new List<Transform> ();
		Transform up;

		public Transform parent {
			get { return up; }
			set {
				if (!ReferenceEquals (up, null)) up.kids.Remove (this);
				up = value;
				if (value) value.kids.Add (this);
			}
		}

		internal Vector3 scale {
			get {
				Vector3 s = up ? up.scale : Vector3.one;
				return new Vector3 (s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		/// <summary>
		/// World position here applies parents' offsets and scales but no rotation, unlike Unity,
		/// where a rotated parent also turns its children's offsets.
		/// </summary>
		public Vector3 position {
			get {
				if (!up) return localPosition;
				Vector3 s = up.scale, o = up.position;
				return new Vector3 (o.x + s.x * localPosition.x, o.y + s.y * localPosition.y, o.z + s.z * localPosition.z);
			}
			set {
				if (!up) { localPosition = value; return; }
				Vector3 s = up.scale, o = up.position;
				localPosition = new Vector3 ((value.x - o.x) / s.x, (value.y - o.y) / s.y, (value.z - o.z) / s.z);
			}
		}

		public int childCount { get { return kids.Count; } }

		public Transform GetChild (int index) { return kids[index]; }
	}
}
