/*
 * Defines an accelerometer that can be started and stopped, delivers readings through
 * CurrentValueChanged, and can be disposed.
 */
using System;

namespace SYDENOR.Common.Sensors
{
    public interface IAccelerometer : IDisposable
    {
        void Start();

        void Stop();

        event Action<AccelerometerReading> CurrentValueChanged;
    }
}
