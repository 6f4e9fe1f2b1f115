using UnityEngine;

/// <summary>
/// While enabled, draws a blip for each enemy at its offset from the ship, scaled onto a small disc in
/// the screen's top right corner.
/// </summary>
public class RadarSystem : MonoBehaviour
{
    private const float range = 300f;
    private const float discRadius = 60f;
    private Texture blip;

    void Start()
    {
        blip = (Texture)Resources.Load("Texture/blip");
    }

    void OnGUI()
    {
        foreach (string tag in new[] { "smallEnemy", "bigEnemy" })
        {
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag(tag))
            {
                Vector3 offset = (enemy.transform.position - transform.position) * (discRadius / range);
                offset.y = 0;
                if (offset.magnitude > discRadius)
                {
                    offset = offset.normalized * discRadius;
                }
                GUI.DrawTexture(new Rect(Screen.width - discRadius - 10 + offset.x - 2, discRadius + 10 - offset.z - 2, 4, 4), blip);
            }
        }
    }
}
