using UnityEngine;

/// <summary>
/// While enabled, bobs the ship gently about its starting height.
/// </summary>
public class Float : MonoBehaviour
{
    private const float height = 0.1f;
    private const float period = 3f;
    private float baseY;
    private float time;

    void Start()
    {
        baseY = transform.position.y;
    }

    void Update()
    {
        time += Time.deltaTime;
        Vector3 p = transform.position;
        transform.position = new Vector3(p.x, baseY + height * Mathf.Sin(time * 2 * Mathf.PI / period), p.z);
    }
}
