/*
 * On enable, aims the camera either at the player plus CameraManager's current distance, height
 * and width offsets, or at the parent role plus addv3.
 */
using UnityEngine;

public class SpecialAttackCameraLook : MonoBehaviour
{
  public Vector3 addv3;
  public float goTm;
  public Vector3 targetRot;
  public bool isMoveToPlayer;
  Vector3 goalV3;
  RoleBase roleBase;

  void Awake()
  {
    roleBase = GetComponentInParent<RoleBase>();
  }

  void OnEnable()
  {
    if (isMoveToPlayer)
    {
      goalV3 = Player.Instance.curTransform.position + new Vector3(CameraManager.Instance.tempDistance, CameraManager.Instance.tempHeigh, CameraManager.Instance.tempWidth);
    }
    else
    {
      goalV3 = roleBase.curTransform.position + addv3;
    }
    // The final argument is true only when targeting the role rather than the player.
    CameraManager.Instance.MoveToTarget(goalV3, targetRot, -1, goTm, 0, !isMoveToPlayer);
  }
}
