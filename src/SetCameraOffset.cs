/*
 * On enable, stops the camera, restarts it at speed after delay seconds, and one second later
 * restores the speed it had at enable. Does nothing without a CameraManager.
 */
using UnityEngine;

public class SetCameraOffset : MonoBehaviour
{
  public float speed;
  float oriSpeed;
  public float delay;

  void OnEnable()
  {
    if (CameraManager.Instance == null)
    {
      return;
    }
    oriSpeed = CameraManager.Instance.tempSpeed;
    CameraManager.Instance.SetStopCamera(true);
    // 延迟后恢复镜头移动并设定速度
    Tool.SetCoroutine(DDOLSingleton<CoroutineController>.mInstance, () => { CameraManager.Instance.SetStopCamera(false); CameraManager.Instance.SetSpeed(speed); }, delay, false);
    // 再过1秒 恢复原速度
    Tool.SetCoroutine(DDOLSingleton<CoroutineController>.mInstance, () => { CameraManager.Instance.SetSpeed(oriSpeed); }, delay + 1, false);
  }
}
