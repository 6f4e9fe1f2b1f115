using UnityEngine;

public class levelload : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads BattleField as soon as this scene starts, with no delay.
		Application.LoadLevel("BattleField");
	}

	// Update is called once per frame
	void Update () {
	
	}
}
