using UnityEngine;

/// <summary>
/// While enabled, sinks the ship steadily.
/// </summary>
public class DestroyShip : MonoBehaviour
{
    private const float sinkSpeed = 0.5f;

    void Update()
    {
        transform.Translate(Vector3.up * (-sinkSpeed * Time.deltaTime), Space.World);
    }
}
