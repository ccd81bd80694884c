using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts a fresh engine world with its own settings folder, and reads what the engine prints.
public class World {
	protected System.IO.StringWriter Printed = new System.IO.StringWriter ();

	public World () {
		Host.Reset ();
		Application.persistentDataPath = System.IO.Directory.CreateTempSubdirectory ().FullName;
		// Console output is process-wide, so tests run one at a time and each swaps in its own
		// writer.
		System.Console.SetOut (Printed);
	}

	protected void Wait (float seconds) { Player.Wait (seconds); }

	protected int Lines (string line) { return System.Array.FindAll (Printed.ToString ().Split ('\n'), l => l == line).Length; }
}
