/*
 * An IAppsFlyer that does no real work: Initialize only logs a line and returns an already
 * completed task, so awaiting callers continue at once.
 */
using System.Threading.Tasks;
using Evtero.Ext;
using XLog;

namespace BRITEVEX.Shared.Analytics.AppsFlyer
{
    public class AppsFlyerStub : IAppsFlyer
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("AdxStub");
        
        public Task Initialize()
        {
            Log.Info("Initialize");
            return TaskUtils.CompletedTask;
        }
    }
}
