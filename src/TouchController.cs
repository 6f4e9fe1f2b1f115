using UnityEngine;

/// <summary>
/// The on-screen controls' input. ShipController reads its axes through it.
/// </summary>
public class TouchController : MonoBehaviour
{
    /// <summary>
    /// The input axis, except that "Mouse X" and "Mouse Y" read 0 while the pointer is on a UI
    /// control, so dragging the zoom slider does not swing the aim.
    /// </summary>
    public float GetAxis(string axisName)
    {
        if (GameManager.isslider && (axisName == "Mouse X" || axisName == "Mouse Y"))
        {
            return 0f;
        }
        return Input.GetAxis(axisName);
    }
}
