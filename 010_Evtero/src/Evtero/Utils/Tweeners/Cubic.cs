namespace Evtero.Utils.Tweeners
{
    /// <summary>Cubic easing on the unit interval: maps t in [0, 1] to [0, 1].</summary>
    public static class Cubic
    {
        public static float EaseInOnUnitInterval(float t)
        {
            return t * t * t;
        }
    }
}
