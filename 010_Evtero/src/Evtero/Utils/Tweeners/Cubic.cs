/*
 * Cubic ease-in: maps t to t³, so 0.5 gives 0.125.
 */
namespace Evtero.Utils.Tweeners
{
    public static class Cubic
    {
        public static float EaseInOnUnitInterval(float t)
        {
            return t * t * t;
        }
    }
}
