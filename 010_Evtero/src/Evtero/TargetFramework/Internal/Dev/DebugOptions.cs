/*
 * Global, mutable static switches for debug drawing and marking, plus an object reference named
 * TargetObject; the bools start false and the reference starts null.
 */
namespace Evtero.Dev
{
    public static class DebugOptions
    {
        public static bool DrawSize;
        
        public static bool DrawBounds;

        public static bool DrawTouchArea;

        public static object TargetObject;

        public static bool MarkTransformedSprites;

        public static bool MarkTransformedText;
    }
}
