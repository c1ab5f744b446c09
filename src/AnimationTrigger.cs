using UnityEngine;

//Script to influence the animator settings by a trigger event
public class AnimationTrigger : MonoBehaviour {

	public Animator animator;
	public float stateSpeed = 0.1f;

	// Use this for initialization
	void Start () {
		// Animation holds at speed zero until the first trigger entry; the controller needs a
		// float "VariableAnimSpeed".
		ChangeStateSpeedStop ();
	}

	//change the speed of animation by collider impact
	void OnTriggerEnter (Collider other)
	{
		// Any entering collider sets the speed; nothing sets it back.
		ChangeStateSpeed();
		Debug.Log ("Drin");
	}

	//change state speed method
	void ChangeStateSpeed ()
	{
		animator.SetFloat ("VariableAnimSpeed", stateSpeed);
		Debug.Log ("SpeedChange");
	}

	void ChangeStateSpeedStop ()
	{
		animator.SetFloat ("VariableAnimSpeed", 0f);
		Debug.Log ("SpeedChange to Zero");
	}
}
