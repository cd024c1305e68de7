/*
 * When a Vehicle-tagged collider enters the trigger, switches the camera to this ramp's move type
 * and tilt angle.
 */
using UnityEngine;

public class RampMove : MonoBehaviour
{

    public ShootCameraMoveType cameraMoveType;
    public float TiltAngle;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Vehicle"))
        {
            CameraManager.Instance.SetCameraMoveType(cameraMoveType,TiltAngle);
        }
    }
}
