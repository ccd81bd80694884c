/*
 * Builds level 0 from the Player helpers: a camera, a SoundManager whose AudioSource fields are
 * filled by reflection, a ButtonManager with play, like and mute buttons, and a
 * BubbleAnimationHomeScreen. That last script gets two bubble templates that share one
 * self-removing star. The blast source, the bubbles and the star pass through Host.Prefab, and the
 * scripts store what it returns.
 */
using UnityEngine;

// Level 0, the home screen, as its scripts read it.
public static partial class Player {
	static void KittyHome () {
		MainCamera ();
		GameObject sound = Make ("SoundManager", tag: "SoundManager");
		var manager = sound.AddComponent<SoundManager> ();
		// Each public field of type AudioSource gets its own AudioSource on the sound object, with
		// a clip named after the field, so adding such a field to SoundManager needs no change
		// here.
		foreach (var field in typeof (SoundManager).GetFields ())
			if (field.FieldType == typeof (AudioSource)) field.SetValue (manager, Sound (sound, field.Name));
		manager.OpenMouth = Inactive (Make ("OpenMouth", sound, sprite: "OpenMouth"));
		manager.MouthOpenPosition = new[] { new Vector3 (0, 0.2f, 0), new Vector3 (0, 0, 0), new Vector3 (0.1f, 0.9f, 0) };
		manager.MouthOpenScale = new[] { Vector3.one, Vector3.one, Vector3.one * 0.8f };
		manager.Order = new[] { 5, 5, 12 };
		manager.MeowClips = new[] { new AudioClip { name = "Meow1" }, new AudioClip { name = "Meow2" } };
		manager.CanPlayMeow = true;
		GameObject blast = Make ("BubbleBlastSource");
		Sound (blast, "BubbleBlast").playOnAwake = true;
		manager.BubbleBlastSource = Host.Prefab (blast);

		GameObject buttons = Make ("ButtonManager");
		var buttonManager = buttons.AddComponent<ButtonManager> ();
		buttonManager.PlayButton = Button ("PlayButton", ToolButton.ButtonType.PlayButton, buttons, y: -1.5f);
		buttonManager.FbLikeButton = Button ("FbLikeButton", ToolButton.ButtonType.FbLikeButton, buttons, x: -1.5f, y: -3.2f);
		buttonManager.MuteButton = Button ("MuteButton", ToolButton.ButtonType.MuteButton, buttons, x: 1.5f, y: -3.2f);
		buttonManager.SoundOn = new Sprite { name = "SoundOn" };
		buttonManager.SoundOff = new Sprite { name = "SoundOff" };

		GameObject star = SelfRemoving ("Star", 0.5f);
		Make ("BubbleAnimationHomeScreen").AddComponent<BubbleAnimationHomeScreen> ().Bubbles = new[] { Bubble ("BubbleBlue", star), Bubble ("BubblePink", star) };
	}

	static AudioSource Sound (GameObject g, string clip) {
		var source = g.AddComponent<AudioSource> ();
		source.clip = new AudioClip { name = clip };
		return source;
	}

	/// <summary>
	/// Makes a half-size bubble with a box collider and the "Bubble" tag, points its BubbleTap at
	/// the shared star, and returns what Host.Prefab gives back for it.
	/// </summary>
	static GameObject Bubble (string sprite, GameObject star) {
		GameObject bubble = Make ("Bubble", sprite: sprite, box: true, tag: "Bubble");
		bubble.transform.localScale = Vector3.one * 0.5f;
		bubble.AddComponent<BubbleTap> ().Star = star;
		return Host.Prefab (bubble);
	}
}
