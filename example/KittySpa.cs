/*
 * Builds level 2 around a KittyHandNFootManager: the talk template, the kitty and four paw
 * colliders, nail cutter and polish, face powder and perfume, curtains, the style, game-over and
 * rate panels, and a video pair. Each piece goes into a field of that manager or of the
 * StyleManager and RatePanel scripts. Most buttons send their clicks to the spa object, but the
 * style icons send theirs to the StyleManager object and the rate pieces send theirs to the
 * RatePanel. Tools start faded with their colliders off, and panels start inactive.
 */
using System.Linq;
using UnityEngine;

// Level 2, "Kitty Spa", as its scripts read it.
public static partial class Player {
	static void KittySpa () {
		MainCamera ();
		GameObject spa = Make ("KittyHandNFootManager");
		var manager = spa.AddComponent<KittyHandNFootManager> ();
		// The talk template has two TextMesh lines, the second 0.3 below the first.
		GameObject talk = Make ("Talk", tag: "Talk");
		Make ("Line1", talk).AddComponent<TextMesh> ();
		Make ("Line2", talk, y: -0.3f).AddComponent<TextMesh> ();
		manager.Talk = Host.Prefab (talk);
		manager.Talk_Position = Make ("TalkPosition", x: 1.2f, y: 2).transform;
		manager.Colors = new[] { new Color (1, 0.5f, 0, 1), new Color (0.6f, 0.2f, 0.8f, 1), new Color (0.2f, 0.7f, 0.3f, 1) };
		manager.NormalKitty = Make ("NormalKitty", y: 0.5f, sprite: "NormalKitty");
		manager.EyeAnim = Make ("EyeAnim", y: 1.2f, sprite: "EyeAnim");
		// Paw colliders run left hand, right hand, left leg, right leg, and HandTapPos repeats
		// those four positions in that order, so moving a paw means editing both.
		manager.LeftHandCollider = Paw ("LeftHandCollider", ToolButton.ButtonType.LeftHand, spa, -0.9f, -0.5f);
		manager.RightHandCollider = Paw ("RightHandCollider", ToolButton.ButtonType.RightHand, spa, 0.9f, -0.5f);
		manager.LeftLegCollider = Paw ("LeftLegCollider", ToolButton.ButtonType.LeftLeg, spa, -0.7f, -2);
		manager.RightLegCollider = Paw ("RightLegCollider", ToolButton.ButtonType.RightLeg, spa, 0.7f, -2);
		manager.HandTapPos = new[] { new Vector3 (-0.9f, -0.5f, 0), new Vector3 (0.9f, -0.5f, 0), new Vector3 (-0.7f, -2, 0), new Vector3 (0.7f, -2, 0) };
		manager.HandIcon = Inactive (Make ("HandIcon", y: -1.2f, sprite: "HandIcon"));
		manager.HandIcon.AddComponent<Animator> ();
		manager.HandIconTap = Make ("HandIconTap", x: -0.9f, y: -0.5f, sprite: "HandIconTap");

		// The cutter starts faded with its collider off, is tagged, and gets a Rigidbody2D.
		manager.NailCutter = Faded (Button ("NailCutter", ToolButton.ButtonType.NailCutter, spa, x: 1.8f, y: -3.3f));
		manager.NailCutter.tag = "NailCutter";
		manager.NailCutter.AddComponent<Rigidbody2D> ();
		// There are three cutter spots per paw, matching the three nails Paw makes: x steps by 0.2
		// around the paw's x and y sits 0.3 above the paw. For example, the left hand at (-0.9,
		// -0.5) gives x -1.1, -0.9, -0.7 at y -0.2.
		manager.CutterLeftHandPos = new[] { new Vector2 (-1.1f, -0.2f), new Vector2 (-0.9f, -0.2f), new Vector2 (-0.7f, -0.2f) };
		manager.CutterRightHandPos = new[] { new Vector2 (0.7f, -0.2f), new Vector2 (0.9f, -0.2f), new Vector2 (1.1f, -0.2f) };
		manager.CutterLeftLegPos = new[] { new Vector2 (-0.9f, -1.7f), new Vector2 (-0.7f, -1.7f), new Vector2 (-0.5f, -1.7f) };
		manager.CutterRightLegPos = new[] { new Vector2 (0.5f, -1.7f), new Vector2 (0.7f, -1.7f), new Vector2 (0.9f, -1.7f) };
		// Chained assignments: left-side paws tilt the cutter +30 degrees about z and right-side
		// paws -30.
		manager.CutterLeftHandRot = manager.CutterLeftLegRot = new Vector3 (0, 0, 30);
		manager.CutterRightHandRot = manager.CutterRightLegRot = new Vector3 (0, 0, -30);
		manager.NailPolishIcon = Faded (Button ("NailPolishIcon", ToolButton.ButtonType.NailPolishIcon, spa, x: -1.8f, y: -3.3f));
		manager.NailPolishPanel = Inactive (Make ("NailPolishPanel", y: -2.8f));
		manager.NailPolishPanel.AddComponent<Animator> ();
		// Select passes the index, so the pink, red and blue buttons sit at x -1, 0 and 1 inside
		// the panel, and NailPolishColors lists their colours in the same order.
		manager.NailPolishObjects = new[] { "PinkPolish", "RedPolish", "BluePolish" }.Select ((name, i) => Button (name, ToolButton.ButtonType.NailPolish, spa, manager.NailPolishPanel, -1 + i)).ToArray ();
		manager.NailPolishColors = new[] { new Color (1, 0.6f, 0.8f, 1), new Color (0.9f, 0.1f, 0.1f, 1), new Color (0.2f, 0.4f, 1, 1) };
		// The close button is kept in no field, and like the polish buttons it sends its clicks to
		// the spa object.
		Button ("CloseButton", ToolButton.ButtonType.CloseButton, spa, manager.NailPolishPanel, 1.9f, 0.4f);
		manager.WhiteNails = new[] { new Sprite { name = "WhiteNail1" }, new Sprite { name = "WhiteNail2" }, new Sprite { name = "WhiteNail3" } };

		// Both glows start fully transparent, with alpha 0 and their box colliders turned off by
		// Faded, and are then halved in size.
		manager.FaceGlow = new[] { Faded (Make ("FaceGlowLeft", x: -0.25f, y: 1, sprite: "FaceGlow", box: true), 0), Faded (Make ("FaceGlowRight", x: 0.25f, y: 1, sprite: "FaceGlow", box: true), 0) };
		foreach (GameObject glow in manager.FaceGlow) glow.transform.localScale = Vector3.one * 0.5f;
		manager.FacePowderMirror = Faded (Make ("FacePowderMirror", x: -1.8f, y: 1.2f, sprite: "FacePowderMirror"));
		// The hint is an inactive child of the mirror and sits in no field.
		Inactive (Make ("MirrorHint", manager.FacePowderMirror, sprite: "MirrorHint"));
		manager.FacePowderBrush = Faded (Button ("FacePowderBrush", ToolButton.ButtonType.FacePowderBrush, spa, x: -1.8f, y: 2.5f, draggable: true));
		manager.FacePowderBrush.transform.localScale = Vector3.one * 0.5f;
		manager.Perfume = Faded (Button ("Perfume", ToolButton.ButtonType.Perfume, spa, x: 1.8f, y: 2.5f));
		Make ("Nozzle", manager.Perfume, -0.3f, 0.4f);
		manager.PowderEffect = Inactive (Make ("PowderEffect", y: 1, sprite: "PowderEffect"));
		manager.PerfumeSpray = Host.Prefab (Make ("PerfumeSpray", sprite: "PerfumeSpray"));
		manager.Star = SelfRemoving ("Star", 0.5f);
		manager.LocketStar = Inactive (Make ("LocketStar", y: 2, sprite: "LocketStar"));

		manager.CurtainTassel = Inactive (Button ("CurtainTassel", ToolButton.ButtonType.CurtainTassel, spa, x: 2, y: 3));
		manager.CurtainTassel.AddComponent<Animator> ();
		manager.CurtainClose = Inactive (Make ("CurtainClose", sprite: "CurtainClose"));
		manager.CurtainClose.AddComponent<Animator> ().enabled = false;
		manager.CurtainOpen = Make ("CurtainOpen", sprite: "CurtainOpen");
		manager.CurtainTop = Make ("CurtainTop", y: 3.6f, sprite: "CurtainTop");

		// The StyleManager object is inactive when its script is added, so AddComponent does not
		// wake the script; activating the object later hands it to Host.WakeTree.
		manager.StyleManager = Inactive (Make ("StyleManager"));
		var style = manager.StyleManager.AddComponent<StyleManager> ();
		manager.StylePanel = Inactive (Make ("StylePanel", y: -3));
		style.HatObjs = Sprites ("Hat");
		style.GogglesObjs = Sprites ("Goggles");
		style.PendantObjs = Sprites ("Pendant");
		style.HatHolder = Make ("HatHolder", y: 1.9f).AddComponent<SpriteRenderer> ().gameObject;
		style.GogglesHolder = Make ("GogglesHolder", y: 1.2f).AddComponent<SpriteRenderer> ().gameObject;
		style.PendantHolder = Make ("PendantHolder", y: -0.2f).AddComponent<SpriteRenderer> ().gameObject;
		// The three icons sit on the style panel at x -1.5, -0.5 and 0.5. The lines below put each
		// set's first sprite, such as Hat1, on its icon.
		style.HatIcon = Button ("HatButton", ToolButton.ButtonType.HatButton, manager.StyleManager, manager.StylePanel, -1.5f);
		style.GogglesIcon = Button ("GogglesButton", ToolButton.ButtonType.GogglesButton, manager.StyleManager, manager.StylePanel, -0.5f);
		style.PendantIcon = Button ("PendantButton", ToolButton.ButtonType.PendantButton, manager.StyleManager, manager.StylePanel, 0.5f);
		style.HatIcon.GetComponent<SpriteRenderer> ().sprite = style.HatObjs[0];
		style.GogglesIcon.GetComponent<SpriteRenderer> ().sprite = style.GogglesObjs[0];
		style.PendantIcon.GetComponent<SpriteRenderer> ().sprite = style.PendantObjs[0];
		manager.DoneButton = Button ("DoneButton", ToolButton.ButtonType.DoneButton, spa, manager.StylePanel, 1.7f);
		style.GameOverPanel = manager.GameOverPanel = Inactive (Make ("GameOverPanel", y: 3.2f));
		manager.FbLikeButton = Button ("FbLikeButton", ToolButton.ButtonType.FbLikeButton, spa, manager.GameOverPanel, -1.5f);
		manager.RestartButton = Button ("RestartButton", ToolButton.ButtonType.RestartButton, spa, manager.GameOverPanel, -0.5f);
		Button ("ShareButton", ToolButton.ButtonType.ShareButton, spa, manager.GameOverPanel, 0.5f);
		Button ("SnapButton", ToolButton.ButtonType.SnapButton, spa, manager.GameOverPanel, 1.5f);

		manager.RatePanel = Inactive (Make ("RatePanel"));
		var rate = manager.RatePanel.AddComponent<RatePanel> ();
		rate.Rate = new Sprite { name = "Rate" };
		rate.Contact = new Sprite { name = "Contact" };
		rate.FillStar = new Sprite { name = "FillStar" };
		rate.BlankStar = new Sprite { name = "BlankStar" };
		rate.FillStarY = 0.1f;
		// Stars 1 to 5 sit at x -1.8 + 0.6 i, which gives -1.2, -0.6, 0, 0.6 and 1.2. They all
		// start blank and go into Star1 to Star5 by index.
		GameObject[] stars = new[] { 1, 2, 3, 4, 5 }.Select (i => RateTouch ("Star" + i, rate, -1.8f + 0.6f * i, "BlankStar")).ToArray ();
		rate.Star1 = stars[0]; rate.Star2 = stars[1]; rate.Star3 = stars[2]; rate.Star4 = stars[3]; rate.Star5 = stars[4];
		rate.Close = RateTouch ("Close", rate, 1.8f, "Close", 1.2f);
		// The button at (0, -1) is shared by the manager's RateButton and the panel's
		// RateContactButton.
		manager.RateButton = rate.RateContactButton = RateTouch ("RateContactButton", rate, 0, "Rate", -1);

		manager.LastPanel = Inactive (Make ("LastPanel", sprite: "LastPanel"));
		manager.SnapTransparentBG = Inactive (Make ("SnapTransparentBG", sprite: "SnapTransparentBG"));
		manager.GameEndAnim = SelfRemoving ("GameEndAnim", 2);
		Button ("BackButton", ToolButton.ButtonType.BackButton, spa, x: -1.9f, y: 3.5f);
		var video = Make ("LiveVideo").AddComponent<LiveVideo> ();
		(video.Obj = Make ("VideoScreen", x: -1.5f, y: -1)).AddComponent<Renderer> ();
		(video.Obj1 = Make ("VideoScreenMirror", x: 1.5f, y: -1)).AddComponent<Renderer> ();
	}

	/// <summary>
	/// Makes a button scaled to 0.6 with a half-size paw and three nails as children. A nail's
	/// offset shrinks by 0.6 x 0.5 = 0.3, so the left-hand nails land at x -1.05, -0.9, -0.75 and y
	/// -0.32. It returns the collider, not the paw.
	/// </summary>
	static GameObject Paw (string name, ToolButton.ButtonType type, GameObject manager, float x, float y) {
		GameObject collider = Button (name, type, manager, x: x, y: y);
		collider.transform.localScale = Vector3.one * 0.6f;
		GameObject paw = Make ("Paw", collider, sprite: "Paw");
		paw.transform.localScale = Vector3.one * 0.5f;
		for (int i = 0; i < 3; i++) Make ("Nail", paw, -0.5f + 0.5f * i, 0.6f, "Nail");
		return collider;
	}

	/// <summary>
	/// Tints the sprite white at the given alpha (0.35 by default) and turns off any BoxCollider2D;
	/// g must carry a SpriteRenderer.
	/// </summary>
	static GameObject Faded (GameObject g, float alpha = 0.35f) {
		g.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, alpha);
		if (g.GetComponent<BoxCollider2D> ()) g.GetComponent<BoxCollider2D> ().enabled = false;
		return g;
	}

	static Sprite[] Sprites (string name) { return new[] { new Sprite { name = name + "1" }, new Sprite { name = name + "2" }, new Sprite { name = name + "3" } }; }

	/// <summary>
	/// Makes a boxed child of the rate panel whose TouchOnStar reports clicks to the panel object;
	/// y defaults to 0.
	/// </summary>
	static GameObject RateTouch (string name, RatePanel rate, float x, string sprite, float y = 0) {
		GameObject g = Make (name, rate.gameObject, x, y, sprite, true);
		g.AddComponent<TouchOnStar> ().OnClick = rate.gameObject;
		return g;
	}
}
