using System;
using UnityEngine;

public class DataPackage : MonoBehaviour 
{
	Material m_Arrows;											//The arrows at the end of the data package, need a reference to it as owner of this script is not the same as the owner of this material

	private FloatAnimator m_AlphaAnim;							//Animator, using smoothdamp to more quickly fade out
	private Material m_CurrentMaterial;

	// Use this for initialization
	void Start () 
	{

        // Searches three parents up, so this object must sit at least three levels deep. If
        // several renderers use "arrow", the last one found wins.
        foreach(Renderer rend in transform.parent.parent.parent.GetComponentsInChildren<Renderer>())
        {
            if (rend.sharedMaterial.name.Equals("arrow"))
            {
                m_Arrows = rend.sharedMaterial;
            }
        }
		m_AlphaAnim = new FloatAnimator(1.0f, 1.0f, 0.1f);
		// .material gives this renderer its own instance, so the shader values set in Update
		// affect only this package.
		m_CurrentMaterial = GetComponent<Renderer>().material;
		// The arrow material is shared, so this makes every object using it opaque.
		m_Arrows.color = new Color(1,1,1,1);
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_CurrentMaterial.SetVector("_MidPoint", transform.position);				//Tell the shader the location of this data package
		m_CurrentMaterial.SetFloat("_Alpha", m_AlphaAnim.Update());					//Set a new value for the alpha.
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
		// Unlike the one-second overload, this also hides the arrows at once.
		m_Arrows.color = new Color(1,1,1,0);
	}

	/// <summary>
	/// Fades in over 1 second, using smoothdamp.
	/// </summary>
	public void FadeIn()
	{
		m_AlphaAnim = new FloatAnimator(0.0f, 1.0f, 1.0f);
	}
}
