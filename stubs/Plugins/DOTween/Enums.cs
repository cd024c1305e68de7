// Stand-in for the tween engine's (DOTween's) enums, with only the members the scripts name.
// Easing: Linear, InQuad and OutQuad are computed; the scripts name no other easing.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad
    }

    public enum LoopType
    {
        /// <summary>Each loop starts again from the start value.</summary>
        Restart,
        /// <summary>Every other loop runs backwards.</summary>
        Yoyo
    }

    public enum PathType
    {
        /// <summary>Straight lines between the points.</summary>
        Linear,
        /// <summary>A Catmull-Rom curve through the points.</summary>
        CatmullRom
    }

    /// <summary>Only full 3D paths are made; the mode changes nothing here.</summary>
    public enum PathMode
    {
        Full3D
    }

    public enum RotateMode
    {
        /// <summary>The angles go the whole way to the end value, past 360 if it is beyond.</summary>
        FastBeyond360
    }

    /// <summary>The scripts name no member: their fields keep the default 0, which locks no axis.</summary>
    public enum AxisConstraint
    {
    }
}
