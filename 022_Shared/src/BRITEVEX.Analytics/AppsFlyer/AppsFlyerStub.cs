/*
 * AppsFlyer implementation with no SDK behind it. It reports the fixed text "AppsFlyerStub" for
 * both the id and the SDK, and its Initialize only logs and returns a completed task. It never
 * feeds conversion data to the base class.
 */
using System.Threading.Tasks;
using Core.Utils;
using EventStreaming;
using SYDENOR.Common.Logging;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Analytics.AppsFlyer
{
    public class AppsFlyerStub : AppsFlyerBase
    {
        public override string AppsFlyerId => "AppsFlyerStub";
        public override string AppsFlyerSdk => "AppsFlyerStub";

        public AppsFlyerStub(IEventStreaming eventStreaming) : base(eventStreaming)
        {
        }

        public override Task Initialize()
        {
            Log.Info("Initialize");
            return TaskUtils.CompletedTask;
        }
    }
}
