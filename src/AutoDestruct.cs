using UnityEngine;

/// <summary>
/// Once enabled, destroys its object after delay seconds.
/// </summary>
public class AutoDestruct : MonoBehaviour
{
    public float delay = 3f;

    void Start()
    {
        Destroy(gameObject, delay);
    }
}
