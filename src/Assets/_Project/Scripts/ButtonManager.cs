/*
 * Drives the home screen buttons. PlayerPrefs "Sound" equal to 1 means muted. A missing key reads
 * as 0, so sound defaults to on.
 */
using UnityEngine;
using System.Collections;

public class ButtonManager : MonoBehaviour {
	public GameObject PlayButton;
	public GameObject FbLikeButton;
	public GameObject MuteButton;
	public Sprite SoundOn;
	public Sprite SoundOff;


	/// <summary>
	/// Applies the saved mute state. Music on the unmuted path starts only after a 0.5 second
	/// delay.
	/// </summary>
	IEnumerator Start () {
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			 MuteButton.GetComponent<SpriteRenderer>().sprite = SoundOff;
			SoundManager.instance.PlaySound = false;
			SoundManager.instance.MainMusic.Stop ();
		}else {
			MuteButton.GetComponent<SpriteRenderer>().sprite = SoundOn;
			yield return new WaitForSeconds (0.5f);
			SoundManager.instance.PlaySound = true;
			SoundManager.instance.MainMusic.Play ();
		}
	}
	
	void Update () {
	
	}
	public void PlayButtonMouseDown () {
		// Press shrinks by 0.75 and release grows by 1.4, for a combined factor of 1.05.
		PlayButton.transform.localScale *= 0.75f;
		SoundManager.instance.PlayButtonSound ();
	}
	public void PlayButtonMouseUp () {
		StartCoroutine (PlayButtonUp());
	}
	public void FbLikeButtonMouseDown () {
		FbLikeButton.transform.localScale *= 0.75f;
		SoundManager.instance.PlayButtonSound ();
	}
	public void FbLikeButtonMouseUp () {
		StartCoroutine (FbLikeButtonUp());
	}
	/// <summary>
	/// Toggles the stored flag and keeps the music, the PlaySound flag and the icon in step with
	/// it.
	/// </summary>
	public void MuteButtonMouseDown () {
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			PlayerPrefs.SetInt ("Sound", 0);
			SoundManager.instance.PlaySound = true;
			SoundManager.instance.MainMusic.Play ();
			MuteButton.GetComponent<SpriteRenderer>().sprite = SoundOn;
		} else {
			PlayerPrefs.SetInt ("Sound", 1);
			SoundManager.instance.PlaySound = false;
			SoundManager.instance.MainMusic.Stop ();
			MuteButton.GetComponent<SpriteRenderer>().sprite = SoundOff;
		}
	}
	/// <summary>
	/// The 0.5 second wait shows the release before the wash scene loads.
	/// </summary>
	IEnumerator PlayButtonUp () {
		PlayButton.transform.localScale *= 1.4f;
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel ("Kitty Wash");
	}
	IEnumerator FbLikeButtonUp () {
		FbLikeButton.transform.localScale *= 1.4f;
		yield return new WaitForSeconds (0.5f);
		Application.OpenURL("https://www.facebook.com");
	}
}
