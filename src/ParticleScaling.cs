/*
 * On enable, sets local x scale to -1 when the player faces 90 degrees or more away from world +z.
 * Before each render it passes the root's camera-space position and a scale vector to the
 * material.
 */
using UnityEngine;

public class ParticleScaling : MonoBehaviour {
    void OnEnable()
    {
        if (Player.Instance)
        {
            if (Vector3.Angle(Player.Instance.curTransform.forward, Vector3.forward) < 90)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
        }
    }
    void OnWillRenderObject()
    {
        GetComponent<Renderer>().material.SetVector("_Position", Camera.current.worldToCameraMatrix.MultiplyPoint(transform.root.position));
        // x becomes positive by undoing its own sign, while y and z are flipped according to the
        // sign of the lossy scale.
        GetComponent<Renderer>().material.SetVector("_Scale", new Vector3(
        transform.localScale.x * (transform.localScale.x < 0 ? -1 : 1),
        transform.localScale.y * (transform.lossyScale.y < 0 ? -1 : 1),
        transform.localScale.z * (transform.lossyScale.z < 0 ? -1 : 1)
        ));
    }
}
