using UnityEngine;

public class Dissolver : MonoBehaviour 
{
	private FloatAnimator m_AlphaAnim;							//Animator, using smoothdamp to more quickly fade out
	private Material m_CurrentMaterial;
	private Color m_CurrentColor;

	// Use this for initialization
	void Start () 
	{
		m_AlphaAnim = new FloatAnimator(1.0f, 1.0f, 0.1f);
		// Only the first child renderer's shared material is used, so changing it changes every
		// object that shares it.
		m_CurrentMaterial = GetComponentsInChildren<Renderer>()[0].sharedMaterial;
		// Captured once; fades never raise alpha above this original value.
		m_CurrentColor = m_CurrentMaterial.GetColor("_Color");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Min caps the fade at the material's starting alpha. For example, a start of 0.6 and an
		// animator value of 1.0 give 0.6.
		m_CurrentMaterial.SetColor("_Color", new Color(m_CurrentColor.r, m_CurrentColor.g, m_CurrentColor.b, Mathf.Min(m_AlphaAnim.Update(), m_CurrentColor.a)));
	}

	/// <summary>
	/// Fades out over 1 second, using smoothdamp.
	/// </summary>
	public void FadeOut()
	{
		m_AlphaAnim = new FloatAnimator(1.0f, 0.0f, 1.0f);
	}


	/// <summary>
	/// Fades out over a specified time, using smoothdamp.
	/// </summary>
	public void FadeOut(float time)
	{
		m_AlphaAnim = new FloatAnimator(1.0f, 0.0f, time);
	}

	/// <summary>
	/// Fades in over 1 second, using smoothdamp, but not past the color alpha of this material.
	/// </summary>
	public void FadeIn()
	{
		m_AlphaAnim = new FloatAnimator(0.0f, m_CurrentColor.a, 1.0f);
	}


	/// <summary>
	/// Fades in over a specified time, using smoothdamp, but not past the color alpha of this material.
	/// </summary>
	public void FadeIn(float time)
	{
		m_AlphaAnim = new FloatAnimator(0.0f, m_CurrentColor.a, time);
	}
}
