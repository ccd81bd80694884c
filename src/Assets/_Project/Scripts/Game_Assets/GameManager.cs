/*
 * Holds scene-wide bath state as a singleton that BathManager calls. After the intro animation,
 * only the soap is enabled and the other tools are dimmed to 0.45 alpha. MakeXOn methods restore a
 * tool to full colour and enable its collider. The FirstTime methods swap which kitty layers and
 * masks are active and reset MaskCamera's first frame and X offset.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	public GameObject BathCleaningToolsParent;
	public float BathCleaningAnimTimer;
	public GameObject Soap;
	public GameObject Shower;
	public GameObject Towel;
	public GameObject Dryer;
	public GameObject KittyClean;
	public GameObject KittyMud;
	public GameObject KittyBubble;
	public GameObject KittyWater;
	public GameObject MaskKittyWater;
	public GameObject MaskKittyClean;
	public GameObject MaskKittyMud;
	public GameObject MaskKittyBubble;
	public GameObject CurtainTassel;
	public GameObject CurtainTop;
	[HideInInspector]
	public static GameManager instance;

	void Start () {
		// The instance is assigned in Start, so it stays null until this component has started.
		instance = this;
		StartCoroutine (InitialBathAnimAndSoapAvailable());

	
	}
	
	void Update () {
	
	}
	public void MakeShowerOn () {
		Shower.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		Shower.GetComponent<BoxCollider2D>().enabled = true;
	}
	public void ShowerFirstTime() {
		KittyClean.SetActive (true);
		MaskKittyBubble.SetActive (true);
		KittyBubble.SetActive (false);
		MaskKittyClean.SetActive (false);
		MaskKittyMud.SetActive (false);
		MaskCamera.instance.firstFrame = true;
		MaskCamera.instance.OffsetX = 2f;
	}
	
	public void MakeTowelOn () {
		Towel.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		Towel.GetComponent<BoxCollider2D>().enabled = true;
	}
	
	public void TowelFirstTime() {
		KittyWater.SetActive (false);
		MaskKittyBubble.SetActive (false);
		MaskKittyWater.SetActive (true);
		MaskCamera.instance.firstFrame = true;
		MaskCamera.instance.OffsetX = 0f;
	}
	
	public void MakeDryerOn () {
		Dryer.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		Dryer.GetComponent<BoxCollider2D>().enabled = true;
	}
	
	public void DryerFirstTime() {
	}
	public void MakeNextSceneOn () {
		CurtainTassel.SetActive (true);
		CurtainTop.SetActive (true);
		StartCoroutine (MakeCurtainTasselAnimOff());
	}
	
	/// <summary>
	/// Stops the intro animator after BathCleaningAnimTimer seconds and sets the initial tool
	/// states.
	/// </summary>
	IEnumerator InitialBathAnimAndSoapAvailable () {
		yield return new WaitForSeconds (BathCleaningAnimTimer);
		BathCleaningToolsParent.GetComponent<Animator>().enabled = false;
		Soap.GetComponent<BoxCollider2D>().enabled = true;
		Shower.GetComponent<BoxCollider2D>().enabled = false;	
		Towel.GetComponent<BoxCollider2D>().enabled = false;
		Dryer.GetComponent<BoxCollider2D>().enabled = false;	
		Soap.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		Shower.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.45f);
		Towel.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.45f);
		Dryer.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.45f);
	}
	IEnumerator MakeCurtainTasselAnimOff () {
		yield return new WaitForSeconds (3.5f);
	}
}
