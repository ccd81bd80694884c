/*
 * Runs one grooming scene for a cat character in Unity. Tapping one of four limb colliders
 * enlarges that limb and arms a draggable nail cutter. The cutter's collision with the limb plays
 * a scripted three-nail clipping sequence, and then a polish icon opens a panel whose choice tints
 * the same three nails and returns the scene to limb selection. Once all four limbs have been
 * through this, face powder, perfume and a curtain transition lead to a style panel and then a
 * final panel with snapshot and share actions. Progress is held in per-limb flags plus the shared
 * CurrentHand and StopTouchOnHand fields, and a repeating InitiateTalk invoke spawns speech
 * bubbles whose text follows the current step.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class KittyHandNFootManager : MonoBehaviour {
	public GameObject Talk;
	public Transform Talk_Position;
	/// <summary>
	/// Palette for speech-bubble text; InitiateTalk picks one entry per bubble, so it must not be
	/// empty.
	/// </summary>
	public Color[] Colors;
	public GameObject LeftLegCollider;
	public GameObject RightLegCollider;
	public GameObject LeftHandCollider;
	public GameObject RightHandCollider;
	public GameObject NormalKitty;
	public GameObject EyeAnim;
	public GameObject HandIcon;
	public GameObject HandIconTap;
	public GameObject NailCutter;
	public GameObject NailPolishIcon;
	public GameObject FacePowderMirror;
	public GameObject FacePowderBrush;
	public GameObject Perfume;
	public GameObject NailPolishPanel;
	
	/// <summary>
	/// One cutter local position per nail, in child order 0 to 2; NailCuttingAnim reads indices 0,
	/// 1 and 2, so each array needs at least three entries.
	/// </summary>
	public Vector2[] CutterLeftHandPos;
	public Vector2[] CutterRightHandPos;
	public Vector2[] CutterLeftLegPos;
	public Vector2[] CutterRightLegPos;
	
	/// <summary>
	/// Local Euler angles applied to the cutter at the start of that limb's clipping sequence.
	/// </summary>
	public Vector3 CutterLeftHandRot;
	public Vector3 CutterRightHandRot;
	public Vector3 CutterLeftLegRot;
	public Vector3 CutterRightLegRot;
	/// <summary>
	/// Parallel to NailPolishColors: ColorNails finds NailPolishType's index here and uses the same
	/// index to pick the colour.
	/// </summary>
	public GameObject[] NailPolishObjects;
	public Color[] NailPolishColors;
	/// <summary>
	/// Hint positions for HandIconTap, which PrepareForNextNailCut reads as 0 left hand, 1 right
	/// hand, 2 left leg, 3 right leg.
	/// </summary>
	public Vector3[] HandTapPos;
	/// <summary>
	/// Sprites swapped onto nails 0 to 2 before tinting, because a SpriteRenderer colour multiplies
	/// the sprite's own colours.
	/// </summary>
	public Sprite[] WhiteNails; 
	/// <summary>
	/// The chosen polish is assigned outside this class and must be one of NailPolishObjects when
	/// ColorNails runs.
	/// </summary>
	[HideInInspector]public GameObject NailPolishType;
	/// <summary>
	/// Face areas the powder brush fills in; the brush handler checks entries 0 and 1, and the
	/// alpha of entry 1 alone decides when perfume unlocks.
	/// </summary>
	public GameObject[] FaceGlow;
	
	public GameObject Star;
	public GameObject PerfumeSpray;
	public GameObject PowderEffect;
	public GameObject LocketStar;
	public GameObject CurtainTassel;
	public GameObject CurtainClose;
	public GameObject CurtainOpen;
	public GameObject StylePanel;
	public GameObject GameOverPanel;
	public GameObject FbLikeButton;
	public GameObject RestartButton;
	public GameObject RateButton;
	public GameObject RatePanel;
	public GameObject CurtainTop;
	
	public GameObject StyleManager;
	
	public GameObject DoneButton;
	public GameObject LastPanel;
	public GameObject SnapTransparentBG;
	
	public GameObject GameEndAnim;

	/// <summary>
	/// Set in Start, so it stays null until this object's Start has run.
	/// </summary>
	public static KittyHandNFootManager instance;
	
	/// <summary>
	/// Captured in Start as a Vector2, which drops z; the cutter eases back to it after each
	/// clipping sequence.
	/// </summary>
	Vector2 CutterInitialPos;
	/// <summary>
	/// Limb collider last tapped or cut; ColorNails and PrepareForNextNailCut act on its first
	/// child and on that child's three nail children.
	/// </summary>
	GameObject CurrentHand;
	/// <summary>
	/// Rest scale of the left-hand sprite, used as the scale every limb sprite returns to after
	/// polishing.
	/// </summary>
	private Vector2 InitialHandScale;
	
	/// <summary>
	/// One-shot guards: each is cleared on the first cutter collision with its limb and never set
	/// again here, so each limb is clipped only once.
	/// </summary>
	bool LeftHandCollide = true;
	bool RightHandCollide = true;
	bool LeftLegCollide = true;
	bool RightLegCollide = true;
	
	/// <summary>
	/// False until the limb is first tapped. A tap with the flag false arms the cutter and any
	/// later tap goes straight to polish. PrepareForNextNailCut also reads them to pick the next
	/// hint, and when all four are true it starts face powder.
	/// </summary>
	bool LeftHandPolishModeOnly = false;
	bool RightHandPolishModeOnly = false;
	bool LeftLegPolishModeOnly = false;
	bool RightLegPolishModeOnly = false;
	
	/// <summary>
	/// Set by MakeBigger and cleared at the end of PrepareForNextNailCut, so taps on every limb are
	/// ignored while one limb is being worked on.
	/// </summary>
	bool StopTouchOnHand = false;
	/// <summary>
	/// While true, Update pins the cutter to the first right-hand position every frame;
	/// NailCuttingAnim sets it only around the first right-hand cut.
	/// </summary>
	bool ManipulateRightHand1stNail;

	/// <summary>
	/// Text for the next speech bubble; InitiateTalk reads these at spawn time, so changing them
	/// affects only later bubbles unless the existing ones are rewritten.
	/// </summary>
	string Talk1 = "Tap My";
	string Talk2 = "Nails";

	/// <summary>
	/// Runs as a coroutine: the cutter position and hand scale are captured before the 2.5 second
	/// wait, then the curtain top is hidden and bubbles start 0.2 seconds later, repeating every
	/// 5.5 seconds.
	/// </summary>
	IEnumerator Start() {
		instance = this;
		CutterInitialPos = NailCutter.transform.position;
		InitialHandScale = LeftHandCollider.transform.GetChild(0).transform.localScale;
		yield return new WaitForSeconds(2.5f);
		CurtainTop.SetActive(false);
		InvokeRepeating("InitiateTalk", 0.2f, 5.5f);
	}
	
	void Update() {
		// Re-applies the position every frame while the flag is set, which holds the cutter on the
		// first right-hand nail during that cut.
		if (ManipulateRightHand1stNail) {
			NailCutter.transform.localPosition = CutterRightHandPos[0];
		}
	}
	
	void InitiateTalk() {
		// The bubble prefab needs TextMesh components on its first two children. Both lines share
		// one random colour, and Random.Range with int bounds excludes Colors.Length, so the index
		// is valid for any non-empty array.
		GameObject clone = Instantiate(Talk, Talk_Position.position, Quaternion.identity) as GameObject;
		clone.AddComponent<BubbleWaterTalkMoving>();
		int Rand = Random.Range(0, Colors.Length);
		clone.transform.GetChild(0).GetComponent<TextMesh>().color = Colors[Rand];
		clone.transform.GetChild(1).GetComponent<TextMesh>().color = Colors[Rand];
		clone.transform.GetChild(0).GetComponent<TextMesh>().text = Talk1;
		clone.transform.GetChild(1).GetComponent<TextMesh>().text = Talk2;
	}
	
	void ColorNails() {
		// Linear search for the chosen polish; if NailPolishType is not in NailPolishObjects, a
		// ends equal to that array's length and that value still indexes NailPolishColors.
		int a = 0;
		for (a = 0; a < NailPolishObjects.Length; a++) {
			if (NailPolishObjects[a] == NailPolishType) { 
				break;
			}
		}

		// Setting the white sprites first makes the tint below show the plain polish colour,
		// whatever sprites the nails had before.
		CurrentHand.transform.GetChild(0).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = WhiteNails[0];
		CurrentHand.transform.GetChild(0).transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = WhiteNails[1];
		CurrentHand.transform.GetChild(0).transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = WhiteNails[2];
			
		CurrentHand.transform.GetChild(0).transform.GetChild(0).GetComponent<SpriteRenderer>().color = NailPolishColors[a];
		CurrentHand.transform.GetChild(0).transform.GetChild(1).GetComponent<SpriteRenderer>().color = NailPolishColors[a];
		CurrentHand.transform.GetChild(0).transform.GetChild(2).GetComponent<SpriteRenderer>().color = NailPolishColors[a];
		
		// The tint is applied at once; the stars, the shrink back and the hint move follow in
		// PrepareForNextNailCut.
		StartCoroutine(PrepareForNextNailCut());
	}

	void MakeNailPolishIconReady() {
		// Switches to polish mode: meowing stops, and the polish icon becomes fully opaque and
		// clickable.
		SoundManager.instance.CanPlayMeow = false;
		SoundManager.instance.OpenMouth.SetActive(false);
		NailPolishIcon.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		NailPolishIcon.GetComponent<BoxCollider2D>().enabled = true;

		Talk1 = "Color My";
		Talk2 = "Nails";
		// Cancelling and restarting the repeat and destroying every Talk-tagged bubble makes the
		// new text appear on a fresh bubble 0.2 seconds later, with no stale bubbles left beside
		// it.
		CancelInvoke("InitiateTalk");
		GameObject[] Obj = GameObject.FindGameObjectsWithTag("Talk");
		foreach (GameObject thisObj in Obj) {
			Destroy(thisObj.gameObject);
		}
		InvokeRepeating("InitiateTalk", 0.2f, 5.5f);
	}

	/// <summary>
	/// Reached from PrepareForNextNailCut once all four limbs are done. The limb colliders are
	/// disabled rather than deactivated, and the brush and each FaceGlow collider become the new
	/// targets.
	/// </summary>
	void MakeFacePowderOn() {
		FacePowderMirror.transform.GetChild(0).gameObject.SetActive(true);
		FacePowderMirror.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		FacePowderBrush.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		HandIconTap.SetActive(false);
		Talk1 = "Brush my";
		Talk2 = "Face";
		
		LeftHandCollider.GetComponent<BoxCollider2D>().enabled = false;
		RightHandCollider.GetComponent<BoxCollider2D>().enabled = false;
		LeftLegCollider.GetComponent<BoxCollider2D>().enabled = false;
		RightLegCollider.GetComponent<BoxCollider2D>().enabled = false;
		
		HandIcon.GetComponent<Animator>().SetBool("PowderMode", true);
		HandIcon.GetComponent<Animator>().enabled = true;
		
		FacePowderBrush.GetComponent<BoxCollider2D>().enabled = true;
		foreach (GameObject GlowObj in FaceGlow) {
			GlowObj.GetComponent<BoxCollider2D>().enabled = true;
		}
	}

	/// <summary>
	/// Called on every brush stay once the glow threshold is met; repeated calls re-apply the same
	/// state.
	/// </summary>
	void MakePerfumeOpen() {
		Perfume.GetComponent<BoxCollider2D>().enabled = true;
		Perfume.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		LocketStar.SetActive(true);
	}

	void SprayPerfume() {
		// The spray copies the nozzle child's position and local rotation; DeleteSpray removes
		// each clone 2.5 seconds later.
		GameObject clone = Instantiate(PerfumeSpray, Perfume.transform.GetChild(0).transform.position, Quaternion.identity) as GameObject;
		clone.transform.localEulerAngles = Perfume.transform.GetChild(0).transform.localEulerAngles;
		SoundManager.instance.PlayPerfumeSound();
		StartCoroutine(DeleteSpray(clone));
	}
	
	//All Hands
	public void LeftHandMouseDown() {
		// StopTouchOnHand makes this tap do nothing while any limb is still in its sequence.
		if (!StopTouchOnHand) {
			CurrentHand = LeftHandCollider;
			SoundManager.instance.PlayButtonSound();
			
			Talk1 = "Cut My";
			Talk2 = "Nails";

			// Rewrites bubbles already on screen so the new instruction shows at once, unlike
			// MakeNailPolishIconReady, which destroys them.
			GameObject[] Obj = GameObject.FindGameObjectsWithTag("Talk");
			foreach (GameObject thisObj in Obj) {
				thisObj.transform.GetChild(0).GetComponent<TextMesh>().text = Talk1;
				thisObj.transform.GetChild(1).GetComponent<TextMesh>().text = Talk2;
			}

			// Starts MakeBigger by name with the limb sprite as its one argument; MakeBigger also
			// sets StopTouchOnHand.
			StartCoroutine("MakeBigger", LeftHandCollider.transform.GetChild(0).gameObject);
			// Example: the first tap arms the cutter because LeftHandPolishModeOnly is false and
			// then sets it true, so the next tap on this limb calls MakeNailPolishIconReady
			// instead.
			if (!LeftHandPolishModeOnly) {
				HandIcon.SetActive(true);
				HandIcon.transform.localEulerAngles = new Vector3(0, 0, 45);
				
				NailCutter.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				NailCutter.GetComponent<BoxCollider2D>().enabled = true;
				NailCutter.GetComponent<ToolButton>().Draggable = true;
			} else {
				MakeNailPolishIconReady();
			}
			LeftHandPolishModeOnly = true;
			
			HandIconTap.SetActive(false);
			
			// Only the tapped limb stays active, and the body fades to 35% alpha;
			// PrepareForNextNailCut reactivates the others and restores full alpha.
			RightHandCollider.SetActive(false);
			LeftLegCollider.SetActive(false);
			RightLegCollider.SetActive(false);
			
			NormalKitty.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.35f);
			EyeAnim.SetActive(false);
		}
	}
	
	public void LeftHandMouseUp() {}
	public void LeftHandMouseDrag() {}
	
	public void LeftHandCollisionEnter(GameObject coll) {
		// NailCuttingAnim disables this limb's collider as its first step; LeftHandCollide makes
		// the sequence start only once.
		if (coll.CompareTag("NailCutter") && LeftHandCollide) {
			LeftHandCollide = false;
			StartCoroutine("NailCuttingAnim", LeftHandCollider);
		}
	}
	
	public void RightHandMouseDown() {
		if (!StopTouchOnHand) {
			CurrentHand = RightHandCollider;
			SoundManager.instance.PlayButtonSound();
			
			Talk1 = "Cut My";
			Talk2 = "Nails";
			
			GameObject[] Obj = GameObject.FindGameObjectsWithTag("Talk");
			foreach (GameObject thisObj in Obj) {
				thisObj.transform.GetChild(0).GetComponent<TextMesh>().text = Talk1;
				thisObj.transform.GetChild(1).GetComponent<TextMesh>().text = Talk2;
			}
			
			StartCoroutine("MakeBigger", RightHandCollider.transform.GetChild(0).gameObject);
			if (!RightHandPolishModeOnly) {
				HandIcon.SetActive(true);
				HandIcon.transform.localEulerAngles = new Vector3(0, 0, -25);
				
				NailCutter.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				NailCutter.GetComponent<BoxCollider2D>().enabled = true;
				NailCutter.GetComponent<ToolButton>().Draggable = true;
			} else {
				MakeNailPolishIconReady();
			}
			
			RightHandPolishModeOnly = true;
			HandIconTap.SetActive(false);
			
			LeftHandCollider.SetActive(false);
			LeftLegCollider.SetActive(false);
			RightLegCollider.SetActive(false);
			
			NormalKitty.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.35f);
			EyeAnim.SetActive(false);
		}
	}
	
	public void RightHandMouseUp() {}
	public void RightHandMouseDrag() {}
	
	public void RightHandCollisionEnter(GameObject coll) {
		if (coll.CompareTag("NailCutter") && RightHandCollide) {
			// Disables the collider here as well as in NailCuttingAnim, then starts the clipping
			// sequence once.
			RightHandCollider.GetComponent<BoxCollider2D>().enabled = false;
			RightHandCollide = false;
			StartCoroutine("NailCuttingAnim", RightHandCollider);
		}
	}
	
	public void LeftLegMouseDown() {
		if (!StopTouchOnHand) {
			CurrentHand = LeftLegCollider;
			SoundManager.instance.PlayButtonSound();
			
			Talk1 = "Cut My";
			Talk2 = "Nails";
			
			GameObject[] Obj = GameObject.FindGameObjectsWithTag("Talk");
			foreach (GameObject thisObj in Obj) {
				thisObj.transform.GetChild(0).GetComponent<TextMesh>().text = Talk1;
				thisObj.transform.GetChild(1).GetComponent<TextMesh>().text = Talk2;
			}
			
			StartCoroutine("MakeBigger", LeftLegCollider.transform.GetChild(0).gameObject);
			// Only the two hand handlers set HandIcon's rotation; the legs keep whatever rotation
			// it last had.
			if (!LeftLegPolishModeOnly) {
				HandIcon.SetActive(true);
				
				NailCutter.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				NailCutter.GetComponent<BoxCollider2D>().enabled = true;
				NailCutter.GetComponent<ToolButton>().Draggable = true;
			} else {
				MakeNailPolishIconReady();
			}
			
			LeftLegPolishModeOnly = true;
			HandIconTap.SetActive(false);
			
			RightHandCollider.SetActive(false);
			LeftHandCollider.SetActive(false);
			RightLegCollider.SetActive(false);
			
			NormalKitty.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.35f);
			EyeAnim.SetActive(false);
		}
	}
	
	public void LeftLegMouseUp() {}
	public void LeftLegMouseDrag() {}
	
	public void LeftLegCollisionEnter(GameObject coll) {
		if (coll.CompareTag("NailCutter") && LeftLegCollide) {
			LeftLegCollide = false;
			StartCoroutine("NailCuttingAnim", LeftLegCollider);
		}
	}
	
	public void RightLegMouseDown() {
		if (!StopTouchOnHand) {
			CurrentHand = RightLegCollider;
			SoundManager.instance.PlayButtonSound();
			
			// Unlike the other three limb handlers, this one leaves Talk1, Talk2 and any bubbles
			// on screen unchanged.
			StartCoroutine("MakeBigger", RightLegCollider.transform.GetChild(0).gameObject);
			if (!RightLegPolishModeOnly) {
				HandIcon.SetActive(true);
				
				NailCutter.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				NailCutter.GetComponent<BoxCollider2D>().enabled = true;
				NailCutter.GetComponent<ToolButton>().Draggable = true;
			} else {
				MakeNailPolishIconReady();
			}
			
			RightLegPolishModeOnly = true;
			HandIconTap.SetActive(false);
			
			RightHandCollider.SetActive(false);
			LeftLegCollider.SetActive(false);
			LeftHandCollider.SetActive(false);
			
			NormalKitty.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.35f);
			EyeAnim.SetActive(false);
		}
	}
	
	public void RightLegMouseUp() {}
	public void RightLegMouseDrag() {}
	
	public void RightLegCollisionEnter(GameObject coll) {
		if (coll.CompareTag("NailCutter") && RightLegCollide) {
			RightLegCollide = false;
			StartCoroutine("NailCuttingAnim", RightLegCollider);
		}
	}
	
	//NailCutter
	public void NailCutterMouseDown() {
		// Hides the drag hint as soon as the cutter is pressed; NailCuttingAnim hides it again
		// after cutting.
		HandIcon.SetActive(false);
	}
	
	public void NailCutterMouseUp() {}
	public void NailCutterMouseDrag() {}
	
	public void NailCutterCollisionEnter(GameObject coll) {}
	
	public void NailPolishIconMouseDown() {
		// Exit is reset to false each time the panel opens; NailPolishMouseDown and
		// CloseButtonMouseDown set it to true when the panel closes.
		NailPolishPanel.GetComponent<Animator>().SetBool("Exit", false);
		StartCoroutine(MakeNailPolishIconAvailable());
		NailPolishPanel.SetActive(true);
		// Bubbles stop while the panel is open; PrepareForNextNailCut restarts them.
		CancelInvoke("InitiateTalk");
		
		// The cutter is faded and made unclickable while a polish is being chosen.
		NailCutter.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.35f);
		NailCutter.GetComponent<BoxCollider2D>().enabled = false;

		SoundManager.instance.PlayButtonSound();
	}
	
	public void NailPolishIconMouseUp() {}
	public void NailPolishIconMouseDrag() {}
	
	public void NailPolishIconCollisionEnter(GameObject coll) {}
	
	public void NailPolishMouseDown() {
		NailPolishPanel.GetComponent<Animator>().SetBool("Exit", true);
		// With the icon's collider off the panel cannot be reopened; only MakeNailPolishIconReady
		// enables it again.
		NailPolishIcon.GetComponent<BoxCollider2D>().enabled = false;
		ColorNails();
		SoundManager.instance.PlayButtonSound();
	}
	
	public void NailPolishMouseUp() {}
	public void NailPolishMouseDrag() {}
	public void NailPolishCollisionEnter(GameObject coll) {}
	
	public void FacePowderBrushMouseDown() {
		// Hides the mirror's hint child and stops the bubbles once the brush is picked up.
		FacePowderMirror.transform.GetChild(0).gameObject.SetActive(false);
		CancelInvoke("InitiateTalk");
	}
	
	public void FacePowderBrushMouseUp() {
		if (PowderEffect.activeSelf) {
			PowderEffect.SetActive(false);
		}
	}
	
	public void FacePowderBrushMouseDrag() {}
	
	public void FacePowderBrushCollisionEnter(GameObject coll) {}
	
	public void FacePowderBrushCollisionStay(GameObject coll) {
		// Each stay call raises the touched glow's alpha by the smoothed frame time. At about
		// 0.0167 per call, going from 0 to 0.95 takes around 57 calls.
		if (coll == FaceGlow[0] || coll == FaceGlow[1]) {
			coll.GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, Time.smoothDeltaTime);
			if (!PowderEffect.activeSelf) {
				PowderEffect.SetActive(true);
			}
		}
		
		// Only FaceGlow[1] is tested, and the test runs on every stay call, whichever collider is
		// touched.
		if (FaceGlow[1].GetComponent<SpriteRenderer>().color.a >= 0.95f) {
			MakePerfumeOpen();
		}
	}
	
	public void PerfumeMouseDown() {
		// Pressing the perfume locks and fades the powder tools and starts a spray 0.5 seconds
		// later, repeating every second until release.
		FacePowderBrush.GetComponent<BoxCollider2D>().enabled = false;
		FacePowderBrush.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.35f);
		FacePowderMirror.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.35f);
		InvokeRepeating("SprayPerfume", 0.5f, 1);
	}
	
	public void PerfumeMouseUp() {
		// Release stops the sprays and the perfume sound, then shows the tassel and curtain top
		// that lead to the curtain transition.
		CancelInvoke("SprayPerfume");
		CurtainTassel.SetActive(true);
		CurtainTop.SetActive(true);
		StartCoroutine(MakeCurtainTasselAnimOff());
		SoundManager.instance.PerfumeSound.Stop();
	}
	
	public void PerfumeMouseDrag() {}
	
	public void PerfumeCollisionEnter(GameObject coll) {}
	
	public void PerfumeCollisionStay(GameObject coll) {}
	
	public void CurtainTasselMouseDown() {
		// The curtain closes, and after 4 seconds in LoadNextLevel plus 2.5 seconds in
		// MakeStylePanelOpen, about 6.5 seconds in all, the style panel appears within this same
		// scene.
		CurtainTassel.GetComponent<Animator>().SetBool("Down", true);
		CurtainClose.GetComponent<Animator>().enabled = true;
		CurtainClose.SetActive(true);
		CurtainOpen.SetActive(false);
		StartCoroutine(LoadNextLevel());
	}

	public void BackButtonMouseDown() {
		// With the style panel up, the current scene reloads from the start; otherwise the scene
		// one build index earlier loads.
		if (StylePanel.activeSelf) {
			Application.LoadLevel(Application.loadedLevel);
		} else {
			Application.LoadLevel(Application.loadedLevel - 1);
		}
		SoundManager.instance.PlayButtonSound();
	}
	
	public void FbLikeButtonMouseDown() {
		// Press scales the button by 0.75 and FbLikeButtonUp scales it by 1.4, so each full press
		// leaves it 5% larger (0.75 × 1.4 = 1.05).
		FbLikeButton.transform.localScale *= 0.75f;
		SoundManager.instance.PlayButtonSound();
	}
	
	public void FbLikeButtonMouseUp() {
		StartCoroutine(FbLikeButtonUp());
	}
	
	public void RestartButtonMouseDown() {
		// Same 0.75 then 1.4 scaling as the like button, a net growth of 5% per press.
		RestartButton.transform.localScale *= 0.75f;
		SoundManager.instance.PlayButtonSound();
	}
	
	public void RestartButtonMouseUp() {
		// Release opens RatePanel; RestartButtonUp only scales the button back and loads nothing.
		RatePanel.SetActive(true);
		StartCoroutine(RestartButtonUp());
	}
	
	public void CloseButtonMouseDown() {
		// Closing without a choice leaves the nails untinted but still runs the full return to
		// limb selection.
		NailPolishPanel.GetComponent<Animator>().SetBool("Exit", true);
		NailPolishIcon.GetComponent<BoxCollider2D>().enabled = false;
		StartCoroutine(PrepareForNextNailCut());
	} 
	
	public void DoneButtonMouseUp() {
		// Replaces the style panel with the last panel and spawns end effects from 0.2 seconds on,
		// every 1.5 seconds; nothing in this class cancels that repeat.
		LastPanel.SetActive(true);
		DoneButton.SetActive(false);
		StylePanel.SetActive(false);
		SoundManager.instance.PlayLastSound();
		InvokeRepeating("GameEndAnimation", 0.2f, 1.5f);
	}
	
	public void ShareButtonMouseUp() {
		StartCoroutine(ShareScreenshot());
	}
	
	public void SnapButtonMouseUp() {
		StartCoroutine(TakeSnap());
	}
	
	/// <summary>
	/// Eases the sprite's x and y scale towards 0.75 by a per-frame factor of twice the smoothed
	/// delta and stops within 0.1 in 2D distance. From 0.5 the gap is about 0.354, and each frame
	/// at 60 fps closes about 3.3% of it. Assigning a Vector2 to localScale sets z to 0.
	/// </summary>
	IEnumerator MakeBigger(GameObject Obj) {
		SoundManager.instance.CanPlayMeow = false;
		SoundManager.instance.OpenMouth.SetActive(false);
		StopTouchOnHand = true;
		while (Vector2.Distance(Obj.transform.localScale, (Vector2.one * 0.75f)) >= 0.1f) {
			Obj.transform.localScale = Vector2.Lerp(Obj.transform.localScale, (Vector2.one * 0.75f), Time.smoothDeltaTime * 2);
			yield return 0;
		}
	}
	
	IEnumerator NailCuttingAnim(GameObject Obj) {
		// Turns off the limb's collider and marks the cutter not draggable before the scripted
		// moves start.
		Obj.GetComponent<BoxCollider2D>().enabled = false;
		NailCutter.GetComponent<ToolButton>().Draggable = false;
		CancelInvoke("InitiateTalk");
		CurrentHand = Obj;
		
		// Each branch sets the cutter's rotation, then for each nail 0 to 2 moves the cutter to
		// that nail's position, waits 0.25 seconds, plays the click, scales the nail by 0.75 and
		// waits 0.75 seconds, about 3 seconds per limb.
		if (Obj == LeftHandCollider) {
			NailCutter.transform.localEulerAngles = CutterLeftHandRot;
			NailCutter.transform.localPosition = CutterLeftHandPos[0];
			
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayNailCutterSound();
			Obj.transform.GetChild(0).transform.GetChild(0).transform.localScale *= 0.75f;
			yield return new WaitForSeconds(0.75f);
			
			NailCutter.transform.localPosition = CutterLeftHandPos[1];
			
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayNailCutterSound();
			Obj.transform.GetChild(0).transform.GetChild(1).transform.localScale *= 0.75f;
			yield return new WaitForSeconds(0.75f);
			
			NailCutter.transform.localPosition = CutterLeftHandPos[2];
			
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayNailCutterSound();
			Obj.transform.GetChild(0).transform.GetChild(2).transform.localScale *= 0.75f;
			yield return new WaitForSeconds(0.75f);
		} else if (Obj == RightHandCollider) {
			// The right hand waits an extra 0.2 seconds and has Update pin the cutter for the
			// first nail only.
			yield return new WaitForSeconds(0.2f);
			NailCutter.transform.localEulerAngles = CutterRightHandRot;
			ManipulateRightHand1stNail = true;
			
			NailCutter.transform.localPosition = CutterRightHandPos[0];
			
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayNailCutterSound();
			Obj.transform.GetChild(0).transform.GetChild(0).transform.localScale *= 0.75f;
			yield return new WaitForSeconds(0.75f);
			
			ManipulateRightHand1stNail = false;
			
			NailCutter.transform.localPosition = CutterRightHandPos[1];
			
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayNailCutterSound();
			Obj.transform.GetChild(0).transform.GetChild(1).transform.localScale *= 0.75f;
			yield return new WaitForSeconds(0.75f);
			
			NailCutter.transform.localPosition = CutterRightHandPos[2];
			
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayNailCutterSound();
			Obj.transform.GetChild(0).transform.GetChild(2).transform.localScale *= 0.75f;
			yield return new WaitForSeconds(0.75f);
		}
		
		else if (Obj == LeftLegCollider) {
			NailCutter.transform.localEulerAngles = CutterLeftLegRot;
			NailCutter.transform.localPosition = CutterLeftLegPos[0];
			
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayNailCutterSound();
			Obj.transform.GetChild(0).transform.GetChild(0).transform.localScale *= 0.75f;
			yield return new WaitForSeconds(0.75f);
			
			NailCutter.transform.localPosition = CutterLeftLegPos[1];
			
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayNailCutterSound();
			Obj.transform.GetChild(0).transform.GetChild(1).transform.localScale *= 0.75f;
			yield return new WaitForSeconds(0.75f);
			
			NailCutter.transform.localPosition = CutterLeftLegPos[2];
			
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayNailCutterSound();
			Obj.transform.GetChild(0).transform.GetChild(2).transform.localScale *= 0.75f;
			yield return new WaitForSeconds(0.75f);
		}
		
		if (Obj == RightLegCollider) {
			NailCutter.transform.localEulerAngles = CutterRightLegRot;
			NailCutter.transform.localPosition = CutterRightLegPos[0];
			
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayNailCutterSound();
			Obj.transform.GetChild(0).transform.GetChild(0).transform.localScale *= 0.75f;
			yield return new WaitForSeconds(0.75f);
			
			NailCutter.transform.localPosition = CutterRightLegPos[1];
			
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayNailCutterSound();
			Obj.transform.GetChild(0).transform.GetChild(1).transform.localScale *= 0.75f;
			yield return new WaitForSeconds(0.75f);
			
			NailCutter.transform.localPosition = CutterRightLegPos[2];
			
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayNailCutterSound();
			Obj.transform.GetChild(0).transform.GetChild(2).transform.localScale *= 0.75f;
			yield return new WaitForSeconds(0.75f);
		}

		// After any limb's sequence the cutter eases home: position and Euler angles each lerp by
		// five times the smoothed delta until the position is within 0.1.
		HandIcon.SetActive(false);
		
		while (Vector3.Distance(NailCutter.transform.localPosition, CutterInitialPos) >= 0.1f) {
			NailCutter.transform.localPosition = Vector3.Lerp(NailCutter.transform.localPosition, CutterInitialPos, Time.smoothDeltaTime * 5);
			NailCutter.transform.localEulerAngles = Vector3.Lerp(NailCutter.transform.localEulerAngles, Vector3.zero, Time.smoothDeltaTime * 5);
			yield return 0;
		}

		// Polish mode opens at once, and the cutter is left at 45% alpha with no collider until a
		// later first tap on another limb re-arms it.
		MakeNailPolishIconReady();
		
		NailCutter.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.45f);
		NailCutter.GetComponent<BoxCollider2D>().enabled = false;
	}

	IEnumerator MakeNailPolishIconAvailable() {
		yield return new WaitForSeconds(4);
	}

	/// <summary>
	/// Shared tail of ColorNails and CloseButtonMouseDown. After 0.55 seconds, stars appear on the
	/// three nails 0.25 seconds apart, the limb sprite eases back to InitialHandScale, and then
	/// every limb is restored and the next hint is chosen.
	/// </summary>
	IEnumerator PrepareForNextNailCut() {
		yield return new WaitForSeconds(0.55f);

		// Each star sits at its nail, shifted by (0.03, -0.1, -0.2).
		GameObject StarObj = Instantiate(Star, 
		                                 CurrentHand.transform.GetChild(0).transform.GetChild(0).transform.position, 
		                                 Quaternion.identity) as GameObject;
		StarObj.transform.position += new Vector3(0.03f, -0.1f, -0.2f);

		yield return new WaitForSeconds(0.25f);
		
		GameObject StarObj1 = Instantiate(Star, 
		                                 CurrentHand.transform.GetChild(0).transform.GetChild(1).transform.position, 
		                                 Quaternion.identity) as GameObject;
		StarObj1.transform.position += new Vector3(0.03f, -0.1f, -0.2f);
		
		yield return new WaitForSeconds(0.25f);
		GameObject StarObj2 = Instantiate(Star, 
		                                 CurrentHand.transform.GetChild(0).transform.GetChild(2).transform.position, 
		                                 Quaternion.identity) as GameObject;
		StarObj2.transform.position += new Vector3(0.03f, -0.1f, -0.2f);
		yield return new WaitForSeconds(0.25f);

		GameObject TargetHand = CurrentHand.transform.GetChild(0).gameObject;
		// Stops within 0.01 of the rest scale, a tighter bound than the 0.1 in MakeBigger, with a
		// factor of five times the smoothed delta.
		while (Vector3.Distance(TargetHand.transform.localScale, InitialHandScale) >= 0.01f) {
			TargetHand.transform.localScale = Vector3.Lerp(TargetHand.transform.localScale, InitialHandScale, Time.smoothDeltaTime * 5);
			yield return 0;
		}

		StopTouchOnHand = false;
		
		HandIconTap.SetActive(true);
		SoundManager.instance.CanPlayMeow = true;
		LeftHandCollider.SetActive(true);
		RightHandCollider.SetActive(true);
		LeftLegCollider.SetActive(true);
		RightLegCollider.SetActive(true);
		NormalKitty.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		EyeAnim.SetActive(true);

		NailPolishIcon.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.35f);
		
		Talk1 = "Tap my";
		Talk2 = "Nails";
		
		// TargetHand's parent is CurrentHand, so this re-enables the collider that NailCuttingAnim
		// turned off.
		TargetHand.transform.parent.gameObject.GetComponent<BoxCollider2D>().enabled = true;

		// The hint goes to the first limb, in the order left hand, right hand, left leg, right
		// leg, whose flag is still false. For example, with the left hand and right leg done it
		// goes to HandTapPos[1]. When all four are true, face powder starts instead.
		if (!LeftHandPolishModeOnly) {
			HandIconTap.transform.localPosition = HandTapPos[0];		
		} else if (!RightHandPolishModeOnly) {
			HandIconTap.transform.localPosition = HandTapPos[1];
		} else if (!LeftLegPolishModeOnly) {
			HandIconTap.transform.localPosition = HandTapPos[2];
		} else if (!RightLegPolishModeOnly) {
			HandIconTap.transform.localPosition = HandTapPos[3];
		} else {
			MakeFacePowderOn();
		}
		
		// Cancelling first keeps the repeat from stacking on one that is already running.
		CancelInvoke("InitiateTalk");
		InvokeRepeating("InitiateTalk", 0.2f, 5.5f);
	}

	IEnumerator DeleteSpray(GameObject Spray) {
		yield return new WaitForSeconds(2.5f);
		Destroy(Spray.gameObject);
	}
	
	IEnumerator MakeCurtainTasselAnimOff() {
		yield return new WaitForSeconds(3.5f);
	}
	
	/// <summary>
	/// Waits 4 seconds for the closing curtain, then switches back to the open curtain and starts
	/// the style-panel reveal.
	/// </summary>
	IEnumerator LoadNextLevel() {
		yield return new WaitForSeconds(4);

		CurtainOpen.SetActive(true);
		CurtainTassel.SetActive(false);
		CurtainClose.SetActive(false);

		StartCoroutine(MakeStylePanelOpen());
	}
	
	IEnumerator MakeStylePanelOpen() {
		// The grooming tools are deactivated before the 2.5 second wait, so they are gone when the
		// style panel and StyleManager appear.
		NailCutter.SetActive(false);
		Perfume.SetActive(false);
		NailPolishIcon.SetActive(false);
		FacePowderBrush.SetActive(false);
		FacePowderMirror.SetActive(false);
		yield return new WaitForSeconds(2.5f);
		CurtainTop.SetActive(false);
		StylePanel.SetActive(true);
		StyleManager.SetActive(true);
	}
	
	IEnumerator FbLikeButtonUp() {
		FbLikeButton.transform.localScale *= 1.4f;
		yield return new WaitForSeconds(0.5f);
		Application.OpenURL("https://www.facebook.com");
	}
	
	IEnumerator RestartButtonUp() {
		RestartButton.transform.localScale *= 1.4f;
		yield return new WaitForSeconds(0.5f);
	}
	
	IEnumerator TakeSnap(){
		// The flash shows for 0.125 seconds and is hidden before WaitForEndOfFrame, so it stays
		// out of the capture; ReadPixels follows that wait so it reads the finished frame.
		yield return new WaitForSeconds(0.1f);
		SnapTransparentBG.SetActive(true);
		SoundManager.instance.PlayClickSound();
		yield return new WaitForSeconds(0.125f);
		SnapTransparentBG.SetActive(false);
		yield return new WaitForEndOfFrame();
		// Captures the whole screen as RGB24 with mipmaps and encodes it as PNG.
		var screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0.0f, 0.0f, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();
		byte[] dataToSave = screenTexture.EncodeToPNG();
		// Named by local time to the second under persistentDataPath; two snaps within the same
		// second get the same name, and the later one overwrites the earlier.
		destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		
		Debug.Log(destination);
		File.WriteAllBytes(destination, dataToSave);
	}		
	
	bool isProcessing = false;
	
	/// <summary>
	/// Path of the latest PNG, written by both TakeSnap and ShareScreenshot.
	/// </summary>
	private string destination;
	
	/// Creates a picture from the screen and shares it.
	public IEnumerator ShareScreenshot() {
		
		// Same capture as TakeSnap but with a 0.2 second flash; the saved PNG is then shared.
		isProcessing = true;
		yield return new WaitForSeconds(0.1f);
		SnapTransparentBG.SetActive(true);
		SoundManager.instance.PlayClickSound();
		yield return new WaitForSeconds(0.2f);
		SnapTransparentBG.SetActive(false);
		yield return new WaitForEndOfFrame();
		var screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0.0f, 0.0f, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();
		byte[] dataToSave = screenTexture.EncodeToPNG();
		destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		
		Debug.Log(destination);
		File.WriteAllBytes(destination, dataToSave);
		
		if(!Application.isEditor) {
			//create the android intent and start it
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			
			AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject>("setType","image/jpeg");
			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity",intentObject);
		}
		
		isProcessing = false;
	}
	
	private void GameEndAnimation() {
		// Random.Range with int arguments excludes the upper bound, so x and y are each -1 or 0,
		// giving one of four spots at z 4.5.
		Instantiate(GameEndAnim, 
		            new Vector3(Random.Range(-1, 1), Random.Range(-1, 1), 4.5f), 
		            Quaternion.identity);
	}
}
