/*
 * Debug overlay that smooths the frame time and draws it in milliseconds and frames per second
 * with OnGUI.
 */
using UnityEngine;

// Debug FPS counter
public class FPSInfo : MonoBehaviour {
    float deltaTime = 0.0f;

    void Update() {
        // Exponential smoothing: each frame moves the stored value 10% of the way toward the
        // latest frame time.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        var w = Screen.width;
        var h = Screen.height;
        GUIStyle style = new GUIStyle();
        // The label sits at fixed pixel position (500, 500), and its height and font size are 2%
        // of the screen height.
        Rect rect = new Rect( 500, 500, w, h * 2 / 100 );
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color( 0.0f, 0.0f, 0.5f, 1.0f );
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format( "{0:0.0} ms ({1:0.} fps)", msec, fps );
        GUI.Label( rect, text, style );
    }
}
