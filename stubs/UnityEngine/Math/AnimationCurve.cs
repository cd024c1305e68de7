// Engine stand-in: AnimationCurve and Keyframe, the engine's key-framed float curve, evaluated for real (cubic Hermite).
using System;

namespace UnityEngine
{
    /// <summary>One key of a curve: its time, value and the slopes on either side.</summary>
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;
    }

    [Serializable]
    public class AnimationCurve
    {
        /// <summary>The keys, sorted by time. The curve's assets are missing here, so it starts empty.</summary>
        public Keyframe[] keys = new Keyframe[0];

        /// <summary>
        /// The curve's value at time: 0 with no keys, the end key's value before the first or after the last key,
        /// else the cubic Hermite segment between the two keys around time, built from their tangents
        /// (an infinite tangent holds the left key's value, a stepped key).
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            int last = keys.Length - 1;
            if (time >= keys[last].time)
            {
                return keys[last].value;
            }
            int i = 0;
            while (time >= keys[i + 1].time)
            {
                i++;
            }
            Keyframe k0 = keys[i], k1 = keys[i + 1];
            float dt = k1.time - k0.time;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
            {
                return k0.value;
            }
            float t = (time - k0.time) / dt;
            float m0 = k0.outTangent * dt, m1 = k1.inTangent * dt;
            float t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * m0
                + (t3 - t2) * m1 + (-2f * t3 + 3f * t2) * k1.value;
        }
    }
}
