/*
 * Runs the bath mini-game as a fixed chain of four tools: soap, shower, towel, dryer. Each tool
 * has mouse down, up and drag handlers that select it as MaskCamera's current cleaning tool and
 * start or stop its sound and effects. Soaping away every bubble on the kitty unlocks the shower
 * through GameManager. After that, a single CountTimer is counted down once per drag call and
 * unlocks the towel, then the dryer, then the curtain. Spawn coroutines share boolean flags so
 * that each tool emits at most one particle per wait period.
 */
using UnityEngine;
using System.Collections;

public class BathManager : MonoBehaviour {
	public GameObject Soap;
	public GameObject Shower;
	public GameObject Towel;
	public GameObject Dryer;
	public GameObject[] Bubble;
	public GameObject BubbleOnKitty;
	public GameObject[] WaterDrop;
	public GameObject BigWaterDrop;
	public GameObject ShowerEffects;
	public GameObject Smoke;
	public GameObject Star;
	/// <summary>
	/// Scaled by 60 in Start and reset when the towel and the dryer are first used. It is
	/// decremented once per drag call.
	/// </summary>
	public float CountTimer;
	public GameObject Curtain;
	public GameObject LocketStar;
	public GameObject CurtainTassel;
	/// <summary>
	/// Each flag is false while its spawn coroutine is waiting, so repeated drag calls cannot stack
	/// coroutines.
	/// </summary>
	bool BubbleInitiateFlag = true;
	bool WaterDropInitiateFlag = true;
	bool StarInitiateFlag = true;
	/// <summary>
	/// Make sure each first-use setup step runs only on the first press of its tool.
	/// </summary>
	bool OnShowerFirstTime = true;
	bool OnTowelFirstTime = true;
	bool OnDryerFirstTime = true;

	void Start () {
		// Converts the inspector value into drag calls, so 5 becomes 300 shower drag calls before
		// the towel is enabled.
		CountTimer *= 60;
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Locks and dims the soap. It then destroys "Bubble"-tagged objects that lack
	/// BubbleWaterTalkMoving, so drifting bubbles from InitiateBubbles survive until their own
	/// timed destroy.
	/// </summary>
	void FirstTimeOnShower () {
		GameManager.instance.ShowerFirstTime ();
		Soap.GetComponent<BoxCollider2D>().enabled = false;
		Soap.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.45f);
		GameObject[] TempBubbles = GameObject.FindGameObjectsWithTag ("Bubble");
		foreach (GameObject TempBubble in TempBubbles) {
			if (!TempBubble.GetComponent <BubbleWaterTalkMoving>()) {
				Destroy (TempBubble.gameObject);
			}
		}
	}
	/// <summary>
	/// Locks and dims the shower so that only the newly enabled towel stays usable.
	/// </summary>
	void FirstTimeOnTowel () {
		GameManager.instance.TowelFirstTime ();
		Shower.GetComponent<BoxCollider2D>().enabled = false;
		Shower.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.45f);
	}
	/// <summary>
	/// Locks and dims the towel once the dryer takes over.
	/// </summary>
	void FirstTimeOnDryer () {
		GameManager.instance.DryerFirstTime ();
		Towel.GetComponent<BoxCollider2D>().enabled = false;
		Towel.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.45f);
	}
	public void SoapMouseDown () {
		MaskCamera.instance.CurrentCleaningTools = Soap;
		SoundManager.instance.PlaySoapBubbleSound ();
	}
	public void SoapMouseUp () {
		MaskCamera.instance.CurrentCleaningTools = null;
		SoundManager.instance.SoapBubbleSound.Stop ();
	}
	public void SoapMouseDrag () {
		
		if (BubbleInitiateFlag ) {
			StartCoroutine(InitiateBubbles ());
			
		}
		
	}
	/// <summary>
	/// Replaces each kitty bubble the soap touches with a random loose bubble. The shower is
	/// enabled once BubbleOnKitty is down to one child, and this check runs on every collision.
	/// </summary>
	public void SoapCollisionEnter (GameObject Coll) {
		if (Coll.CompareTag ("BubblesOnKitty")) {
			
			Instantiate (Bubble [Random.Range(0,Bubble.Length)], Coll.transform.position, Quaternion.identity);
			Destroy (Coll.gameObject);
		}
		
		if (BubbleOnKitty.transform.childCount == 1) {
			GameManager.instance.MakeShowerOn();
		}
	}
	public void ShowerMouseDown () {
		if (OnShowerFirstTime) { FirstTimeOnShower ();
			OnShowerFirstTime = false;
			// From here on the shower's Rigidbody2D responds to physics.
			Shower.rigidbody2D.isKinematic = false;
		} 
		SoundManager.instance.PlayShowerSound ();
		ShowerEffects.SetActive (true);
		MaskCamera.instance.CurrentCleaningTools = Shower;
		
	}
	public void ShowerMouseUp () {
		ShowerEffects.SetActive (false);
		MaskCamera.instance.CurrentCleaningTools = null;
		SoundManager.instance.ShowerSound.Stop ();
	}
	public void ShowerMouseDrag () {
		// Keeps the shower's local position inside x -0.5..1.5 and y -1.2..2.5 while it is
		// dragged.
		Shower.transform.localPosition = new Vector3 (Mathf.Clamp (Shower.transform.localPosition.x, -0.5f, 1.5f), Mathf.Clamp (Shower.transform.localPosition.y, -1.2f	,2.5f), Shower.transform.localPosition.z);
	

		if (WaterDropInitiateFlag) {
			StartCoroutine(InitiateWaterDrops());

		}
		// Adds 0.05 alpha per drag call, so a fully transparent drop becomes opaque after 20
		// calls.
		BigWaterDrop.GetComponent<SpriteRenderer>().color += new Color (0, 0, 0, 0.05f);


		CountTimer--;
		if (CountTimer <= 0) {GameManager.instance.MakeTowelOn();}

	}
	public void TowelMouseDown () {
		if (OnTowelFirstTime) { FirstTimeOnTowel ();
			OnTowelFirstTime = false;
			// Frame-rate based count: at a deltaTime of 0.02 this gives 8 × 50 = 400 drag calls.
			CountTimer = 8 * (1f / Time.deltaTime);
			Shower.rigidbody2D.isKinematic = false;
		} MaskCamera.instance.CurrentCleaningTools = Towel;
		SoundManager.instance.PlayTowelSound ();
	}
	public void TowelMouseUp () {
		MaskCamera.instance.CurrentCleaningTools = null;
		SoundManager.instance.TowelSound.Stop ();
	}
	public void TowelMouseDrag () {
		if (StarInitiateFlag) { StartCoroutine(InitiateStar());
		}
		CountTimer--;
		if (CountTimer <= 0) {GameManager.instance.MakeDryerOn();}
	}
	public void DryerMouseDown () {
		if (OnDryerFirstTime) { FirstTimeOnDryer ();
			OnDryerFirstTime = false;
			// Same scheme as the towel: at 50 fps this gives 6 × 50 = 300 drag calls before the
			// curtain appears.
			CountTimer = 6 * (1f / Time.deltaTime);
			Shower.rigidbody2D.isKinematic = false; 
		GameManager.instance.MaskKittyWater.SetActive(false);
		LocketStar.SetActive (true);
		} 
		SoundManager.instance.PlayDryerSound ();
		Smoke.SetActive (true);
		
	}
	public void DryerMouseUp () {
		Smoke.SetActive (false);
		SoundManager.instance.DryerSound.Stop ();
	}
	public void DryerMouseDrag () {
		CountTimer--;
		if (CountTimer <= 0) {GameManager.instance.MakeNextSceneOn();}
	}
	/// <summary>
	/// Lowers the tassel, plays the curtain animation and loads the spa scene after 2.5 seconds.
	/// </summary>
	public void CurtainTasselMouseDown () {
		CurtainTassel.GetComponent<Animator>().SetBool("Down",true);
		Curtain.GetComponent<Animator>().enabled = true;
		Curtain.SetActive (true);
		StartCoroutine(LoadNextLevel ());
	}
	public void BackButtonMouseDown () {
		// Loads the scene one build index below the current scene.
		Application.LoadLevel (Application.loadedLevel-1);
		SoundManager.instance.PlayButtonSound ();
	}
	/// <summary>
	/// Spawns one bubble within 0.87 units horizontally of the soap after 0.2 seconds. It is tagged
	/// before the mover is added so the mover's Start sees the "Bubble" tag.
	/// </summary>
	IEnumerator InitiateBubbles () {
		BubbleInitiateFlag = false;
		yield return new WaitForSeconds (0.2f);
		GameObject BubbleRoaming = Instantiate (Bubble[Random.Range(0,Bubble.Length)], new Vector3 (Soap.transform.position.x + Random.Range(-0.87f,0.87f) , Soap.transform.position.y , Soap.transform.position.z), Quaternion.identity) as GameObject;
		BubbleRoaming.tag = "Bubble";
		BubbleRoaming.AddComponent<BubbleWaterTalkMoving> ();
		BubbleInitiateFlag = true;
	}
	IEnumerator InitiateWaterDrops () {
		WaterDropInitiateFlag = false;
		yield return new WaitForSeconds (0.2f);
		// The integer overload Random.Range(-1,1) yields only -1 or 0. The x offset keeps drops to
		// the left of the shower.
		GameObject WaterDropObj = Instantiate (WaterDrop [Random.Range (0,WaterDrop.Length)], new Vector3 (Shower.transform.position.x + Random.Range (-0.87f, -0.1f), Shower.transform.position.y + Random.Range (-1,1), Shower.transform.position.z), Quaternion.identity) as GameObject;
		WaterDropObj.tag = "WaterDrop";
		WaterDropObj.transform.localScale *= Random.Range(0.25f,1f);
		WaterDropObj.AddComponent<BubbleWaterTalkMoving>();
		WaterDropInitiateFlag = true;
	}
	IEnumerator InitiateStar () {
		StarInitiateFlag = false;
		yield return new WaitForSeconds (0.5f);
		// Offsets are taken around the Star prefab's own position, with z fixed at 4.
		Instantiate (Star, new Vector3 (Star.transform.position.x + Random.Range (-0.8f, 0.8f), Star.transform.position.y + Random.Range (-0.8f, 0.8f), 4), Quaternion.identity);
		StarInitiateFlag = true;
	}
	IEnumerator LoadNextLevel () {
		yield return new WaitForSeconds (2.5f);
		Application.LoadLevel ("Kitty Spa");
	}
}
