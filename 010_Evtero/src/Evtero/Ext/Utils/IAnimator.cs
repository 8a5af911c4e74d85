/*
 * Contract for numeric animations driven by frames. Each method moves linearly from a start value
 * to an end value over a duration and passes every intermediate value to the setter. The Async
 * forms return a task that ends with the animation, while the void forms start the same animation
 * without returning one. In Animator, Dispose stops the animations still running.
 */
using System;
using System.Threading.Tasks;

namespace Evtero.Ext.Utils
{
    public interface IAnimator : IDisposable
    {
        Task LinearInterpolationAsync(float duration, float from, float to, Action<float> setter);

        Task LinearInterpolationAsync(float duration, int from, int to, Action<int> setter);

        Task LinearInterpolationAsync(float duration, long from, long to, Action<long> setter);

        Task LinearInterpolationAsync(float duration, double from, double to, Action<double> setter);

        void LinearInterpolation(float duration, float from, float to, Action<float> setter);

        void LinearInterpolation(float duration, int from, int to, Action<int> setter);

        void LinearInterpolation(float duration, long from, long to, Action<long> setter);

        void LinearInterpolation(float duration, double from, double to, Action<double> setter);
    }
}
