/*
 * Defines a debug overlay: coloured lines to render, a line cap, a running-log switch, and adding
 * or removing lines.
 */
using System.Collections.Generic;

namespace SYDENOR.Common.DebugInfo
{
    public interface IDebugDisplay
    {
        IReadOnlyList<LineWithColor> GetDebugLines();

        bool ShowRunningLog { get; set; }

        int MaxLines { get; }

        void AddLine(DebugLine line);

        void RemoveLine(DebugLine line);
    }
}
