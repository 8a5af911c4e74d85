/*
 * Free-fall reel config. The line count is the slot height divided by the symbol height, rounded
 * up, with no additional lines.
 */
using System;
using Evtero;
using static Evtero.Tweeners;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Engine
{
    internal class FreeFallInternalReelsConfig : InternalReelsConfig
    {
        private readonly int lineCount;
        public FreeFallInternalReelsConfig(IReelsConfig config) : base(config)
        {
            // For example, a slot height of 500 and a symbol height of 150 give ceil(3.33) = 4
            // lines.
            lineCount = (int) Math.Ceiling(config.SlotSize.Y / config.SymbolSize.Y);
        }

        public override int LineCount => lineCount;
        public override int AdditionalLines => 0;

        public override Func<float, float, float, float> GetStopEasing(int reelIndex)
        {
            // The same easing is used for every reel. It stays at start for the first half of
            // time, then runs Back ease-in-out over the second half, rescaled to 0..1.
            return (time, start, dx)=>time < 0.5f ? start : Back.EaseInOut((time - 0.5f) * 2.0f, start, dx); 
        }
    }
}
