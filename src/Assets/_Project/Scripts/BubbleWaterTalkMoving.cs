/*
 * Gives a spawned object a Rigidbody2D. It then picks a gravity scale and a lifetime from the
 * object's tag, so the tag must already be set when Start runs.
 */
using UnityEngine;

public class BubbleWaterTalkMoving : MonoBehaviour {

	void Start () {
		gameObject.AddComponent<Rigidbody2D>();
		if (gameObject.CompareTag ("Bubble")) {
			// Random.Range(1,10) returns 1 to 9, so about one bubble in nine gets zero gravity.
			// The rest drift slowly up or down with equal odds.
			rigidbody2D.gravityScale = Random.Range(1,10) == 7? 0: Random.Range (0.005f, 0.025f) * (Random.Range (0,2) == 0?-1:1);
			Destroy (gameObject, 7.5f);
		} else if  (gameObject.CompareTag ("WaterDrop")) {
			rigidbody2D.gravityScale = Random.Range(0.00125f, 0.0225f);
			Destroy (gameObject, 15.5f);
		} else if (gameObject.CompareTag ("Talk")) {
			// Both ends of this range are negative, so talk objects rise.
			rigidbody2D.gravityScale = Random.Range (-0.00525f, -0.0225f);
			Destroy (gameObject, 9.5f);
		}
	}

}
