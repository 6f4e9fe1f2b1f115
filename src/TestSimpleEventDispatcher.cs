/*
 * Registers OnStarted for the STARTED message and then sends one carrying a string, which
 * OnStarted casts back to string and logs.
 */
using UnityEngine;
using StarSharp.Messages;

public class TestSimpleEventDispatcher : MonoBehaviour
{
    void Start()
    {
        MessageDispatcher.AddListener("STARTED", OnStarted, true);

        MessageDispatcher.SendMessage(this, "STARTED", "Whoo Hoo!", 0f);
    }

    void OnStarted(IMessage rMessage)
    {
        Debug.Log((string)rMessage.Data);
    }
}
