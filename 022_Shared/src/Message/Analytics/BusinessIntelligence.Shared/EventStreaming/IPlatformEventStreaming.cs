/*
 * Event-streaming contract whose single member, SendLimitAdTracking, returns a Task.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Analytics
{
    public interface IPlatformEventStreaming
    {
        Task SendLimitAdTracking();
    }
}
