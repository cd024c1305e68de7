/*
 * Serializable pair of an integer level and a float time.
 */
using System;

[Serializable]
public class IntFloat {
    public int level;
    public float time;
}
