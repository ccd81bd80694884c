/*
 * Keeps a screen-sized mask texture that the cleaning tool erases. On any frame with firstFrame
 * set, Update first paints every pixel opaque white. While CurrentCleaningTools is set, it clears
 * a disc around that tool, then applies the texture.
 */
using UnityEngine;
using System.Collections;

public class MaskCamera : MonoBehaviour {
	public GameObject CurrentCleaningTools;
	public bool firstFrame = true;
	public float OffsetX;
	public Texture2D Mask;
	[HideInInspector]
	public static MaskCamera instance;
	int BrushRadius = 40;

	void Start () {
		instance = this;
		Mask = new Texture2D (Screen.width, Screen.height, TextureFormat.ARGB32, false);
	}

	void Update () {
		if (firstFrame) {
			for (int x = 0; x < Mask.width; x++) {
				for (int y = 0; y < Mask.height; y++) {
					Mask.SetPixel (x, y, new Color (1, 1, 1, 1));
				}
			}
			firstFrame = false;
		}
		if (CurrentCleaningTools) {
			Vector3 Brush = Camera.main.WorldToScreenPoint (CurrentCleaningTools.transform.position + new Vector3 (OffsetX, 0, 0));
			for (int x = -BrushRadius; x <= BrushRadius; x++) {
				for (int y = -BrushRadius; y <= BrushRadius; y++) {
					int maskX = (int)Brush.x + x, maskY = (int)Brush.y + y;
					// Only offsets inside both the circle and the texture are cleared. With radius
					// 40, offset (30, 20) gives 900 + 400 ≤ 1600 and is cleared, while (30, 30)
					// gives 1800 and is kept.
					if (x * x + y * y <= BrushRadius * BrushRadius && maskX >= 0 && maskY >= 0 && maskX < Mask.width && maskY < Mask.height) {
						Mask.SetPixel (maskX, maskY, new Color (0, 0, 0, 0));
					}
				}
			}
		}
		Mask.Apply ();
	}
}
