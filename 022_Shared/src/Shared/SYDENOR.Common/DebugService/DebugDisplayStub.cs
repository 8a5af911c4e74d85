/*
 * Debug display that does nothing: added lines are discarded, GetDebugLines always returns the
 * same empty list, MaxLines is fixed at 10 and ShowRunningLog is only stored.
 */
using System.Collections.Generic;
using SYDENOR.Common.DebugInfo;

namespace SYDENOR.Common
{
    public class DebugDisplayStub : IDebugDisplay
    {
        private readonly List<LineWithColor> _empty = new List<LineWithColor>();

        public IReadOnlyList<LineWithColor> GetDebugLines()
        {
            return _empty;
        }

        public bool ShowRunningLog { get; set; }

        public int MaxLines { get { return 10; } }

        public void AddLine(DebugLine line)
        {
        }

        public void RemoveLine(DebugLine line)
        {
        }
    }
}
