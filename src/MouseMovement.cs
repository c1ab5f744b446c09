/*
 * Turns this object with the mouse on every platform except Android, after locking and hiding the
 * cursor at start. The axes setting chooses yaw with clamped pitch, yaw only, or pitch only. Pitch
 * accumulates in rotationY and is clamped, while yaw is rebuilt each frame from the current local
 * Euler y plus the mouse delta.
 */
using UnityEngine;

public class MouseMovement : MonoBehaviour {

    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;
    public float minimumX = -360F;
    public float maximumX = 360F;
    public float minimumY = -60F;
	public float maximumY = 60F;
	float rotationY = 0F;
    private float m_Speed = 1;
    void Start()
    {
        
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    void LateUpdate()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return;
        }
        if (axes == RotationAxes.MouseXAndY)
        {
            float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;

            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            // With the default limits an accumulated pitch of 75 is held at 60.
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

            // Pitch is negated when applied, so moving the mouse up tilts the view upward.
            transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);       
        }
        else if (axes == RotationAxes.MouseX)
        {
            transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
        }
        else
        {
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

            transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
        }
    }
}
