/*
 * Singleton, set in Awake, that picks the UI font for a language name: "Russian" selects the
 * Russian font, and any other value, null included, falls back to English.
 */
using UnityEngine;

public class LocalizationFontMap : MonoBehaviour {

	public UIFont english;
	public UIFont russian;

	public UIFont currentFont;


	public static LocalizationFontMap instance;

	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	void Start () {
		
	}

	void Update () {
	
	}

	public void SetCurrentFont(string value){

		if(value == "English"){
			currentFont = english;
		}else if(value == "Russian"){
			currentFont = russian;
		}else{ currentFont = english;}

	}

	public UIFont GetCurrentFont(){
		return currentFont;
	}


}
