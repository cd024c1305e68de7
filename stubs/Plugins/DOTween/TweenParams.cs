// Stand-in for the tween engine's (DOTween's) TweenParams: settings kept to be given to a tween with SetAs.
namespace DG.Tweening
{
    public class TweenParams
    {
        internal int loops = 1;
        internal LoopType loopType;
        internal bool isSpeedBased;

        /// <summary>loops of -1 repeat forever.</summary>
        public TweenParams SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        /// <summary>When set, the tween's duration is read as a speed in units a second.</summary>
        public TweenParams SetSpeedBased(bool isSpeedBased)
        {
            this.isSpeedBased = isSpeedBased;
            return this;
        }
    }
}
