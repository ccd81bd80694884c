/*
 * Lets the player cycle hat, goggles and pendant sprites through matching press handlers, which
 * ToolButton messages such as HatButtonMouseDown reach. Each handler also plays the shared button
 * sound. The coroutine Start shows GameOverPanel 5 s after the scene starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StyleManager : MonoBehaviour {
	
	public GameObject HatHolder;
	public Sprite[] HatObjs;
	public GameObject GogglesHolder;
	public Sprite[] GogglesObjs;
	public GameObject PendantHolder;
	public Sprite[] PendantObjs;
	public GameObject HatIcon;
	public GameObject GogglesIcon;
	public GameObject PendantIcon;
	public GameObject GameOverPanel;
	int CurrentHatIndex;
	int CurrentGogglesIndex;
	int CurrentPendantIndex;
	bool HatFirstTime = true;
	bool GogglesFirstTime = true;
	bool PendantFirstTime = true;
	
	
	IEnumerator Start () {
		yield return new WaitForSeconds(5);
		GameOverPanel.SetActive(true);
	}
	
	public void HatButtonMouseDown(){
		// The sprite at the current index is applied, then the index advances and wraps to 0, so
		// the icon previews the next choice. With three hats, the first press shows hat 0 with
		// icon 1, and the third press shows hat 2 with icon 0.
		HatHolder.GetComponent<SpriteRenderer>().sprite = HatObjs[CurrentHatIndex];
		CurrentHatIndex++;
		if(CurrentHatIndex>=HatObjs.Length){
			CurrentHatIndex = 0;
		}
		HatIcon.GetComponent<SpriteRenderer>().sprite = HatObjs[CurrentHatIndex];
		SoundManager.instance.PlayButtonSound();
	}
	
	public void GogglesButtonMouseDown(){
		GogglesHolder.GetComponent<SpriteRenderer>().sprite = GogglesObjs[CurrentGogglesIndex];
		CurrentGogglesIndex++;
		if(CurrentGogglesIndex>=GogglesObjs.Length){
			CurrentGogglesIndex=0;
		}
		
		GogglesIcon.GetComponent<SpriteRenderer>().sprite = GogglesObjs[CurrentGogglesIndex];
		SoundManager.instance.PlayButtonSound();
	}
	
	public void PendantButtonMouseDown(){
		
		PendantHolder.GetComponent<SpriteRenderer>().sprite = PendantObjs[CurrentPendantIndex];
		CurrentPendantIndex++;
		if(CurrentPendantIndex>=PendantObjs.Length){
			CurrentPendantIndex=0;
		}
		PendantIcon.GetComponent<SpriteRenderer>().sprite = PendantObjs[CurrentPendantIndex];
		SoundManager.instance.PlayButtonSound();
	}
	
	
}
