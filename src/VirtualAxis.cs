/*
 * An input axis that reads a named Unity input axis when realAxis is set, and otherwise returns
 * the value last stored by Press, clamped to -1..1.
 */
using UnityEngine;

[System.Serializable]
public class VirtualAxis
{
    float value = 0;
    public string realAxis;
    float lastUpdated;
    public float speedToZero = 10;
    
    public void Press(float val)
    {
        // Press has no effect while a real axis is named.
        if (string.IsNullOrEmpty(realAxis))
        {
            Value = Mathf.Clamp(val, -1, 1);
        }
    }
    
    public float Value
    {
        get
        {
            if (string.IsNullOrEmpty(realAxis))
            {                
                return this.value;
            }
            return UnityEngine.Input.GetAxis(realAxis);
        }
        set { this.value = value; }
    }
}
