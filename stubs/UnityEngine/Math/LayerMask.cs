// Engine stand-in: LayerMask, the engine's 32-bit layer mask, held as an int.
namespace UnityEngine
{
    public struct LayerMask
    {
        private int mask;

        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { mask = intVal };
    }
}
