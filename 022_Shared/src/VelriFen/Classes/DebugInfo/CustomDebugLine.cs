/*
 * DebugLine whose text and color come from a supplied delegate, which is called with the frame
 * time and the shared DebugColors whenever the base sampling counter fires.
 */
using System;

namespace SYDENOR.Common.DebugInfo
{
    public class CustomDebugLine : DebugLine
    {
        private readonly Func<float, DebugColors, LineWithColor> _updateDelegate;

        public CustomDebugLine(int priority, Func<float, DebugColors, LineWithColor> updateDelegate, int sampleRateInFrames = 1) : 
            base(priority, sampleRateInFrames)
        {
            _updateDelegate = updateDelegate;
        }

        protected override void UpdateDebugLine(float gameTime)
        {
            Update(_updateDelegate(gameTime, DebugColors));
        }
    }
}
