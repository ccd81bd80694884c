/*
 * Checks the home level's timed and tapped behaviour, each test from a fresh Player.Start in the
 * constructor. Time moves on through Wait, and sounds and opened links are read back from the
 * printed log.
 */
using UnityEngine;
using Xunit;

public class HomeTests : World {
	public HomeTests () { Player.Start (); }

	[Fact]
	public void HomeStartsWithMusicAndABubbleEveryFifthOfASecondThatIsGone7AndAHalfSecondsLater () {
		// One bubble every 0.2 seconds gives 1 / 0.2 = 5 tagged bubbles after the first second.
		Wait (1);
		GameObject[] bubbles = GameObject.FindGameObjectsWithTag ("Bubble");
		Assert.Equal (5, bubbles.Length);
		Assert.All (bubbles, b => Assert.NotNull (b.rigidbody2D));
		Assert.True (SoundManager.instance.MainMusic.isPlaying);
		// The first bubble found is still alive 7.5 seconds in and gone at 7.6. A destroyed
		// GameObject tests false.
		Wait (6.5f);
		Assert.True (bubbles[0]);
		Wait (0.1f);
		Assert.False (bubbles[0]);
	}

	[Fact]
	public void TappingABubblePopsItIntoAStar () {
		Wait (0.5f);
		GameObject bubble = Player.Find ("Bubble(Clone)");
		Player.Do ("tap Bubble(Clone)");
		Assert.Contains ("sound: BubbleBlast", Printed.ToString ());
		// The popped bubble loses its sprite at once but is destroyed only 0.2 seconds later. The
		// star is gone by the 0.6 second check.
		Assert.Null (bubble.GetComponent<SpriteRenderer> ().sprite);
		GameObject star = Player.Find ("Star(Clone)");
		Assert.Equal (bubble.transform.position, star.transform.position);
		Wait (0.2f);
		Assert.False (bubble);
		Wait (0.4f);
		Assert.False (star);
	}

	[Fact]
	public void MuteSilencesTheGameAcrossARestartUntilTappedAgain () {
		Wait (0.6f);
		Player.Do ("tap MuteButton");
		Assert.False (SoundManager.instance.MainMusic.isPlaying);
		// Host.Reset drops every object, so the mute setting has to outlive the scene for the
		// rebuilt game to stay silent.
		Host.Reset ();
		Player.Start ();
		Wait (0.6f);
		// Clearing the log means DoesNotContain sees only output from after the restart.
		Printed.GetStringBuilder ().Clear ();
		Player.Do ("tap Bubble(Clone)");
		Player.Do ("tap PlayButton");
		Assert.Equal ("SoundOff", Player.Find ("MuteButton").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.False (SoundManager.instance.MainMusic.isPlaying);
		Assert.DoesNotContain ("sound:", Printed.ToString ());
		Player.Do ("tap MuteButton");
		Assert.Equal ("SoundOn", Player.Find ("MuteButton").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.True (SoundManager.instance.MainMusic.isPlaying);
	}

	[Fact]
	public void PlayShrinksAndGrowsTheButtonThenLoadsKittyWashHalfASecondLater () {
		Player.Do ("tap PlayButton");
		Assert.Equal (1.05f, Player.Find ("PlayButton").transform.localScale.x, 3);
		// The level changes between 0.45 and 0.55 seconds after the tap.
		Wait (0.45f);
		Assert.Equal (0, Application.loadedLevel);
		Wait (0.1f);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void LikeOpensTheFacebookPage () {
		Player.Do ("tap FbLikeButton");
		Wait (0.5f);
		Assert.Contains ("open url: https://www.facebook.com", Printed.ToString ());
	}

	[Fact]
	public void TheKittyMeowsAt3AndAHalfSecondsAndThenEvery10AndAHalfWithItsMouthOpenFor1AndAHalf () {
		GameObject mouth = Player.Find ("OpenMouth");
		// The mouth is closed at 3.4 seconds and open at 3.6. It closes again 1.5 seconds later at
		// 5.1 and is open by 14.1, inside the next meow at 3.5 + 10.5 = 14.
		Wait (3.4f);
		Assert.False (mouth.activeSelf);
		Wait (0.2f);
		Assert.True (mouth.activeSelf);
		Assert.Contains ("sound: Meow", Printed.ToString ());
		Assert.Equal (SoundManager.instance.MouthOpenPosition[0], mouth.transform.localPosition);
		Assert.Equal (SoundManager.instance.Order[0], mouth.GetComponent<SpriteRenderer> ().sortingOrder);
		Wait (1.5f);
		Assert.False (mouth.activeSelf);
		Wait (9);
		Assert.True (mouth.activeSelf);
	}

	[Fact]
	public void TheKittyNeverMeowsWhenMutedWhenCanPlayMeowIsOffOrOnKittyWash () {
		// Each blocking case covers one meow time: CanPlayMeow is off through 3.5 seconds, mute
		// lasts through 14, then 10.5 seconds pass on level 1.
		SoundManager.instance.CanPlayMeow = false;
		Wait (4);
		SoundManager.instance.CanPlayMeow = true;
		Player.Do ("tap MuteButton");
		Wait (10.5f);
		Player.Do ("tap MuteButton");
		Application.LoadLevel (1);
		Wait (10.5f);
		Assert.DoesNotContain ("sound: Meow", Printed.ToString ());
	}

	[Fact]
	public void OneSoundManagerRemainsAfterAnotherLevelAndBack () {
		Wait (0.1f);
		SoundManager first = SoundManager.instance;
		Application.LoadLevel (1);
		Wait (0.1f);
		Application.LoadLevel (0);
		Wait (0.6f);
		Assert.Single (GameObject.FindGameObjectsWithTag ("SoundManager"));
		Assert.Same (first, SoundManager.instance);
		Assert.True (first.MainMusic.isPlaying);
	}
}
