using UnityEngine;
using StarSharp;

public class TestSingleton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Logs the SingletonSample instance obtained through TSingleton.
        Debug.Log(TSingleton<SingletonSample>.instance.ToString());
    }

    // Update is called once per frame
    void Update()
    {

    }
}
