/*
 * Raises an event with a float value on each frame update.
 */
using System;

namespace SYDENOR.Common.Utils
{
    public interface IFrameObserver
    {
        event Action<float> FrameUpdated;
    }
}
