/*
 * Controls a fixed dot's tint. The starting tint is saved as the lit color and DimStaticDot sets a
 * dim grey. The lit color returns on level complete, or the first time the linked moving dot
 * reports a trigger.
 */
using UnityEngine;

public class StaticDot : MonoBehaviour
{

    public MovingDotTrigger _movingDotTrigger;

    private Renderer rend;
    private Color litColor, dimColor, offColor;

    private bool dotTriggered = false;

    void Awake()
    {
        rend = GetComponent<Renderer>();
    }

    void Start()
    {
        // Accessing rend.material gives this renderer its own material instance, so tint changes
        // affect only this dot.
        litColor = rend.material.GetColor("_TintColor");
        dimColor = new Color(0.25f, 0.25f, 0.25f,0.25f);
        offColor = new Color(0.25f, 0.25f, 0.25f, 0f);
    }

    void OnEnable()
    {
        GameEvents.EventLevelComplete += LightUpStaticDot;
    }
    void OnDisable()
    {
        GameEvents.EventLevelComplete -= LightUpStaticDot;
    }

    void LightUpStaticDot()
    {
        rend.material.SetColor("_TintColor", litColor);
    }
    public void DimStaticDot()
    {
        rend.material.SetColor("_TintColor", dimColor);
    }

    void Update()
    {
        // dotTriggered latches after the first trigger, so later gaze exits do not dim the dot
        // again.
        if (_movingDotTrigger.dotTriggered && dotTriggered == false)
        {
            rend.material.SetColor("_TintColor", litColor);
            dotTriggered = true;
        }        
    }
}
