/*
 * When the player enters this trigger, or the pet does in a chapter where the player rides a pet,
 * it switches the camera to lock-screen following between the left and right bounds. It then
 * deactivates itself, so it fires once.
 */
using DG.Tweening;
using UnityEngine;

//锁屏触发器
public class LockScreenTrg : MonoBehaviour
{
    public Transform CameraLeft;
    public Transform CameraRight;
    void OnTriggerEnter(Collider other)
    {
        // The selectChapterI >= 0 test comes before indexing levelInfors and only guards the pet
        // case.
        if (other.CompareTag("Player") || (DataManager.Instance.selectChapterI >= 0 && LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].bePlayerOnPet && other.CompareTag("Pet")))
        {
            if (CameraManager.Instance)
            {
                CameraManager.Instance.followType = CameraFollowType.LockScreen;
                CameraManager.Instance.SetMoveLimit(CameraLeft,CameraRight);
                // Deactivation happens only when a CameraManager exists, so without one the
                // trigger stays armed.
                gameObject.SetActive(false);
            }
        }
    }
}
