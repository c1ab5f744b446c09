using System;
using UnityEngine;
using UnityEngine.UI;

namespace VRStandardAssets.Utils
{
	/// <summary>
	/// Keeps the assigned canvas enabled and drawn above every other canvas.
	/// </summary>
	public class VRCameraUI : MonoBehaviour
    {
        // This component ensures that the Canvas is rendered on top of all other elements.

        [SerializeField] private Canvas m_Canvas;


        private void Awake ()
        {
            m_Canvas.enabled = true;
	        // Int16.MaxValue is the highest sorting order, so no other canvas can sort above this
	        // one.
	        m_Canvas.sortingOrder = Int16.MaxValue;
            Canvas.ForceUpdateCanvases(); // this is needed to prevent a bad rendering order
        }
    }
}
