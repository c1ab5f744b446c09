/*
 * Once at start, gives the attached camera a depth texture, but only when it has no depth mode
 * set.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour {

    void Start()
    {
        Set();
    }

    private void Set() {
        GetComponent<Camera>().depthTextureMode = GetComponent<Camera>().depthTextureMode == DepthTextureMode.None ?  DepthTextureMode.Depth : GetComponent<Camera>().depthTextureMode;
    }
}
