using UnityEngine;

/// <summary>
/// An empty component, used only as the type TestSingleton requests.
/// </summary>
public class SingletonSample : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
