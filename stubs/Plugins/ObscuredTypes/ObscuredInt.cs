// Stand-in for the anti-cheat toolkit's ObscuredInt: a plain int kept in the open (nothing is obscured). It converts
// to and from int, so arithmetic, comparisons, ++ and -- work through int.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        public int value;

        public static implicit operator ObscuredInt(int value)
        {
            ObscuredInt o;
            o.value = value;
            return o;
        }

        public static implicit operator int(ObscuredInt o)
        {
            return o.value;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}
