using UnityEngine;

public class PlayAnimation : MonoBehaviour 
{
	public Animator animator;
	// Use this for initialization
	void Start () 
	{
	}

	/// <summary>
	/// Any collider entering sets the speed, and nothing here resets it.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		ChangeStateSpeed();
	}

	/// <summary>
	/// Animation changestate function for changing the speed paramter.
	/// </summary>
	void ChangeStateSpeed()
	{
        // The name must match a parameter on the Animator controller.
        animator.SetFloat("VariableAnimSpeed", 1.0f);
	}
}
