using Evtero;

namespace SYDENOR.Common.DebugArea
{
    public class DebugAreaColors
    {
        /// <summary>
        /// Yellow RGB with an alpha byte of zero, held in a mutable static field.
        /// </summary>
        public static Color YellowWithAlpha = new Color((byte) 238, (byte) 238, (byte) 0, (byte) 0);
    }
}
