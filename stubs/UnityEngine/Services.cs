// Stand-in for Unity's engine: time, log, application, settings, input, screen and camera as Kitty Cat Care's scripts call them.
// What a player would see or hear outside the objects is printed. Written from those calls, not Unity's code.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		/// <summary>
		/// Every frame lasts exactly 1/60 s here, unlike Unity, which measures the last frame's
		/// real duration.
		/// </summary>
		public static float deltaTime { get { return 1f / 60; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine ("log: " + message); }

		public static void LogError (object message) { Console.WriteLine ("error: " + message); }
	}

	public static class Application {
		static string dataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "KittyCatCare");

		public static int loadedLevel { get; internal set; }
		public static bool isEditor { get { return false; } }

		public static string persistentDataPath {
			get { return Directory.CreateDirectory (dataPath).FullName; }
			set { dataPath = value; }
		}

		public static void LoadLevel (int index) { Host.pendingLevel = index; }

		public static void LoadLevel (string name) { Host.pendingLevel = name; }

		public static void OpenURL (string url) { Console.WriteLine ("open url: " + url); }
	}

	public static class PlayerPrefs {
		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); } }

		public static int GetInt (string key) {
			// Values here are appended key=value lines in a text file, with the last match
			// winning, unlike Unity's own storage; a missing key gives 0 in both.
			string line = File.Exists (FilePath) ? File.ReadAllLines (FilePath).LastOrDefault (l => l.StartsWith (key + "=")) : null;
			return line == null ? 0 : int.Parse (line.Substring (key.Length + 1));
		}

		public static void SetInt (string key, int value) { File.AppendAllText (FilePath, key + "=" + value + "\n"); }
	}

	public static class Input {
		public static Vector3 mousePosition { get; internal set; }
	}

	public static class Screen {
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	public class Camera : Behaviour {
		const float PixelsPerUnit = 100;

		public static Camera main {
			get {
				GameObject g = Host.objects.FirstOrDefault (o => o.Active && o.tag == "MainCamera");
				return g ? g.GetComponent<Camera> () : null;
			}
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3 (c.x + (position.x - Screen.width / 2f) / PixelsPerUnit, c.y + (position.y - Screen.height / 2f) / PixelsPerUnit, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3 ((position.x - c.x) * PixelsPerUnit + Screen.width / 2f, (position.y - c.y) * PixelsPerUnit + Screen.height / 2f, position.z - c.z);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class HideInInspector : Attribute { }
}
