/*
 * Keeps an existing positive bar length; otherwise uses the proportional length.
 */
namespace Evtero.Scene.V3.Widgets
{
    public class FixedStrategy : IScrollBarSizeStrategy
    {
        public float BarLength(float proportionalLength, float currentLength)
        {
            return currentLength > 0 ? currentLength : proportionalLength;
        }
    }
}
