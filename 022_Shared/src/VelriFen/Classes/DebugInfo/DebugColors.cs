using Evtero;

namespace SYDENOR.Common.DebugInfo
{
    public class DebugColors
    {
        public DebugColors(Color infoColor, Color warningColor, Color criticalColor)
        {
            InfoColor = infoColor;
            WarningColor = warningColor;
            CriticalColor = criticalColor;
        }

        public Color InfoColor { get; private set; }
        public Color WarningColor { get; private set; }
        public Color CriticalColor { get; private set; }
    }
}
