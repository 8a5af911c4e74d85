/*
 * Picks a scroll bar's length from its proportional and current lengths.
 */
namespace Evtero.Scene.V3.Widgets
{
    public interface IScrollBarSizeStrategy
    {
        float BarLength(float proportionalLength, float currentLength);
    }
}
