/*
 * Draws the version string in the bottom-left screen corner.
 */
using UnityEngine;

public class VersionNumber : MonoBehaviour {
    public string version;
    void OnGUI()
    {
        GUI.Label(new Rect(0f, Screen.height-20, 200f, 20f), version);
    }
}
