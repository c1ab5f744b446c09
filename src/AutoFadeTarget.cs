/*
 * Calls AutoFade.DrawQuad whenever this object receives OnCustomPostRender.
 */
using UnityEngine;

public class AutoFadeTarget : MonoBehaviour
{
	void OnCustomPostRender(){
		AutoFade.DrawQuad();
	}
}
