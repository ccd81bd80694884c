/*
 * Forwards a press on this object, itself, to ClickedOnStar receivers.
 */
using UnityEngine;

public class TouchOnStar : MonoBehaviour {
	
	public GameObject OnClick;
	void OnMouseDown()
	{
		OnClick.BroadcastMessage("ClickedOnStar",gameObject);
	}
	
}
