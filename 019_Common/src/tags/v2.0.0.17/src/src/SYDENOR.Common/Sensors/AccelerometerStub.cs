/*
 * A do-nothing accelerometer: Start, Stop and Dispose are empty, and CurrentValueChanged is never
 * raised here, so subscribers receive no readings.
 */
using System;



namespace SYDENOR.Common.Sensors
{
    public class AccelerometerReading
    {
        public float X, Y, Z;
    }

    public class AccelerometerStub : IAccelerometer, IDisposable
    {
        public event Action<AccelerometerReading> CurrentValueChanged;
        public void Start() { }
        public void Stop() { }
        public void Dispose() { }
    }
}
