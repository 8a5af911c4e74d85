/*
 * Reports current FPS and memory figures from the device and frame monitor. It judges them against
 * two thresholds read once from dynamic config at construction.
 */
using DynamicConfig;
using SYDENOR.Common.Env;
using SYDENOR.Common.PerfomanceMonitor;

namespace BRITEVEX.Shared.PerformanceMonitor
{
    public class DevicePerformanceMonitor
    {
        private readonly FpsMonitor _fpsMonitor;
        private readonly IDeviceInfo _deviceInfo;
        private readonly int _minFps;
        private readonly int _freeMemoryPercents;

        public DevicePerformanceMonitor(IDynamicConfig dynamicConfig, FpsMonitor fpsMonitor, IDeviceInfo deviceInfo)
        {
            _fpsMonitor = fpsMonitor;
            _deviceInfo = deviceInfo;

            _minFps = dynamicConfig.Get<int>("performance:min_fps");
            _freeMemoryPercents = dynamicConfig.Get<int>("performance:free_memory_percents");
        }

        public float CurrentFps
        {
            get { return _fpsMonitor.CurrentFps; }
        }

        public double CurrentMemoryUsage
        {
            get { return _deviceInfo.MemoryUsage; }
        }

        public double TotalMemory
        {
            get { return _deviceInfo.TotalMemory; }
        }

        public bool HasLowFps
        {
            // The check is strict, so with min_fps 30 a reading of exactly 30 is not low.
            get { return _fpsMonitor.CurrentFps < _minFps; }
        }

        public bool HasLowMemory
        {
            // Free percent is 100 minus used over total. Example: 3 GB used of 4 GB gives 25%
            // free, which is low when the threshold is 30. A zero TotalMemory with usage above
            // zero gives negative infinity, which counts as low.
            get { return 100 - CurrentMemoryUsage / TotalMemory * 100 < _freeMemoryPercents; }
        }
    }
}
