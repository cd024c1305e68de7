/*
 * When enabled, moves the camera to addPos in target's local space (computed once in Awake) with
 * targetRot and stayTm, either immediately or after delayTm seconds.
 */
using UnityEngine;

public class SetCameraLook : MonoBehaviour
{
  public Transform target;
  public float delayTm;
  public float stayTm;
  public Vector3 addPos;
  Vector3 targetPos;
  public Vector3 targetRot;

  void Awake()
  {
    targetPos = target.TransformPoint(addPos);
  }

  void OnEnable()
  {
    if (delayTm > 0)
    {
      Tool.SetCoroutine(DDOLSingleton<CoroutineController>.mInstance, () =>
      {
        if (CameraManager.Instance)
        {
          CameraManager.Instance.MoveToTarget(targetPos, targetRot, stayTm);
        }
      }
      , delayTm, false);
    }
    else
    {
      if (CameraManager.Instance)
      {
        CameraManager.Instance.MoveToTarget(targetPos, targetRot, stayTm);
      }
    }
  }

  [System.Diagnostics.Conditional("UNITY_EDITOR")]
  void Check()
  {
    // Editor-only check: a non-positive stayTm expects a zero targetRot.
    if (stayTm <= 0 && targetRot != Vector3.zero)
    {
      Debug.LogError("stayTm小于0的时候，targetRot要为0，有问题找程序！！！！！！！！");
    }
  }
}
