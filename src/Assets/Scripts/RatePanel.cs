/*
 * Turns a five-star rating panel into either a store-rating step or an email step. Each press
 * arrives as a ClickedOnStar message carrying the pressed object, and the method identifies that
 * object by reference. A star press fills every star up to and including it, blanks the rest and
 * moves each star to its matching height. One or two stars switch the action button to the Contact
 * sprite, and three to five stars switch it to Rate. The action button later reads that sprite
 * back to choose between opening the store page and composing an email, while Close shows an ad
 * and returns to scene 0.
 */
using UnityEngine;

public class RatePanel : MonoBehaviour {
	
	public GameObject RateContactButton;
	/// <summary>
	/// Rate and Contact also serve as the panel's state, because the action branch compares the
	/// button's current sprite with Rate to decide what to open.
	/// </summary>
	public Sprite Rate;
	public Sprite Contact;
	public GameObject Star1;
	public GameObject Star2;
	public GameObject Star3;
	public GameObject Star4;
	public GameObject Star5;
	public GameObject Close;
	
	public Sprite FillStar;
	public Sprite BlankStar;
	/// <summary>
	/// Filled and blank stars sit at different local heights, so every star update changes only Y
	/// and keeps x and z.
	/// </summary>
	public float FillStarY;
	public float BlankStarY;
	
	GameObject SelectedStar;
	
	/// <summary>
	/// Any object that is not one of the five stars or Close falls through to the final branch and
	/// is handled as the action button. For example, pressing Star3 fills stars 1 to 3, blanks
	/// stars 4 and 5, and sets the button to Rate.
	/// </summary>
	public void ClickedOnStar(GameObject Star){
		
		if(Star==Star1)
		{
			Star1.GetComponent<SpriteRenderer>().sprite = FillStar;
			Star1.transform.localPosition = new Vector3(Star1.transform.localPosition.x,FillStarY,Star1.transform.localPosition.z);
			Star2.GetComponent<SpriteRenderer>().sprite = BlankStar;
			Star2.transform.localPosition = new Vector3(Star2.transform.localPosition.x,BlankStarY,Star2.transform.localPosition.z);
			Star3.GetComponent<SpriteRenderer>().sprite = BlankStar;
			Star3.transform.localPosition = new Vector3(Star3.transform.localPosition.x,BlankStarY,Star3.transform.localPosition.z);
			Star4.GetComponent<SpriteRenderer>().sprite = BlankStar;
			Star4.transform.localPosition = new Vector3(Star4.transform.localPosition.x,BlankStarY,Star4.transform.localPosition.z);
			Star5.GetComponent<SpriteRenderer>().sprite = BlankStar;
			Star5.transform.localPosition = new Vector3(Star5.transform.localPosition.x,BlankStarY,Star5.transform.localPosition.z);
			
			// A low rating of one or two stars selects Contact, so the action button leads to
			// email instead of the store.
			RateContactButton.GetComponent<SpriteRenderer>().sprite = Contact;
			SelectedStar = Star1;
		}
		else if(Star==Star2)
		{
			Star1.GetComponent<SpriteRenderer>().sprite = FillStar;
			Star1.transform.localPosition = new Vector3(Star1.transform.localPosition.x,FillStarY,Star1.transform.localPosition.z);
			
			Star2.GetComponent<SpriteRenderer>().sprite = FillStar;
			Star2.transform.localPosition = new Vector3(Star2.transform.localPosition.x,FillStarY,Star2.transform.localPosition.z);
			
			Star3.GetComponent<SpriteRenderer>().sprite = BlankStar;
			Star3.transform.localPosition = new Vector3(Star3.transform.localPosition.x,BlankStarY,Star3.transform.localPosition.z);
			Star4.GetComponent<SpriteRenderer>().sprite = BlankStar;
			Star4.transform.localPosition = new Vector3(Star4.transform.localPosition.x,BlankStarY,Star4.transform.localPosition.z);
			Star5.GetComponent<SpriteRenderer>().sprite = BlankStar;
			Star5.transform.localPosition = new Vector3(Star5.transform.localPosition.x,BlankStarY,Star5.transform.localPosition.z);
			
			RateContactButton.GetComponent<SpriteRenderer>().sprite = Contact;
			SelectedStar = Star2;
		}
		else if(Star==Star3)
		{
			Star1.GetComponent<SpriteRenderer>().sprite = FillStar;
			Star1.transform.localPosition = new Vector3(Star1.transform.localPosition.x,FillStarY,Star1.transform.localPosition.z);
			
			Star2.GetComponent<SpriteRenderer>().sprite = FillStar;
			Star2.transform.localPosition = new Vector3(Star2.transform.localPosition.x,FillStarY,Star2.transform.localPosition.z);
			
			Star3.GetComponent<SpriteRenderer>().sprite = FillStar;
			Star3.transform.localPosition = new Vector3(Star3.transform.localPosition.x,FillStarY,Star3.transform.localPosition.z);
			
			Star4.GetComponent<SpriteRenderer>().sprite = BlankStar;
			Star4.transform.localPosition = new Vector3(Star4.transform.localPosition.x,BlankStarY,Star4.transform.localPosition.z);
			Star5.GetComponent<SpriteRenderer>().sprite = BlankStar;
			Star5.transform.localPosition = new Vector3(Star5.transform.localPosition.x,BlankStarY,Star5.transform.localPosition.z);
			
			// A rating of three stars or more selects Rate, so the action button leads to the
			// store page.
			RateContactButton.GetComponent<SpriteRenderer>().sprite = Rate;
			SelectedStar = Star3;
		}
		else if(Star==Star4)
		{
			Star1.GetComponent<SpriteRenderer>().sprite = FillStar;
			Star1.transform.localPosition = new Vector3(Star1.transform.localPosition.x,FillStarY,Star1.transform.localPosition.z);
			
			Star2.GetComponent<SpriteRenderer>().sprite = FillStar;
			Star2.transform.localPosition = new Vector3(Star2.transform.localPosition.x,FillStarY,Star2.transform.localPosition.z);
			
			Star3.GetComponent<SpriteRenderer>().sprite = FillStar;
			Star3.transform.localPosition = new Vector3(Star3.transform.localPosition.x,FillStarY,Star3.transform.localPosition.z);
			
			Star4.GetComponent<SpriteRenderer>().sprite = FillStar;
			Star4.transform.localPosition = new Vector3(Star4.transform.localPosition.x,FillStarY,Star4.transform.localPosition.z);
			
			Star5.GetComponent<SpriteRenderer>().sprite = BlankStar;
			Star5.transform.localPosition = new Vector3(Star5.transform.localPosition.x,BlankStarY,Star5.transform.localPosition.z);
			
			RateContactButton.GetComponent<SpriteRenderer>().sprite = Rate;
			SelectedStar = Star4;
		}
		else if(Star==Star5)
		{
			Star1.GetComponent<SpriteRenderer>().sprite = FillStar;
			Star1.transform.localPosition = new Vector3(Star1.transform.localPosition.x,FillStarY,Star1.transform.localPosition.z);
			
			Star2.GetComponent<SpriteRenderer>().sprite = FillStar;
			Star2.transform.localPosition = new Vector3(Star2.transform.localPosition.x,FillStarY,Star2.transform.localPosition.z);
			
			Star3.GetComponent<SpriteRenderer>().sprite = FillStar;
			Star3.transform.localPosition = new Vector3(Star3.transform.localPosition.x,FillStarY,Star3.transform.localPosition.z);

			Star4.GetComponent<SpriteRenderer>().sprite = FillStar;
			Star4.transform.localPosition = new Vector3(Star4.transform.localPosition.x,FillStarY,Star4.transform.localPosition.z);

			Star5.GetComponent<SpriteRenderer>().sprite = FillStar;
			Star5.transform.localPosition = new Vector3(Star5.transform.localPosition.x,FillStarY,Star5.transform.localPosition.z);

			RateContactButton.GetComponent<SpriteRenderer>().sprite = Rate;
			SelectedStar = Star5;
		}
		else if(Star==Close)
		{
			// Close shows the ad before loading scene index 0.
			AdManager.instance.ShowAd();
			Application.LoadLevel(0);
		}
		else
		{
			// If no star has been pressed yet, the button still has its scene-assigned sprite, and
			// that sprite alone decides the action here.
			if(RateContactButton.GetComponent<SpriteRenderer>().sprite==Rate)
			{
				Debug.Log("Rate");
				Application.OpenURL("market://details?id=com.example.kittycatcare");
			}
			else
			{
			 
			string subject="bla";
			 string body="bla";
Application.OpenURL ("mailto:support@studio.example?subject="+subject+"&body="+body);
			}
			// Both actions then load scene 0 and call ShowAd, in that order, which is the reverse
			// of the Close branch.
			Application.LoadLevel(0);
			AdManager.instance.ShowAd();
		}
		
		
	}
	
}
