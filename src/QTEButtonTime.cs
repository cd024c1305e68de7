/*
 * Serializable timing entry; NonSerialized keeps id out of saved data.
 */
using System;
using UnityEngine;

[Serializable]
public class QTEButtonTime {
    [NonSerialized]
    public int id;
    public float StartTime;
    public float ContinueTime;
}
