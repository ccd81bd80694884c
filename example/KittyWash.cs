/*
 * Builds the Kitty Wash scene in code. It makes a camera, a bath object with a BathManager, a
 * GameManager and a MaskCamera, then uses reflection to fill GameManager's Kitty and MaskKitty
 * fields with sprite layers of the same names. The four tools and the curtain tassel are buttons
 * wired to the bath object, and each one is stored in both managers, so the two scripts act on the
 * same objects. Bubble and WaterDrop become prefabs taken out of the running scene, and several
 * effect objects start inactive.
 */
using UnityEngine;

// Level 1, "Kitty Wash", as its scripts read it.
public static partial class Player {
	static void KittyWash () {
		MainCamera ();
		GameObject bath = Make ("BathManager");
		var bathManager = bath.AddComponent<BathManager> ();
		var game = Make ("GameManager").AddComponent<GameManager> ();
		Make ("MaskCamera").AddComponent<MaskCamera> ();
		// GetFields with no flags lists only public fields. SetValue throws if a matching field
		// can't hold a GameObject, so every public field with these prefixes must take one.
		foreach (var field in typeof (GameManager).GetFields ()) {
			if (!field.Name.StartsWith ("Kitty") && !field.Name.StartsWith ("MaskKitty")) continue;
			GameObject layer = Make (field.Name, y: 0.5f, sprite: field.Name);
			layer.SetActive (field.Name != "KittyClean" && field.Name != "MaskKittyWater" && field.Name != "MaskKittyBubble");
			field.SetValue (game, layer);
		}

		game.BathCleaningToolsParent = Make ("BathCleaningToolsParent");
		game.BathCleaningToolsParent.AddComponent<Animator> ();
		game.BathCleaningAnimTimer = 2;
		// The chained assignment hands the same button to both managers. The x values -1.8, -0.6,
		// 0.6 and 1.8 space the four tools 1.2 apart around the centre.
		game.Soap = bathManager.Soap = Tool ("Soap", ToolButton.ButtonType.Soap, bath, game.BathCleaningToolsParent, -1.8f);
		game.Shower = bathManager.Shower = Tool ("Shower", ToolButton.ButtonType.Shower, bath, game.BathCleaningToolsParent, -0.6f);
		game.Towel = bathManager.Towel = Tool ("Towel", ToolButton.ButtonType.Towel, bath, game.BathCleaningToolsParent, 0.6f);
		game.Dryer = bathManager.Dryer = Tool ("Dryer", ToolButton.ButtonType.Dryer, bath, game.BathCleaningToolsParent, 1.8f);

		bathManager.BubbleOnKitty = Make ("BubbleOnKitty", y: 0.5f);
		foreach (Vector2 spot in new[] { new Vector2 (-0.6f, 0.3f), new Vector2 (0.5f, 0.8f), new Vector2 (0, -0.8f) })
			Make ("Mud", bathManager.BubbleOnKitty, spot.x, spot.y, "Mud", true, "BubblesOnKitty").transform.localScale = Vector3.one * 0.4f;
		// Host.Prefab removes the object and its children from the host's object and script lists.
		// The one-element array therefore holds a template that is never started or updated.
		bathManager.Bubble = new[] { Host.Prefab (Make ("Bubble", sprite: "Bubble", tag: "Bubble")) };
		bathManager.WaterDrop = new[] { Host.Prefab (Make ("WaterDrop", sprite: "WaterDrop", tag: "WaterDrop")) };
		bathManager.Star = SelfRemoving ("Star", 0.5f);
		bathManager.Star.transform.localPosition = new Vector3 (0, 0.5f, 4);
		bathManager.ShowerEffects = Inactive (Make ("ShowerEffects", bathManager.Shower, y: -0.5f, sprite: "ShowerEffects"));
		bathManager.Smoke = Inactive (Make ("Smoke", bathManager.Dryer, y: 0.5f, sprite: "Smoke"));
		bathManager.BigWaterDrop = Make ("BigWaterDrop", x: -1.6f, y: 3, sprite: "BigWaterDrop");
		bathManager.BigWaterDrop.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
		bathManager.LocketStar = Inactive (Make ("LocketStar", y: 2, sprite: "LocketStar"));
		bathManager.CountTimer = 3;
		bathManager.Curtain = Inactive (Make ("Curtain", sprite: "Curtain"));
		bathManager.Curtain.AddComponent<Animator> ().enabled = false;
		game.CurtainTassel = bathManager.CurtainTassel = Inactive (Button ("CurtainTassel", ToolButton.ButtonType.CurtainTassel, bath, x: 1.8f, y: 2.5f));
		bathManager.CurtainTassel.AddComponent<Animator> ();
		game.CurtainTop = Inactive (Make ("CurtainTop", y: 3.6f, sprite: "CurtainTop"));
		Button ("BackButton", ToolButton.ButtonType.BackButton, bath, x: -1.9f, y: 3.5f);
	}

	/// <summary>
	/// Puts a button on the shared bottom row at y -3.2, scaled to 0.8, with its BoxCollider2D off.
	/// The host delivers presses only to objects with an enabled Collider2D, so the tool can't be
	/// tapped until its collider is switched on.
	/// </summary>
	static GameObject Tool (string name, ToolButton.ButtonType type, GameObject onClick, GameObject parent, float x) {
		GameObject tool = Button (name, type, onClick, parent, x, -3.2f, true);
		tool.transform.localScale = Vector3.one * 0.8f;
		tool.GetComponent<BoxCollider2D> ().enabled = false;
		return tool;
	}
}
