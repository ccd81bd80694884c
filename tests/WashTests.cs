/*
 * Drives the bath scene through a scripted player and checks its unlock chain: soap, then shower,
 * towel and dryer, each usable only after the one before is done, ending with a curtain that loads
 * the next level. Every test first taps the play button, and each step helper calls the previous
 * one, so Dryer replays the whole sequence from the intro. Assertions read engine state directly
 * through found objects, the mask camera singleton and the printed output captured by the base
 * class.
 */
using UnityEngine;
using Xunit;

public class WashTests : World {
	/// <summary>
	/// Runs after the base constructor has reset the host, so each test begins from this
	/// play-button tap in a fresh world.
	/// </summary>
	public WashTests () {
		Player.Start ();
		Player.Do ("tap PlayButton");
		Wait (0.6f);
	}

	/// <summary>
	/// Two seconds is enough for the first test to see the tools' intro animator switched off.
	/// </summary>
	void Intro () { Wait (2); }

	void Soap () {
		Intro ();
		Player.Do ("drag Soap -0.6 0.8");
		Player.Do ("drag Soap 0.5 1.3");
		Player.Do ("drag Soap 0 -0.3");
	}

	void Shower () {
		Soap ();
		// In the shower test, holding for 1 s and then 1.9 s still leaves the towel locked, and
		// 0.2 s more unlocks it, so 3.1 s clears that point.
		Player.Do ("drag Shower 1 1 3.1");
	}

	void Towel () {
		Shower ();
		// In the towel test, 1 + 6.9 = 7.9 s leaves the dryer locked and 8.1 s unlocks it.
		Player.Do ("drag Towel 0 0 8.1");
	}

	void Dryer () {
		Towel ();
		// In the dryer test, 5.9 s shows no tassel and 6.1 s does.
		Player.Do ("drag Dryer 0 0 6.1");
	}

	static GameObject Find (string name) { return Player.Find (name); }

	/// <summary>
	/// Both parts must hold, and the alpha is compared exactly against 0.45.
	/// </summary>
	static bool Locked (string tool) { return !Find (tool).GetComponent<BoxCollider2D> ().enabled && Find (tool).GetComponent<SpriteRenderer> ().color.a == 0.45f; }

	[Fact]
	public void AfterTheIntroOnlyTheSoapCanBeUsed () {
		Assert.True (Find ("BathCleaningToolsParent").GetComponent<Animator> ().enabled);
		Intro ();
		Assert.False (Find ("BathCleaningToolsParent").GetComponent<Animator> ().enabled);
		Assert.True (Find ("Soap").GetComponent<BoxCollider2D> ().enabled);
		Assert.True (Locked ("Shower") && Locked ("Towel") && Locked ("Dryer"));
		Player.Do ("tap Shower");
		Assert.Null (MaskCamera.instance.CurrentCleaningTools);
		Assert.False (Find ("ShowerEffects").activeSelf);
	}

	[Fact]
	public void SoapCleansTheMaskTurnsMudIntoBubblesAndLightsTheShowerWhenTheLastSpotIsGone () {
		Intro ();
		GameObject soap = Find ("Soap"), spot = Find ("Mud");
		Vector3 where = Camera.main.WorldToScreenPoint (spot.transform.position);
		// The mask pixel under the mud is opaque before the soap touches it and transparent after.
		Assert.Equal (1, MaskCamera.instance.Mask.GetPixel ((int)where.x, (int)where.y).a);
		Assert.True (Player.Hold (soap, spot.transform.position.x, spot.transform.position.y, 0.5f));
		Assert.Same (soap, MaskCamera.instance.CurrentCleaningTools);
		Assert.Contains ("sound: SoapBubbleSound", Printed.ToString ());
		// Unity's bool conversion is false for a destroyed object, so this passes once the mud is
		// gone.
		Assert.False (spot);
		Assert.Equal (0, MaskCamera.instance.Mask.GetPixel ((int)where.x, (int)where.y).a);
		Assert.Equal (3, GameObject.FindGameObjectsWithTag ("Bubble").Length);
		Host.Release ();
		Assert.Null (MaskCamera.instance.CurrentCleaningTools);
		Assert.True (Locked ("Shower"));
		Player.Do ("drag Soap 0.5 1.3");
		Player.Do ("drag Soap 0 -0.3");
		Assert.True (Find ("Shower").GetComponent<BoxCollider2D> ().enabled);
		Wait (3);
		// Three seconds after the last drag, the soap sits back at this local position.
		Assert.Equal (new Vector3 (-1.8f, -3.2f, 0), soap.transform.localPosition, new Near ());
	}

	[Fact]
	public void TheShowerCoversTheMaskAgainLocksTheSoapStaysInBoundsAndLightsTheTowelAfterCountTimer () {
		Soap ();
		Assert.True (Player.Hold (Find ("Shower"), 3, -3, 1));
		Assert.True (MaskCamera.instance.OffsetX == 2 && !MaskCamera.instance.firstFrame);
		Assert.Equal (1, MaskCamera.instance.Mask.GetPixel (180, 480).a);
		Assert.True (Locked ("Soap"));
		Assert.DoesNotContain (GameObject.FindGameObjectsWithTag ("Bubble"), b => !b.GetComponent<BubbleWaterTalkMoving> ());
		Assert.Equal (new Vector3 (1.5f, -1.2f, 0), Find ("Shower").transform.localPosition, new Near ());
		Assert.True (Find ("ShowerEffects").activeSelf);
		Assert.NotEmpty (GameObject.FindGameObjectsWithTag ("WaterDrop"));
		Assert.True (Find ("BigWaterDrop").GetComponent<SpriteRenderer> ().color.a > 1);
		Wait (1.9f);
		Assert.True (Locked ("Towel"));
		Wait (0.2f);
		Assert.True (Find ("Towel").GetComponent<BoxCollider2D> ().enabled);
		Host.Release ();
		Assert.False (Find ("ShowerEffects").activeSelf);
	}

	[Fact]
	public void TheTowelCoversTheMaskAgainLocksTheShowerMakesStarsAndLightsTheDryerAfter8Seconds () {
		Shower ();
		Assert.True (Player.Hold (Find ("Towel"), 0, 0, 1));
		Assert.True (MaskCamera.instance.OffsetX == 0 && Locked ("Shower"));
		Assert.NotNull (Find ("Star(Clone)"));
		Wait (6.9f);
		Assert.True (Locked ("Dryer"));
		Wait (0.2f);
		Assert.True (Find ("Dryer").GetComponent<BoxCollider2D> ().enabled);
	}

	[Fact]
	public void TheDryerLocksTheTowelShowsSmokeWhileHeldAndTheCurtainAfter6Seconds () {
		Towel ();
		Assert.True (Player.Hold (Find ("Dryer"), 0, 0, 1));
		Assert.True (Locked ("Towel") && Find ("Smoke").activeSelf && Find ("LocketStar").activeSelf);
		Assert.False (Find ("MaskKittyWater").activeSelf);
		Host.Release ();
		Assert.False (Find ("Smoke").activeSelf);
		Player.Do ("drag Dryer 0 0 4.9");
		Assert.False (Find ("CurtainTassel").activeSelf);
		Player.Do ("drag Dryer 0 0 0.2");
		Assert.True (Find ("CurtainTassel").activeSelf && Find ("CurtainTop").activeSelf);
	}

	[Fact]
	public void TheCurtainTasselClosesTheCurtainAndLoadsKittySpa2AndAHalfSecondsLater () {
		Dryer ();
		Player.Do ("tap CurtainTassel");
		Assert.True (Find ("CurtainTassel").GetComponent<Animator> ().bools["Down"]);
		Assert.True (Find ("Curtain").activeSelf && Find ("Curtain").GetComponent<Animator> ().enabled);
		Wait (2.4f);
		// The level is still 1 at 2.4 s and 2 by 2.5 s, the delay the test name gives.
		Assert.Equal (1, Application.loadedLevel);
		Wait (0.1f);
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void BackGoesToTheHomeScreen () {
		Player.Do ("tap BackButton");
		// One engine step lets the level change take effect before it is read.
		Host.Step ();
		Assert.Equal (0, Application.loadedLevel);
	}

	class Near : System.Collections.Generic.IEqualityComparer<Vector3> {
		public bool Equals (Vector3 a, Vector3 b) { return Vector3.Distance (a, b) < 0.02f; }
		/// <summary>
		/// Equality has a tolerance, so every vector gets the same hash, keeping near-equal vectors
		/// consistent with Equals.
		/// </summary>
		public int GetHashCode (Vector3 v) { return 0; }
	}
}
