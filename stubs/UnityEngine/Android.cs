// Stand-in for Unity's Android bridge: a Java object keeps the calls made on it, and startActivity prints the intent it was given.
// There is no Android device here. Written from Kitty Cat Care's calls, not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject {
		internal string className;
		internal List<string> calls = new List<string> ();

		public AndroidJavaObject (string className, params object[] args) { this.className = className; }

		public void Call (string methodName, params object[] args) {
			Call<AndroidJavaObject> (methodName, args);
			if (methodName == "startActivity") Console.WriteLine ("android: startActivity " + args[0]);
		}

		public T Call<T> (string methodName, params object[] args) {
			calls.Add (methodName + "(" + string.Join (", ", args) + ")");
			return this is T ? (T)(object)this : default (T);
		}

		public override string ToString () { return className + " {" + string.Join (", ", calls) + "}"; }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) { }

		public T CallStatic<T> (string methodName, params object[] args) { return new AndroidJavaObject (className).Call<T> (methodName, args); }

		public T GetStatic<T> (string fieldName) {
			string name = className + "." + fieldName;
			return typeof (T) == typeof (string) ? (T)(object)name : (T)(object)new AndroidJavaObject (name);
		}
	}
}
