using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class mainload : MonoBehaviour {

	// Use this for initialization
	void Start () {

		StartCoroutine(Load());
		
		// The language is set immediately, before the 2-second wait ends and MainMenu loads.
		I2.Loc.LocalizationManager.CurrentLanguage = "Chinese";

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator Load(){
		yield return new WaitForSeconds(2);
		Application.LoadLevel("MainMenu");
	}

}
