using UnityEngine;
using System.Collections;

public class DestroyOrDeactivateAtFixedTime : MonoBehaviour {

	///<summary>
	/// After a given fixed time Deactive or Destroy target.
	///</summary>
	
	///<doc path="Doc"> 
	///		<menu> Utilities</menu>
	///		<Title>Destroy At Fixed Time </Title>
	///		<sectionHeading>  
	///		<table>
	///			<tr>
	///  			<td> 	Howmuch time you want to continue the animation after the object is 
	///          		instantiated, enter the time in seconds</td> 
	///  		</tr>
	///  		<tr>
	///  			<td> The name of the object which you want to destroy.</td>
	///  		</tr>
	///  		<tr>
	///  			<td>The name of the component which you want to deactive.</td> 
	///		</tr> 
	///	</table>
	///	</sectionHeading>
	///</doc>

	public enum Function {none, Destroy, Deactivate}
	public Function function = Function.none;
	public float WaitingTime;
	public GameObject Target;
	public string ComponentToDeactive;
	
	/// <summary>
	/// The timer restarts each time the object is enabled. Disabling the object stops a pending
	/// coroutine.
	/// </summary>
	void OnEnable () {
		
		StartCoroutine(DestroyOrDeactivate());
	}
	
	IEnumerator DestroyOrDeactivate () {
		
		// Function.none does nothing.
		switch (function) {
			
			
			case Function.Destroy:
				yield return new WaitForSeconds(WaitingTime);

				// An unassigned Target is logged instead of throwing.
				if (Target) {Destroy (Target);} else {Debug.LogError("The Target you trying to destroy is not assigned (Null Reference)--Manual Error Shown by Developer");};
				break;

			// Target must be assigned and carry a Behaviour named ComponentToDeactive, or the next
			// line throws.
			case Function.Deactivate:
				yield return new WaitForSeconds(WaitingTime);
				((Behaviour)Target.GetComponent (ComponentToDeactive)).enabled = false;
				break;
		}
	}

}
