// Stands in for NGUI's widgets: only the state that the scripts read and set. fillAmount and value
// hold 0..1 and clamp what is set, as NGUI does.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    float fill = 1f;
    public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public class UISlider : MonoBehaviour
{
    float sliderValue = 1f;
    public float value { get { return sliderValue; } set { sliderValue = Mathf.Clamp01(value); } }
}

public class UILabel : MonoBehaviour
{
    public string text;
}

/// <summary>A button; GUIController reads the name of its object.</summary>
public class UIButton : MonoBehaviour { }
