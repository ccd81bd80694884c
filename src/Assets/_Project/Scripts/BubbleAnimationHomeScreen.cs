/*
 * Fills the home screen with drifting bubbles. Starting 0.05 seconds after Start, it spawns one
 * random bubble every 0.2 seconds inside x ±1.5 and y ±2.5 at z 4.5. Each bubble is given the
 * "Bubble" tag and the mover so it floats and expires.
 */
using UnityEngine;

public class BubbleAnimationHomeScreen : MonoBehaviour {
	public GameObject[] Bubbles;
	void Start () {
		InvokeRepeating("CreateRandomBubbles",0.05f,0.2f);
	}
	void CreateRandomBubbles () {
		GameObject BubbleRoaming = Instantiate (Bubbles[Random.Range (0,Bubbles.Length)], new Vector3 (Random.Range(-1.5f,1.5f), Random.Range(-2.5f,2.5f), 4.5f), Quaternion.identity) as GameObject;
		BubbleRoaming.tag = "Bubble";
		BubbleRoaming.AddComponent<BubbleWaterTalkMoving>();
	
	}
}
