/*
 * Declares an InitialScale field; Start and Update have empty bodies.
 */
using UnityEngine;

public class HandLegAnim : MonoBehaviour {
	Vector2 InitialScale;
	void Start () {
	}
	
	void Update () {
	}
}
