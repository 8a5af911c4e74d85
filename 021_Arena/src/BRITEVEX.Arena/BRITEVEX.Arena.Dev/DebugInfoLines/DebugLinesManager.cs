/*
 * Refreshes every debug line once per frame and keeps VisibleLines, an array of at most _maxLines
 * colored lines in the collection's sorted order, in step with them. Each line's slot index in the
 * collection points at its entry in VisibleLines, or is -1 when it has none. Only color changes of
 * lines that stay visible are patched in place; a change in visibility, or an Add or Remove
 * flagged by the collection, makes the whole array rebuild.
 */
using System;
using System.Linq;
using Evtero;
using SYDENOR.Common.DebugInfo;

namespace BRITEVEX.Arena.Dev.DebugInfoLines
{
    public class DebugLinesManager
    {
        private readonly int _maxLines;

        public DebugLinesManager(int maxLines)
        {
            _maxLines = maxLines;
            DebugLines = new DebugLinesCollection();
        }

        public DebugLinesCollection DebugLines { get; private set; }

        public LineWithColor[] VisibleLines { get; private set; }


        public void Update(GameTime gameTime)
        {
            foreach (var debugLine in DebugLines)
            {
                var isVisible = debugLine.IsVisible;
                var lineWithColor = debugLine.LineWithColor;

                debugLine.Update(gameTime);

                // A line that appears or disappears shifts the slots of the lines after it, so it
                // forces a rebuild.
                DebugLines.IsCollectionModified = DebugLines.IsCollectionModified || debugLine.IsVisible != isVisible;

                // Color patches are skipped when a rebuild is already due, because the rebuild
                // copies every color anyway.
                if (DebugLines.IsCollectionModified || (!debugLine.IsVisible || lineWithColor.Equals(debugLine.LineWithColor)))
                    continue;

                var idx = DebugLines[debugLine];
                if (idx != -1)
                    VisibleLines[idx] = debugLine.LineWithColor;
            }

            if (!DebugLines.IsCollectionModified && VisibleLines != null)
                return;

            // For example, 15 visible lines with a limit of 12 give an array of 12: the first 12
            // in sorted order get slots 0 to 11 and the other 3 get -1.
            VisibleLines = new LineWithColor[Math.Min(DebugLines.Count(line => line.IsVisible), _maxLines)];

            var visIdx = 0;

            // The loop writes slot indexes through the indexer, so it walks a copied list instead
            // of the live collection.
            var lines = DebugLines.ToList();

            foreach (var debugLine in lines)
            {
                if (debugLine.IsVisible && visIdx < _maxLines)
                {
                    VisibleLines[visIdx] = debugLine.LineWithColor;
                    DebugLines[debugLine] = visIdx++;
                }
                else
                {
                    DebugLines[debugLine] = -1;
                }
            }

            DebugLines.IsCollectionModified = false;
        }
    }
}
