/*
 * Synchronous command contract that takes a message, an int video type and a cancellation token.
 */
using System.Threading;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.InApp.API.Interfaces
{
    public interface IVideoInAppPerformanceEventStreamCommand
    {
        void Execute(UserMessageModel message, int videoType, CancellationToken token);
    }
}
