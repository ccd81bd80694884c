/*
 * Pops a tapped bubble: plays the blast sound, hides the sprite, spawns a star at its position,
 * and destroys the object 0.2 seconds later.
 */
using UnityEngine;
using System.Collections;

public class BubbleTap : MonoBehaviour {
	public GameObject Star;
	void OnMouseDown () {
		SoundManager.instance.PlayBubbleBlastSound ();
		GetComponent<SpriteRenderer>().sprite = null;
		Instantiate (Star, transform.position, Quaternion.identity);
		StartCoroutine(WaitForDestroy());
	}
	IEnumerator WaitForDestroy () {
		yield return new WaitForSeconds (0.2f);
		Destroy (gameObject);
		
	}
}
