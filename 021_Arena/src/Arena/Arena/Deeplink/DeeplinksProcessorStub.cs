using System.Threading;
using XLog;
using BRITEVEX.Shared.Deeplinking;

namespace BRITEVEX.Arena.Arena.Deeplink
{
    public class DeeplinksProcessorStub : IDeeplinksProcessor
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("DeeplinksProcessorStub");

        public void ProcessDeeplinks(CancellationToken token)
        {
            Log.Info("DeeplinksCheckerStub is used for deeplinks.");
        }
    }
}
