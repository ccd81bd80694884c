using UnityEngine;

public class LiveVideo : MonoBehaviour {
	
	public GameObject Obj;
	public GameObject Obj1;
	
	// Use this for initialization
	void Start () {
	WebCamDevice[] devices=WebCamTexture.devices;
	for(int i=0;i<1;i++)
	{
		Debug.Log(devices[i].name);
	}
	WebCamTexture videoTexture=new WebCamTexture();
		// Both objects share one texture, so the single Play call below starts the feed on both.
		Obj.renderer.material.mainTexture = videoTexture;
		Obj1.renderer.material.mainTexture = videoTexture;
		
		videoTexture.Play();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
