/*
 * Logs the start of AppsFlyer initialization under the application, third-party and init
 * categories, then awaits IAppsFlyer.Initialize so the step finishes only after it completes.
 */
using System.Threading.Tasks;
using Core.Logs;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils.TaskIteration;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Analytics.AppsFlyer;
using XLog;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class InitAppsFlyerExtender : TaskResultNodeBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger<InitAppsFlyerExtender>();

        private readonly IAppsFlyer _appsFlyer;

        public InitAppsFlyerExtender(IAppsFlyer appsFlyer)
        {
            _appsFlyer = appsFlyer;
        }

        public override async Task Execute()
        {
            Log.Info(LogCategory.Application | LogCategory.ThirdParty | LogCategory.Init,
                "Initializing AppsFlyer...");

            await _appsFlyer.Initialize();
        }
    }
}
