// Stands in for Unity's standard SmoothFollow camera script: each LateUpdate puts the camera at its
// target's position and rotation.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        transform.position = target.position;
        transform.rotation = target.rotation;
    }
}
