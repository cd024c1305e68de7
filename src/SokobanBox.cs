/*
 * Box whose collider the player can pass through while it is the player's current SokobanBox,
 * unless the box must be climbed. The climb flag is set once another Box-tagged collider touches
 * it.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(BoxCollider))]
public class SokobanBox : MonoBehaviour
{
    BoxCollider bc;

    /// <summary>
    /// 是否需要攀爬
    /// </summary>
    public bool isNeedClimb;

    /// <summary>
    /// 当前这一层的Transform
    /// </summary>
    [NonSerialized]
    public Transform curTransform;

    /// <summary>
    /// 这一层的最高点
    /// </summary>
    public Transform TheHighPoint;

    /// <summary>
    /// 这一层的最高点位置
    /// </summary>
    [NonSerialized]
    public float TheHighPointPos;

    void Awake()
    {
        bc = GetComponent<BoxCollider>();

        curTransform = transform;

        // Top surface height is the centre height plus half the scale's height; for example, y = 2
        // and scale y = 3 give 3.5.
        TheHighPointPos = curTransform.position.y + curTransform.localScale.y * 0.5f;
    }

    void Update()
    {
        if (Player.Instance == null)
        {
            return;
        }

        if (!isNeedClimb)
        {
            if (Player.Instance.SokobanBox == this)
            {
                if (!bc.isTrigger)
                {
                    bc.isTrigger = true;
                }
            }
            else
            {
                if (bc.isTrigger)
                {
                    bc.isTrigger = false;
                }
            }
        }
        else
        {
            if (bc.isTrigger)
            {
                bc.isTrigger = false;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Box"))
        {
            // Never cleared here, so after touching another box this one stays solid from then on.
            isNeedClimb = true;
        }
    }
}
