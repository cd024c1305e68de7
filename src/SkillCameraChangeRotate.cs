/*
 * Drives a skill camera that mirrors to match the player's facing. OnEnable hides the main camera
 * through CameraManager. If the player's euler angles are exactly zero, it keeps this object
 * unrotated and adjustTF at its saved position; otherwise it turns this object 180° on y and
 * negates adjustTF's local z. Update then copies canZhao's local pose onto cameraA each frame,
 * mirrored when not facing right. OnDisable stops the copying and shows the main camera again.
 */
using UnityEngine;

public class SkillCameraChangeRotate : MonoBehaviour
{

    public Transform adjustTF;
    public Camera cameraA;
    public Transform canZhao;

    Transform myTF;
    bool isRight;
    bool isCanMove;
    Vector3 oriV3;

    void Awake()
    {
        myTF = this.transform;
        // Saved once, so repeated enables restore or negate the same original z instead of
        // compounding flips.
        oriV3 = adjustTF.localPosition;
    }

    void OnEnable()
    {
        CameraManager.Instance.setCameraShow(false);

        // This is an exact comparison, so any nonzero rotation counts as the other side.
        if (Player.Instance.curTransform.eulerAngles == Vector3.zero)
        {
            if (myTF.localEulerAngles != Vector3.zero)
            {
                myTF.localRotation = Quaternion.Euler(Vector3.zero);
            }
            isRight = true;
            adjustTF.localPosition = oriV3;
        }
        else
        {
            if (myTF.localEulerAngles != new Vector3(0, 180, 0))
            {
                myTF.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }
            isRight = false;


            Tool.SetLocalPositionZ(adjustTF, -oriV3.z);
        }

        isCanMove = true;
    }

    void Update()
    {
        if (!isCanMove)
        {
            return;
        }

        if (isRight)
        {
            cameraA.transform.localPosition = canZhao.localPosition;
            cameraA.transform.localRotation = Quaternion.Euler(canZhao.localEulerAngles);
        }
        else
        {
            // Mirrors across the local yz plane. For example, canZhao at (2,1,-5) with euler
            // (10,30,0) puts the camera at (-2,1,-5) with (10,-30,0).
            cameraA.transform.localPosition = new Vector3(-canZhao.localPosition.x,
                                                                     canZhao.localPosition.y, canZhao.localPosition.z);
            cameraA.transform.localRotation = Quaternion.Euler(new Vector3(canZhao.localEulerAngles.x,
                                                                               -canZhao.localEulerAngles.y, -canZhao.localEulerAngles.z));

        }
    }

    void OnDisable()
    {
        isCanMove = false;
        CameraManager.Instance.setCameraShow(true);
    }
}
