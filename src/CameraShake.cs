using UnityEngine;

// Collector looks this component up on the camera; it has no behaviour of its own.
public class CameraShake : MonoBehaviour
{
}
