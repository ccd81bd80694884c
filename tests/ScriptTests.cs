/*
 * Drives single scripts on objects built by hand, moving the host on with Host.Step or Wait,
 * without loading a level.
 */
using UnityEngine;
using Xunit;

public class ScriptTests : World {
	[Fact]
	public void MaskCameraCoversTheMaskAndClearsOnlyUnderTheToolShiftedByOffsetX () {
		new GameObject ("Main Camera") { tag = "MainCamera" }.AddComponent<Camera> ();
		var tool = new GameObject ("Soap");
		var mask = new GameObject ("MaskCamera").AddComponent<MaskCamera> ();
		Host.Step ();
		Assert.Equal (1, mask.Mask.GetPixel (340, 400).a);

		mask.OffsetX = 1;
		mask.CurrentCleaningTools = tool;
		Host.Step ();
		// With the tool at the origin, OffsetX 1 moves the cleared disc one world unit along x.
		// Pixel 340 is cleared while 240 stays opaque.
		Assert.Equal (0, mask.Mask.GetPixel (340, 400).a);
		Assert.Equal (1, mask.Mask.GetPixel (240, 400).a);

		mask.CurrentCleaningTools = null;
		// Setting firstFrame again repaints the whole mask opaque on the next step.
		mask.firstFrame = true;
		Host.Step ();
		Assert.Equal (1, mask.Mask.GetPixel (340, 400).a);

		mask.OffsetX = 0;
		mask.CurrentCleaningTools = tool;
		tool.transform.position = new Vector3 (-2.3f, 0, 0);
		Host.Step ();
		// Near the left edge the disc stops at column 0 instead of writing outside the texture.
		Assert.Equal (0, mask.Mask.GetPixel (0, 400).a);
		Assert.Equal (1, mask.Mask.GetPixel (470, 400).a);
	}

	[Fact]
	public void DestroyOrDeactivateActsOnItsTargetAfterWaitingTimeAndNotBefore () {
		var star = new GameObject ("Star");
		var button = new GameObject ("Button");
		var collider = button.AddComponent<BoxCollider2D> ();
		Timer (DestroyOrDeactivateAtFixedTime.Function.Destroy, star);
		Timer (DestroyOrDeactivateAtFixedTime.Function.Deactivate, button);
		Wait (0.95f);
		Assert.True (star && collider.enabled);
		Wait (0.05f);
		Assert.False (star || collider.enabled);
	}

	/// <summary>
	/// The timer stays inactive while its fields are set and is switched on last, so the script
	/// starts with them already in place.
	/// </summary>
	void Timer (DestroyOrDeactivateAtFixedTime.Function function, GameObject target) {
		var timer = new GameObject ("Timer");
		timer.SetActive (false);
		var script = timer.AddComponent<DestroyOrDeactivateAtFixedTime> ();
		script.function = function;
		script.WaitingTime = 1;
		script.Target = target;
		script.ComponentToDeactive = "BoxCollider2D";
		timer.SetActive (true);
	}
}
