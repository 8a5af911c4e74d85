/*
 * Sets the alpha of every drawable line of a reel-lines object, and clears the drawable lines
 * after resetting them to opaque.
 */
using Evtero;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Utils
{
    public static class LineRenderUtils
    {
        public static void UpdateDrawableLinesAlpha(IReelsLinesObject lineRender, byte alpha = 255)
        {
            foreach (var line in lineRender.DrawableLines)
            {
                // Keeps R, G and B unchanged and replaces only the alpha.
                var currentColor = line.Color;
                line.Color = new Color(
                    currentColor.R,
                    currentColor.G,
                    currentColor.B,
                    alpha);
            }
        }

        public static void ClearDrawableLines(IReelsLinesObject lineRender)
        {
            // The lines are reset to full alpha before removal, so any that are reused later start
            // opaque.
            UpdateDrawableLinesAlpha(lineRender);
            lineRender.DrawableLines.Clear();
        }
    }
}
