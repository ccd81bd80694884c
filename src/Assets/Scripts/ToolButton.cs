/*
 * Makes a sprite a generic button whose mouse and collision events become BroadcastMessage calls.
 * Each message name is the buttonType name plus a suffix, such as "SoapMouseDown", and receivers
 * are optional. Draggable buttons follow the pointer and glide back to where they started when
 * released.
 */
using UnityEngine;
using System.Collections;

public class ToolButton : MonoBehaviour {

	/// <summary>
	/// Member names form the message names, so renaming a member changes the method a receiver must
	/// declare.
	/// </summary>
	public enum ButtonType
	{
		None,
		Soap,
		Shower,
		Towel,
		Dryer,
		LeftHand,
		RightHand,
		LeftLeg,
		RightLeg,
		NailCutter,
		NailPolishIcon,
		NailPolish,
		FacePowderBrush,
		Perfume,
		CurtainTassel,
		PlayButton,
		FbLikeButton,
		HatButton,
		GogglesButton,
		PendantButton,
		BackButton,
		RestartButton,
		RateButton,
		CloseButton,
		MuteButton,
		DoneButton,
		ShareButton,
		SnapButton,
		
	}
	
	public ButtonType buttonType;
	public GameObject OnClick;
	
	public bool Draggable;
	public Vector2 DragPosOffset;
	public GameObject OnCollision;
	
	Vector3 InitialPos;
	float MousePositionOffsetZ;
	
	void Start () {
			if(Draggable)
			{
			// The collider lets OnMouse events and collisions fire, and the Rigidbody2D gets zero
			// gravity and a fixed angle so the button neither falls nor spins.
			if (!rigidbody2D){
			gameObject.AddComponent<Rigidbody2D>();
				rigidbody2D.gravityScale = 0;
				rigidbody2D.fixedAngle = true;
			}
				if (!GetComponent<BoxCollider2D>() && !GetComponent<PolygonCollider2D>() && !GetComponent<CircleCollider2D>()){
					gameObject.AddComponent<BoxCollider2D>();
				}
				
			}
		
		
		// Collision messages go to OnClick when no separate target is set.
		if(OnCollision==null)
		{
			OnCollision = OnClick;
		}
		InitialPos = transform.localPosition;
		// This is the depth from the camera, used so ScreenToWorldPoint maps the pointer onto the
		// button's plane.
		MousePositionOffsetZ = transform.position.z - Camera.main.transform.position.z;
	}
	void OnMouseDown()
	{
		
		if(buttonType==ButtonType.NailPolish)
		{
			// The pressed polish registers itself before the broadcast, so receivers can tell
			// which polish was chosen.
			KittyHandNFootManager.instance.NailPolishType = gameObject;
		}
		OnClick.BroadcastMessage(buttonType.ToString()+"MouseDown", SendMessageOptions.DontRequireReceiver);
	}
	
	void OnMouseUp()
	{
		if(Draggable)
		{
		StartCoroutine(ButtonBackOnPosition());
		}
		
		OnClick.BroadcastMessage(buttonType.ToString()+"MouseUp", SendMessageOptions.DontRequireReceiver);
	}
	
	
	void OnMouseDrag()
	{
		if(Draggable)
		{
		
			Vector3 mousePos = Input.mousePosition;
			mousePos.z = MousePositionOffsetZ;
			Vector3 pos = Camera.main.ScreenToWorldPoint(mousePos);
		// Each drag event moves the button 80% of the way to the pointer, then adds the offset;
		// assigning a Vector2 sets z to 0. For example, from x=0 toward a pointer at 10 with
		// offset 1, x becomes 9.
		transform.localPosition = new Vector2(Mathf.Lerp(transform.localPosition.x,pos.x,0.8f)+DragPosOffset.x,Mathf.Lerp(transform.localPosition.y,pos.y,0.8f)+DragPosOffset.y);
		
		}
		OnClick.BroadcastMessage(buttonType.ToString()+"MouseDrag", SendMessageOptions.DontRequireReceiver);
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		// The object that was hit is passed as the message argument.
		OnCollision.BroadcastMessage(buttonType.ToString()+"CollisionEnter",coll.gameObject, SendMessageOptions.DontRequireReceiver);
	}
		void OnCollisionStay2D(Collision2D coll)
	{
		OnCollision.BroadcastMessage(buttonType.ToString()+"CollisionStay",coll.gameObject, SendMessageOptions.DontRequireReceiver);
	}
	
	IEnumerator ButtonBackOnPosition()
	{
		
		// Each frame the button closes a fraction of the gap equal to smoothDeltaTime*5, stopping
		// once within 0.01.
		while(Vector3.Distance(transform.localPosition,InitialPos)>=0.01f)
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition,InitialPos,Time.smoothDeltaTime*5);
			yield return 0;
		}
	}
	
}
