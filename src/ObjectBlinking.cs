/*
 * Makes an object's emission pulse until it is clicked. Update calls Blinking each frame while
 * hasToBlink is set. A left click over the object clears it and marks the material for a one-time
 * reset that turns emission off.
 */
using UnityEngine;

public class ObjectBlinking : MonoBehaviour
{

    [SerializeField] private bool hasToBlink = true;
    private Material mat;
    private bool hasToBeReinitialized;
    
    [Tooltip("Temps que met le clignotement pour atteindre son plus haut niveau de brillance")]
    [SerializeField] private float definedLoopTime;
    private float t;
    private bool shinessIncrease = true;
    
    [Range(0,1)]
    [SerializeField] private float maxBlinkingColorIntensity;
    private float currentBlinkingIntensity;    
    
    void Start()
    {
        mat = GetComponent<Renderer>().material;

        if (hasToBlink)
        {
            mat.EnableKeyword("_EMISSION");
        }
    }

    /// <summary>
    /// OnMouseOver needs a collider on this object.
    /// </summary>
    private void OnMouseOver()
    {
        
        if (Input.GetMouseButtonDown(0) && hasToBlink)
        {
            hasToBlink = false;
            hasToBeReinitialized = true;
        }
    }

    void Update()
    {
        if (hasToBlink)
        {
            Blinking();
        }
        else if (!hasToBlink && hasToBeReinitialized)
        {
            ReinitializeObjectColor();
        }
    }

    private void Blinking()
    {
        // t sweeps between 0 and definedLoopTime, so the ratio goes from 0 to 1 and PingPong folds
        // it into 0 to max. Example: with loop 2 and max 0.5, t 0.5 gives 0.25, t 1 gives 0.5 and
        // t 1.5 gives 0.25 again.
        currentBlinkingIntensity = Mathf.PingPong(t / definedLoopTime , maxBlinkingColorIntensity);

        if (shinessIncrease)
        {
            t += Time.deltaTime;
        }
        else
        {
            t -= Time.deltaTime;
        }
        
        // Emission is the material's base color scaled by the current intensity.
        mat.SetColor("_EmissionColor", new Color(mat.color.r, mat.color.g, mat.color.b) * currentBlinkingIntensity);

        // Reverses direction at either end, after t has stepped up to one frame past the limit.
        if (t <= 0 || t >= definedLoopTime)
        {
            shinessIncrease = !shinessIncrease;
        }
        
    }

    private void ReinitializeObjectColor()
    {
        if (!hasToBlink)
        {
            // Runs once after a click; clearing the flag stops Update from calling it again.
            mat.DisableKeyword("_EMISSION");
        }
        hasToBeReinitialized = false;
    }
}
