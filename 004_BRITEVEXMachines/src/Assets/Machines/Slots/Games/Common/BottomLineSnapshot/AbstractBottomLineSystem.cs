/*
 * Keeps a bitmask of the reels that are spinning and updates it from the ReelEngine's start and
 * stop events while the system is active. Activate subscribes the three handlers and Deactivate
 * removes them. Each call to Activate should be paired with one Deactivate, because subscribing
 * twice makes every handler run twice. Subclasses that override the handlers must call the base
 * versions, or the mask drifts out of step.
 */
using Evtero.Entities;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.BottomLineSnapshot
{
    public abstract class AbstractBottomLineSystem : AbstractSystem
    {
        /// <summary>
        /// Bit n is set while reel n is spinning. It starts at zero, so every reel counts as
        /// stopped until its first start event. An int covers reels 0 to 31, since C# masks the
        /// shift count to five bits.
        /// </summary>
        int _reelStopMask;

        protected readonly ReelEngine _reelEngine;

        protected AbstractBottomLineSystem(ReelEngine reelEngine)
            : base(reelEngine.EntitiesEngine)
        {
            _reelStopMask = 0;

            _reelEngine = reelEngine;
        }

        public virtual void OnReelStarting(int reel)
        {
            SetMaskValue(ref _reelStopMask, reel);
        }

        public virtual void OnReelStoped(int reel)
        {
            RemoveMaskValue(ref _reelStopMask, reel);
        }

        public virtual void OnReelDirectionChange(int reel)
        {
        }

        public virtual void Activate()
        {
            _reelEngine.ReelStarting += OnReelStarting;
            _reelEngine.ReelStoped += OnReelStoped;
            _reelEngine.ReelDirectionChange += OnReelDirectionChange;
        }

        public virtual void Deactivate()
        {
            _reelEngine.ReelStarting -= OnReelStarting;
            _reelEngine.ReelStoped -= OnReelStoped;
            _reelEngine.ReelDirectionChange -= OnReelDirectionChange;
        }

        /// <summary>
        /// This is true when the reel's bit is clear. For example, with a mask of 0b0100, reel 2 is
        /// spinning and reels 0, 1 and 3 count as stopped.
        /// </summary>
        protected bool IsReelStoped(int reel)
        {
            return 0 == (_reelStopMask & (1 << reel));
        }

        protected void SetMaskValue(ref int mask, int value)
        {
            mask |= 1 << value;
        }

        protected void RemoveMaskValue(ref int mask, int value)
        {
            mask &= ~(1 << value);
        }
    }
}
