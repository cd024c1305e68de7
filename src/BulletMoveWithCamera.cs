using UnityEngine;

/// <summary>
/// Moves forward in local space at the camera's fly-shoot speed, scaled by frame time.
/// </summary>
public class BulletMoveWithCamera : MonoBehaviour
{

  // Update is called once per frame
  void Update()
  {
    transform.Translate(Vector3.forward * CameraManager.Instance.flyShootSpeed * Time.deltaTime);
  }
}
