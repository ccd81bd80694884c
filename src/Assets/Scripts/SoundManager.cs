/*
 * Serves as a persistent audio hub that other scripts reach through the static instance. Start
 * keeps the object across scene loads, registers it only if no instance exists yet, starts the
 * main music and schedules repeating meows. Every Play method does nothing while PlaySound is
 * false. A meow also shows an open-mouth sprite, positions it from arrays indexed by scene number,
 * and hides it after 1.5 s.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {
	
	public GameObject OpenMouth;
	public AudioSource MeowSource;
	public GameObject BubbleBlastSource;
	
	public AudioSource MainMusic;
	public AudioSource ButtonSource;
	public AudioSource SoapBubbleSound;
	public AudioSource ShowerSound;
	public AudioSource TowelSound;
	public AudioSource DryerSound;
	public AudioSource NailCutterSound;
	public AudioSource PerfumeSound;
	public AudioSource ClickSound;
	public AudioSource LastSound;
	
	public  bool PlaySound=true;
	
	public bool CanPlayMeow;
	public AudioClip[] MeowClips;
	
	public static SoundManager instance;
	public Vector3[] MouthOpenPosition;
	public Vector3[] MouthOpenScale;
	public int[] Order;
	
	void Start () {
		DontDestroyOnLoad(this.gameObject);
		if(instance==null)
			instance=this;
		// The first meow comes 3.5 s after Start, then one every 10.5 s. MeowSound checks its own
		// conditions, so a blocked call simply does nothing.
		InvokeRepeating ("MeowSound",3.5f,10.5f);
		if (PlaySound)
		{
		  MainMusic.Play();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	
	
	int count=0;
	
	/// <summary>
	/// count starts at 0, so the first call deletes nothing. Later calls destroy every other object
	/// tagged SoundManager.
	/// </summary>
	void OnLevelWasLoaded(){
		GameObject[] obj = GameObject.FindGameObjectsWithTag("SoundManager");
		foreach(GameObject o in obj){
		if(o!=this.gameObject&&count>0){
			Debug.Log(o.name);
			Destroy(o.gameObject);
		}
		}
		count++;
	}
	
	
	
	
	
	public void MeowSound()
	{
		// Scene 1 never meows. MouthOpenPosition, MouthOpenScale and Order are indexed by the
		// loaded scene number, so they need an element for each scene where a meow can play; for
		// example, scene 2 reads element 2 of each.
		if(PlaySound && CanPlayMeow && Application.loadedLevel!=1)
		{		
		MeowSource.clip = MeowClips[Random.Range(0,MeowClips.Length)];
			MeowSource.Play();
			StartCoroutine (CloseMouth());
			OpenMouth.transform.localPosition = MouthOpenPosition[Application.loadedLevel];
			OpenMouth.transform.localScale = 	MouthOpenScale[Application.loadedLevel];
			OpenMouth.GetComponent<SpriteRenderer>().sortingOrder = Order[Application.loadedLevel];
			OpenMouth.SetActive (true);
		}
	}
	
	public void PlayBubbleBlastSound()
	{
		if(PlaySound)
		{
			// Each blast gets its own copy of the prefab at (1,1,1), so blasts can overlap.
			// DestroyBubbleSound removes each copy 1.5 s later.
			GameObject Bubble = Instantiate(BubbleBlastSource,Vector3.one,Quaternion.identity) as GameObject;
			StartCoroutine (DestroyBubbleSound(Bubble));
		}
	}
	
	IEnumerator DestroyBubbleSound(GameObject Bubble)
	{
		yield return new WaitForSeconds(1.5f);
		Destroy(Bubble.gameObject);
	}
	
	public void PlayButtonSound()
	{
		if(PlaySound)
		{
			ButtonSource.Play();
		}
	}
	
	
	public void PlaySoapBubbleSound()
	{
		if(PlaySound)
		{
			SoapBubbleSound.Play();
		}
	}
	
	public void PlayShowerSound()
	{
		if(PlaySound)
		{
			ShowerSound.Play();
		}
	}
	
	public void PlayTowelSound()
	{
		if(PlaySound)
		{
			TowelSound.Play();
		}
	}
	
	public void PlayDryerSound()
	{
		if(PlaySound)
		{
			DryerSound.Play();
		}
	}
	
	public void PlayNailCutterSound()
	{
		if(PlaySound)
		{
			NailCutterSound.Play();
		}
	}
	
	public void PlayPerfumeSound()
	{
		if(PlaySound)
		{
			PerfumeSound.Play();
		}
	}
	
	public void PlayClickSound()
	{
		if(PlaySound)
		{
			ClickSound.Play();
		}
	}
	
	public void PlayLastSound()
	{
		if(PlaySound)
		{
			LastSound.Play();
		}
	}
	
	IEnumerator CloseMouth()
	{
		yield return new WaitForSeconds (1.5f);
		OpenMouth.SetActive (false);
	}
}
