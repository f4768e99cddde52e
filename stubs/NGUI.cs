// Stand-in for the NGUI add-on's widgets: the members the game's scripts use. A click is NGUI's
// OnClick message to the button's object; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public int lineWidth;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

public class UICheckbox : MonoBehaviour
{
    public bool isChecked;
}

/// <summary>On a change of value it sends functionName to eventReceiver, as NGUI's slider does.</summary>
public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    [SerializeField] float rawValue;

    public float sliderValue
    {
        get { return rawValue; }
        set
        {
            float clamped = Mathf.Clamp01(value);
            if (clamped == rawValue) return;
            rawValue = clamped;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, clamped);
        }
    }
}
