/*
 * On the first player entry into this trigger, moves the camera to a point offset from a target,
 * optionally after a delay, and stops player movement. It can also hide another object once the
 * stay time has passed.
 */
using UnityEngine;

public class ColliderCameraLook : MonoBehaviour {
  public Transform target;
  public float delayTm;
  public float goTm = 1f;
  public float stayTm;
  public float backTm = 1f;
  bool isColliderOnce;
	public Vector3 addPos;
  Vector3 targetPos;
  public Vector3 targetRot;
  public Transform stopPlayerTF;
  void Awake() {
    isColliderOnce = false;
    // The offset is read in the target's local space and fixed once here, so moving the target
    // later does not change the camera point.
    targetPos = target.TransformPoint(addPos);
  }

  void OnTriggerEnter(Collider other) {
    if (other.gameObject.layer != ConstData.PlayerLayer) {
      return;
    }
    // Latch so that everything below runs once per object, even if the player enters again.
    if (isColliderOnce) {
      return;
    }
    // Shows the organ tip one time only: the saved flag blocks it on later entries and in later
    // sessions.
    if (DataManager.Instance.savePassChapterI == 1 && DataManager.Instance.selectChapterI == 2 && !DataManager.Instance.isOrganTip) {
      DataManager.Instance.isOrganTip = true;
      DataManager.Instance.SetSaveData();
      Singleton<UIManager>.mInstance.panelGame.SetOrganTip();
    }
    isColliderOnce = true;
		
    if (delayTm > 0) {
      Tool.SetCoroutine(DDOLSingleton<CoroutineController>.mInstance, () => {
        if (CameraManager.Instance) {
          CameraManager.Instance.MoveToTarget(targetPos, targetRot, stayTm, goTm, backTm);
        }
      }, delayTm);
    } else {
      if (CameraManager.Instance) {
        CameraManager.Instance.MoveToTarget(targetPos, targetRot, stayTm, goTm, backTm);
      }
    }
    // A stayTm of zero still stops the player; only a negative value leaves movement enabled.
    if (stayTm >= 0) {
      Player.Instance.SetMove(false);
    }
    if (stopPlayerTF != null) {
      // This timer counts from entry and ignores delayTm, so with delayTm 2 and stayTm 3 the
      // object hides at 3 seconds, during the camera move.
      Tool.SetCoroutine(this, () => {
        stopPlayerTF.gameObject.SetActive(false);
      }, stayTm);
    }
  }

}
