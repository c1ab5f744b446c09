using UnityEngine;
using UnityEngine.VR;

namespace VRStandardAssets.Utils
{
    /// <summary>
    /// Recenters on both pause (true) and resume (false), because pauseStatus is never read.
    /// </summary>
    public class VRTrackingReset : MonoBehaviour
    {
        // This script recenters tracking when the application is paused or resumed.
        // Simply attach this script to your scene's Camera.


        private void OnApplicationPause (bool pauseStatus)
        {
            //resets yaw, since with positional tracking seated, you'd not recenter position
            InputTracking.Recenter();
        }
    }
}
