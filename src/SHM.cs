/*
 * Bobs the object up and down around the local y it had in Awake, 20 units either way with 2
 * radians of sine phase per second, about 3.14 seconds per cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SHM : MonoBehaviour
{
    private float originY;
    private float tm;
    // Use this for initialization
    void Awake()
    {
        originY = transform.localPosition.y;
    }
    void OnEnable()
    {
        // Resetting the timer starts each activation at the resting height, moving upward.
        tm = 0;
    }
    // Update is called once per frame
    void Update()
    {
        Tool.SetLocalPositionY(transform, originY + 20 * Mathf.Sin(tm * 2));
        tm += Time.deltaTime;
    }

    IEnumerator _SHM()
    {
        float time = 0;
        while (true)
        {
            Tool.SetLocalPositionY(transform, originY + 20 * Mathf.Sin(time * 2));
            time += Time.deltaTime;
            yield return null;
        }
    }
}
