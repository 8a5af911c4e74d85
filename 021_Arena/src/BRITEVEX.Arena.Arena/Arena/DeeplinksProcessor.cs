/*
 * Declares the deeplink result kinds and a processor whose ProcessDeeplinks takes a cancellation
 * token.
 */
using System.Threading;

namespace BRITEVEX.Arena.Arena.Deeplink
{
    public enum DeeplinkResultType
    {
        None,
        CollectFreeSpins,
        OpenGifts,
        CollectGems
    }

    public interface IDeeplinksProcessor
    {
        void ProcessDeeplinks(CancellationToken token);
    }
}
