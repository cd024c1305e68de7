/*
 * On enable, places the effect at one of two local poses set in the inspector: the original pose
 * when the player faces within 90 degrees of world +z, otherwise the left pose. If there is no
 * player, nothing changes.
 */
using UnityEngine;

public class ParticleMirror : MonoBehaviour {
    public Vector3 origanlPt;
    public Vector3 origanlAngle;
    public Vector3 leftPt;
    public Vector3 leftAngle;
    private void OnEnable()
    {
        if (Player.Instance)
        {
            if (Vector3.Angle(Player.Instance.curTransform.forward, Vector3.forward) < 90)
            {
                transform.localPosition = origanlPt;
                transform.localEulerAngles = origanlAngle;
            }
            else
            {
                transform.localPosition = leftPt;
                transform.localEulerAngles = leftAngle;
            }
        }
    }
}
