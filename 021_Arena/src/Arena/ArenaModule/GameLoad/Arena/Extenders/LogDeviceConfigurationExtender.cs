/*
 * Asks the device configuration logger to send its data when the load node runs, synchronously,
 * then returns a finished task, so an exception from Send is thrown directly from Execute rather
 * than through the task.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Shared.Analytics;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class LogDeviceConfigurationExtender : TaskResultNodeBase
    {
        private readonly IDeviceConfigurationLogger _configurationLogger;

        public LogDeviceConfigurationExtender(IDeviceConfigurationLogger configurationLogger)
        {
            _configurationLogger = configurationLogger;
        }

        public override Task Execute()
        {
            _configurationLogger.Send();            
            return Task.FromResult(Task.CompletedTask);
        }
    }
}
