/*
 * Maps an animation number to a start-state name and supplies the stop-state name.
 */
using Evtero;

namespace ReelsEngine
{
    public interface IReelAnimationNameConvention
    {
        FastString GetStartStateName(int animationNum);
        FastString GetStopStateName();
    }
}
