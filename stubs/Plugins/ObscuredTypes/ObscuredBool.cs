// Stand-in for the anti-cheat toolkit's ObscuredBool: a plain bool kept in the open (nothing is obscured). It
// converts to and from bool, so !, && and comparisons work through bool.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredBool
    {
        public bool value;

        public static implicit operator ObscuredBool(bool value)
        {
            ObscuredBool o;
            o.value = value;
            return o;
        }

        public static implicit operator bool(ObscuredBool o)
        {
            return o.value;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}
