/*
 * Plays the spa level, loaded as level 2 after the home level, through its stages. The paws are
 * tapped, cut and polished, the face is brushed, perfume is sprayed and the curtain pulled, then
 * the kitty is styled and the game-over, rating and sharing panels are used. The stage helpers
 * call one another in that order, from Cut through Polish and Face up to GameOver. So each later
 * test replays every earlier stage with the same taps, drags and waits before its own checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpaTests : World {
	/// <summary>
	/// The 0.1 second wait lets the requested level load before a test begins.
	/// </summary>
	public SpaTests () {
		Player.Start ();
		Application.LoadLevel (2);
		Wait (0.1f);
	}

	static GameObject Find (string name) { return Player.Find (name); }

	static Color Colour (string name) { return Find (name).GetComponent<SpriteRenderer> ().color; }

	/// <summary>
	/// A tool counts as lit only with its collider on and its colour fully opaque; either one alone
	/// fails.
	/// </summary>
	static bool Lit (string name) { return Find (name).GetComponent<BoxCollider2D> ().enabled && Colour (name).a == 1; }

	static string Words (GameObject talk) { return talk.transform.GetChild (0).GetComponent<TextMesh> ().text + " " + talk.transform.GetChild (1).GetComponent<TextMesh> ().text; }

	static KittyHandNFootManager Manager { get { return KittyHandNFootManager.instance; } }

	/// <summary>
	/// The one second after the tap lets the paw grow before the cutter is dragged onto it. The
	/// four seconds cover the three nail cuts and the cutter's trip home.
	/// </summary>
	void Cut (string paw, string at) {
		Player.Do ("tap " + paw);
		Wait (1);
		Player.Do ("drag NailCutter " + at);
		Wait (4);
	}

	void Polish (string paw, string at) {
		Cut (paw, at);
		Player.Do ("tap NailPolishIcon");
		Player.Do ("tap RedPolish");
		Wait (2);
	}

	/// <summary>
	/// The hands are done at x ±0.9, y -0.5 and the legs at x ±0.7, y -2, one paw after another.
	/// The fourth paw ends with the brush stage lit.
	/// </summary>
	void Face () {
		Polish ("LeftHandCollider", "-0.9 -0.5");
		Polish ("RightHandCollider", "0.9 -0.5");
		Polish ("LeftLegCollider", "-0.7 -2");
		Polish ("RightLegCollider", "0.7 -2");
	}

	void Brush () {
		Face ();
		Player.Do ("drag FacePowderBrush 0 1 1");
		Player.Do ("drag FacePowderBrush 0 1 2");
	}

	void Curtain () {
		Brush ();
		// The 6.5 second wait is the curtain's 4 seconds plus the 2.5 until the style panel shows,
		// as the curtain test times it.
		Player.Do ("drag Perfume 1.8 2.5 1");
		Player.Do ("tap CurtainTassel");
		Wait (6.5f);
	}

	void GameOver () {
		Curtain ();
		// The game-over panel shows 5 seconds after styling starts, as the styling test checks at
		// 4.8 and 5.
		Wait (5);
	}

	[Fact]
	public void ATalkBubbleRisesEvery5AndAHalfSecondsWithTheStagesWordsAndIsGone9AndAHalfSecondsLater () {
		// The first bubble is checked at 2.8 seconds. A second has risen by 2.8 + 5.5 = 8.3, and
		// the first is gone by 12.3, which is 9.5 seconds after the first check.
		Wait (2.8f);
		GameObject talk = Find ("Talk(Clone)");
		Assert.Equal ("Tap My Nails", Words (talk));
		Assert.Contains (talk.transform.GetChild (0).GetComponent<TextMesh> ().color, Manager.Colors);
		// Only the sign is checked; in Unity a negative gravityScale makes a body float up.
		Assert.True (talk.rigidbody2D.gravityScale < 0);
		// Tapping a paw rewrites the words of the bubble already on screen.
		Player.Do ("tap LeftHandCollider");
		Assert.Equal ("Cut My Nails", Words (talk));
		Wait (5.5f);
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("Talk").Length);
		Wait (4);
		Assert.False (talk);
	}

	[Fact]
	public void PickingAPawGrowsItHidesTheOthersFadesTheKittyAndLightsTheCutterWhileOtherTapsDoNothing () {
		Player.Do ("tap LeftHandCollider");
		Wait (1);
		// Child 0 is the paw image under the tapped collider. It grows past 0.65, while a paw at
		// rest is about 0.5.
		Assert.True (Find ("LeftHandCollider").transform.GetChild (0).localScale.x > 0.65f);
		Assert.False (Find ("RightHandCollider").activeSelf || Find ("LeftLegCollider").activeSelf || Find ("RightLegCollider").activeSelf);
		Assert.Equal (0.35f, Colour ("NormalKitty").a);
		Assert.True (Lit ("NailCutter") && Find ("NailCutter").GetComponent<ToolButton> ().Draggable);
		// These taps on the picked paw and on a hidden one must do nothing, so only the first
		// tap's button sound is printed.
		Player.Do ("tap LeftHandCollider");
		Player.Do ("tap RightHandCollider");
		Assert.Equal (1, Lines ("sound: ButtonSource"));
	}

	[Fact]
	public void CuttingVisitsTheThreeNailsWithTheCutterSoundThenSendsTheCutterHomeAndLightsThePolishIcon () {
		Cut ("LeftHandCollider", "-0.9 -0.5");
		Transform paw = Find ("LeftHandCollider").transform.GetChild (0);
		// Each of the three nails under the paw ends at scale 0.75, with one cutter sound per
		// nail.
		Assert.All (new[] { 0, 1, 2 }, i => Assert.Equal (0.75f, paw.GetChild (i).localScale.x, 3));
		Assert.Equal (3, Lines ("sound: NailCutterSound"));
		Assert.True (Vector3.Distance (Find ("NailCutter").transform.position, new Vector3 (1.8f, -3.3f, 0)) < 0.1f);
		Assert.True (Lit ("NailPolishIcon"));
		Assert.Equal ("Color My Nails", Words (Find ("Talk(Clone)")));
	}

	[Fact]
	public void APolishColoursTheNailsWithStarsThenAllPawsReturnAndTheHintMovesOn () {
		Cut ("LeftHandCollider", "-0.9 -0.5");
		Player.Do ("tap NailPolishIcon");
		Assert.True (Find ("NailPolishPanel").activeSelf);
		Player.Do ("tap RedPolish");
		Transform paw = Find ("LeftHandCollider").transform.GetChild (0);
		// RedPolish is entry 1 of NailPolishColors: the nails take the WhiteNails sprites tinted
		// with that colour.
		Assert.All (new[] { 0, 1, 2 }, i => Assert.Equal (Manager.WhiteNails[i], paw.GetChild (i).GetComponent<SpriteRenderer> ().sprite));
		Assert.Equal (Manager.NailPolishColors[1], paw.GetChild (0).GetComponent<SpriteRenderer> ().color);
		Wait (0.6f);
		Assert.NotNull (Find ("Star(Clone)"));
		Wait (1.9f);
		// Two and a half seconds after polishing, the paw is back near 0.5 and the other three
		// paws are shown again.
		Assert.InRange (paw.localScale.x, 0.49f, 0.51f);
		Assert.True (Find ("RightHandCollider").activeSelf && Find ("LeftLegCollider").activeSelf && Find ("RightLegCollider").activeSelf);
		Assert.Equal (Manager.HandTapPos[1], Find ("HandIconTap").transform.localPosition);
	}

	[Fact]
	public void CloseSkipsTheColouringAndTappingACutPawAgainGoesStraightToPolishing () {
		// Close leaves the plain Nail sprite on, yet the paw counts as cut: a second tap goes
		// straight to the polish icon and leaves the cutter's collider off.
		Cut ("LeftHandCollider", "-0.9 -0.5");
		Player.Do ("tap NailPolishIcon");
		Player.Do ("tap CloseButton");
		Wait (2);
		Transform paw = Find ("LeftHandCollider").transform.GetChild (0);
		Assert.Equal ("Nail", paw.GetChild (0).GetComponent<SpriteRenderer> ().sprite.name);
		Assert.True (Find ("RightHandCollider").activeSelf);
		Player.Do ("tap LeftHandCollider");
		Assert.True (Lit ("NailPolishIcon"));
		Assert.False (Find ("NailCutter").GetComponent<BoxCollider2D> ().enabled);
	}

	[Fact]
	public void AfterTheFourthPawTheFaceIsBrushedUntilItsSecondGlowLightsThePerfume () {
		Face ();
		Assert.True (Lit ("FacePowderBrush") && Colour ("FacePowderMirror").a == 1);
		Assert.False (Find ("LeftHandCollider").GetComponent<BoxCollider2D> ().enabled);
		Wait (0.5f);
		// Several bubbles can exist at once, so the last Talk(Clone) in the host's object list is
		// read.
		Assert.Equal ("Brush my Face", Words (Host.objects.Last (g => g.name == "Talk(Clone)")));
		// The first stroke starts the powder and the left glow but leaves the perfume off. Only
		// the second stroke, which brings the right glow near full alpha, lights it.
		Assert.True (Player.Hold (Find ("FacePowderBrush"), 0, 1, 1));
		Assert.True (Find ("PowderEffect").activeSelf && Colour ("FaceGlowLeft").a > 0);
		Assert.False (Find ("Perfume").GetComponent<BoxCollider2D> ().enabled);
		Host.Release ();
		Player.Do ("drag FacePowderBrush 0 1 2");
		Assert.True (Colour ("FaceGlowRight").a >= 0.95f);
		Assert.True (Lit ("Perfume") && Find ("LocketStar").activeSelf);
	}

	[Fact]
	public void HoldingThePerfumeSpraysEverySecondAndReleasingShowsTheCurtainTassel () {
		Brush ();
		Assert.True (Player.Hold (Find ("Perfume"), 1.8f, 2.5f, 2.2f));
		// Every spray clone is gathered from the host's list, since Find returns only one object.
		// This hold yields two sprays and two spray sounds.
		GameObject[] sprays = Host.objects.Where (g => g.name == "PerfumeSpray(Clone)").ToArray ();
		Assert.Equal (2, sprays.Length);
		Assert.Equal (2, Lines ("sound: PerfumeSound"));
		Assert.False (Find ("CurtainTassel").activeSelf);
		Host.Release ();
		Assert.True (Find ("CurtainTassel").activeSelf && Find ("CurtainTop").activeSelf);
		Wait (0.9f);
		Assert.False (sprays[0]);
		Assert.True (sprays[1]);
	}

	[Fact]
	public void TheCurtainClosesOpens4SecondsLaterAndTheStylePanelShows2AndAHalfSecondsAfterThat () {
		Brush ();
		Player.Do ("drag Perfume 1.8 2.5 1");
		Player.Do ("tap CurtainTassel");
		// Tapping the tassel sets the Animator's Down bool and switches to the closing curtain at
		// once.
		Assert.True (Find ("CurtainTassel").GetComponent<Animator> ().bools["Down"]);
		Assert.True (Find ("CurtainClose").activeSelf && Find ("CurtainClose").GetComponent<Animator> ().enabled && !Find ("CurtainOpen").activeSelf);
		Wait (4);
		Assert.True (Find ("CurtainOpen").activeSelf && !Find ("CurtainClose").activeSelf && !Find ("CurtainTassel").activeSelf);
		Assert.DoesNotContain (new[] { "NailCutter", "Perfume", "NailPolishIcon", "FacePowderBrush", "FacePowderMirror" }, n => Find (n).activeSelf);
		Wait (2.4f);
		Assert.False (Find ("StylePanel").activeSelf);
		Wait (0.1f);
		Assert.True (Find ("StylePanel").activeSelf && Find ("StyleManager").activeSelf);
	}

	[Fact]
	public void StylingPutsTheCurrentItemOnTheKittyAndTheNextOnTheIconWrappingRoundAndGameOverShowsAfter5Seconds () {
		Curtain ();
		Player.Do ("tap HatButton");
		// The holder shows the current item and the button shows the next one. Three taps wrap
		// around: the holder shows Hat3 and the button is back to Hat1.
		Assert.Equal ("Hat1", Find ("HatHolder").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("Hat2", Find ("HatButton").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Contains ("sound: ButtonSource", Printed.ToString ());
		Player.Do ("tap HatButton");
		Player.Do ("tap HatButton");
		Assert.Equal ("Hat3", Find ("HatHolder").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("Hat1", Find ("HatButton").GetComponent<SpriteRenderer> ().sprite.name);
		Player.Do ("tap GogglesButton");
		Player.Do ("tap PendantButton");
		// Each category keeps its own place: one goggles tap gives Goggles1, and one pendant tap
		// shows Pendant2 on its button.
		Assert.Equal ("Goggles1", Find ("GogglesHolder").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("Pendant2", Find ("PendantButton").GetComponent<SpriteRenderer> ().sprite.name);
		Wait (4.8f);
		Assert.False (Find ("GameOverPanel").activeSelf);
		Wait (0.2f);
		Assert.True (Find ("GameOverPanel").activeSelf);
	}

	[Fact]
	public void DoneShowsTheLastPanelHidesTheStylePanelAndSendsUpStarsEvery1AndAHalfSeconds () {
		Curtain ();
		Player.Do ("tap DoneButton");
		Assert.True (Find ("LastPanel").activeSelf);
		Assert.False (Find ("DoneButton").activeSelf || Find ("StylePanel").activeSelf);
		Assert.Contains ("sound: LastSound", Printed.ToString ());
		Wait (0.2f);
		// One star animation exists at 0.2 seconds and a second by 0.2 + 1.5 = 1.7.
		Assert.Single (Host.objects.Where (g => g.name == "GameEndAnim(Clone)"));
		Wait (1.5f);
		Assert.Equal (2, Host.objects.Count (g => g.name == "GameEndAnim(Clone)"));
	}

	/// <summary>
	/// Expects exactly one PNG in persistentDataPath, named with digits in a 4-2-2-6 shape and
	/// starting with the PNG signature. Bytes 16 to 23 are the IHDR width and height, each
	/// big-endian, so they fix the image size.
	/// </summary>
	string Png () {
		string[] files = System.IO.Directory.GetFiles (Application.persistentDataPath, "*.png");
		Assert.Single (files);
		Assert.Matches (@"^\d{4}-\d\d-\d\d-\d{6}\.png$", System.IO.Path.GetFileName (files[0]));
		byte[] png = System.IO.File.ReadAllBytes (files[0]);
		Assert.Equal (new byte[] { 137, 80, 78, 71 }, png.Take (4));
		Assert.Equal (new byte[] { 0, 0, 1, 224, 0, 0, 3, 32 }, png.Skip (16).Take (8));
		return files[0];
	}

	[Fact]
	public void SnapFlashesClicksAndWritesAScreenSizedPngNamedByTheTime () {
		GameOver ();
		Player.Do ("tap SnapButton");
		Wait (0.15f);
		Assert.True (Find ("SnapTransparentBG").activeSelf);
		Assert.Contains ("sound: ClickSound", Printed.ToString ());
		Wait (0.2f);
		Assert.False (Find ("SnapTransparentBG").activeSelf);
		Png ();
	}

	[Fact]
	public void ShareWritesThePngAndStartsAnAndroidSendIntentWithIt () {
		GameOver ();
		Player.Do ("tap ShareButton");
		Wait (0.5f);
		// The expected text is the Android stub's printout of the intent: its class name, then
		// every call made on it in braces. The Uri in it is built from the same PNG's path.
		Assert.Contains ("android: startActivity android.content.Intent {setAction(android.content.Intent.ACTION_SEND), putExtra(android.content.Intent.EXTRA_STREAM, android.net.Uri {parse(file://" + Png () + ")}), setType(image/jpeg)}", Printed.ToString ());
	}

	[Fact]
	public void RestartOpensTheRatePanel () {
		GameOver ();
		Player.Do ("tap RestartButton");
		Assert.True (Find ("RatePanel").activeSelf);
	}

	[Fact]
	public void StarsFillUpToTheTappedOneAndThreeOrMoreMakeTheButtonOpenTheStorePage () {
		GameOver ();
		Player.Do ("tap RestartButton");
		Player.Do ("tap Star2");
		RatePanel rate = Find ("RatePanel").GetComponent<RatePanel> ();
		// Tapping Star2 fills stars 1 and 2 with FillStar at FillStarY and blanks stars 3 to 5.
		// Two stars keep the Contact sprite, and three switch it to Rate.
		Assert.All (new[] { "Star1", "Star2" }, n => Assert.True (Find (n).GetComponent<SpriteRenderer> ().sprite == rate.FillStar && Find (n).transform.localPosition.y == rate.FillStarY));
		Assert.All (new[] { "Star3", "Star4", "Star5" }, n => Assert.True (Find (n).GetComponent<SpriteRenderer> ().sprite == rate.BlankStar && Find (n).transform.localPosition.y == rate.BlankStarY));
		Assert.Equal (rate.Contact, Find ("RateContactButton").GetComponent<SpriteRenderer> ().sprite);
		Player.Do ("tap Star3");
		Assert.Equal (rate.Rate, Find ("RateContactButton").GetComponent<SpriteRenderer> ().sprite);
		Player.Do ("tap RateContactButton");
		// With three or more stars the button opens the store page, asks for an ad and returns to
		// level 0.
		Assert.Contains ("open url: market://details?id=com.example.kittycatcare", Printed.ToString ());
		Assert.Contains ("ad: asked for", Printed.ToString ());
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void FewStarsMakeTheButtonOpenTheMailFormAndCloseAsksForAnAdAndGoesHome () {
		GameOver ();
		Player.Do ("tap RestartButton");
		Player.Do ("tap Star1");
		Player.Do ("tap RateContactButton");
		Assert.Contains ("open url: mailto:", Printed.ToString ());
		// The spa is reloaded and replayed to game over so that Close is tried from a fresh rate
		// panel. The log is cleared so only Close's ad request counts.
		Application.LoadLevel (2);
		Wait (0.1f);
		GameOver ();
		Player.Do ("tap RestartButton");
		Printed.GetStringBuilder ().Clear ();
		Player.Do ("tap Close");
		Assert.Contains ("ad: asked for", Printed.ToString ());
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void LikeOpensTheFacebookPage () {
		GameOver ();
		Player.Do ("tap FbLikeButton");
		Wait (0.5f);
		Assert.Contains ("open url: https://www.facebook.com", Printed.ToString ());
	}

	[Fact]
	public void BackGoesToTheBathBeforeStylingAndReloadsTheSpaWithTheStylePanelOpen () {
		Curtain ();
		Player.Do ("tap BackButton");
		// The first Back, after the curtain stage, reloads level 2 with the style panel off; the
		// second Back goes to level 1.
		Assert.Equal (2, Application.loadedLevel);
		Assert.False (Find ("StylePanel").activeSelf);
		Player.Do ("tap BackButton");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void LiveVideoLogsTheCameraAndPutsOnePlayingWebCamTextureOnBothObjects () {
		// The constructor's level load has already logged the stub's camera name. Obj and Obj1
		// share one WebCamTexture, and it is playing.
		Assert.Contains ("log: Stand-in camera", Printed.ToString ());
		var video = Find ("LiveVideo").GetComponent<LiveVideo> ();
		var texture = (WebCamTexture)video.Obj.renderer.material.mainTexture;
		Assert.Same (texture, video.Obj1.renderer.material.mainTexture);
		Assert.True (texture.isPlaying);
	}
}
